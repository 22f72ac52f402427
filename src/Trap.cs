using UnityEngine;

/// <summary>
/// Catches the bunny once; the onlooker beside it reads IsTrapTriggered to cheer.
/// </summary>
public class Trap : MonoBehaviour
{
    public bool IsTrapTriggered;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player" && !IsTrapTriggered)
        {
            IsTrapTriggered = true;
            GameManager.Bunny.HitATrap();
            GetComponent<AudioSource>().Play();
        }
    }
}
