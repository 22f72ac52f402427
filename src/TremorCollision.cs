using UnityEngine;

/// <summary>
/// The tremor's trigger: swallows the bunny on the first contact; BunnyController spits it out.
/// </summary>
public class TremorCollision : MonoBehaviour
{
    private bool _alreadyTriggered;

    public Transform GetMouth()
    {
        return transform.FindChild("Mouth");
    }

    public void PlaySpitAnimation()
    {
        GetComponent<Animator>().Play("Spit");
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player" && !_alreadyTriggered)
        {
            _alreadyTriggered = true;
            GameManager.Bunny.HitTremor(this);
        }
    }
}
