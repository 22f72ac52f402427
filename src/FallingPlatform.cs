/*
 * Moves a platform down over FallingTime after the first PlayerOnPlatform call, then hides it and
 * plays its particles.
 */
using UnityEngine;

public class FallingPlatform : MonoBehaviour
{
    public float FallingTime;
    private Transform _transform;
    private bool _alreadyFalling;
	// Use this for initialization
	void Awake () {
        _transform = transform;
	}

    void PlayerOnPlatform()
    {
        // Later calls are ignored, so the fall and Disapear are scheduled only once.
        if (_alreadyFalling)
            return;
        _alreadyFalling = true;
        _transform.positionTo(FallingTime, Vector3.down, true);
        Invoke("Disapear", FallingTime);
    }

    void Disapear()
    {
        GetComponent<EdgeCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<ParticleSystem>().Play();
    }
}
