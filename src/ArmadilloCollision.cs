/*
 * Sits on a child of the Armadillo. The first Player-tagged contact kills the parent, passes the
 * player's armadillo velocity to the bunny, plays a sound and shakes the main camera.
 */
using UnityEngine;

public class ArmadilloCollision : MonoBehaviour 
{
    /// <summary>
    /// Latches after the first hit so later Player contacts do nothing.
    /// </summary>
    private bool _alreadyTriggered = false;
    private Armadillo _armadillo;

    void Awake()
    {
        this._armadillo = this.transform.parent.GetComponent<Armadillo>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player" && !this._alreadyTriggered)
        {
            this._alreadyTriggered = true;

            this._armadillo.PlayDead();
            GameManager.Bunny.HitArmadillo(GameManager.Player.AmadilloVelocity);

            this.GetComponent<AudioSource>().Play();

            Camera.main.GetComponent<MainCamera>().Shake(0.3f, 0.5f, 0f);
        }
    }
}
