/*
 * Relays animation events to GameManager.Bunny to turn jumping off and on during a clip.
 */
using UnityEngine;

public class BunnyAnimationEvent : MonoBehaviour 
{
    public void DisableJump()
    {
        GameManager.Bunny.DisableJump(false);
    }

    public void EnableJump()
    {
        GameManager.Bunny.EnableJump();
    }
}
