using UnityEngine;

/// <summary>
/// Holds the bunny at most once per spider.
/// </summary>
public class SpiderCollision : MonoBehaviour
{
    private bool _alreadyTriggered;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player" && !_alreadyTriggered)
        {
            _alreadyTriggered = true;
            GameManager.Bunny.HitASpider();
            GetComponent<AudioSource>().Play();
        }
    }
}
