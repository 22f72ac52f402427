/*
 * Handles the bunny hitting a rock once: reports the hit, plays the sound and particles, hides the
 * sprite and shakes the main camera for 0.3 s.
 */
using UnityEngine;



	public class Roches : MonoBehaviour
	{
		//--- Privates

		//-------------------------------------------------------------------------------
		//
		// Private functions
		//
		//-------------------------------------------------------------------------------

		private bool _alreadyTriggered;

		private void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.tag == "Player" && !_alreadyTriggered)
			{
				_alreadyTriggered = true;
				GameManager.Bunny.HitARock();
				GetComponent<AudioSource>().Play();
				// The sprite is hidden rather than the object deactivated, so its audio and
				// particles keep playing.
				GetComponent<SpriteRenderer>().enabled = false;
				GetComponent<ParticleSystem>().Play();

				Camera.main.GetComponent<MainCamera>().Shake(0.3f, 0.5f);
			}
		}
	}
