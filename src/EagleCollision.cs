/*
 * Tells the bunny once that it hit an eagle, passing this object's transform, and plays a sound;
 * the flag ignores every later Player contact.
 */
using UnityEngine;

	public class EagleCollision : MonoBehaviour
	{
		//--- Private
		private bool _alreadyTriggered;


		//-------------------------------------------------------------------------------
		//
		// Privates function
		//
		//-------------------------------------------------------------------------------

		private void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.tag == "Player" && !_alreadyTriggered)
			{
				_alreadyTriggered = true;
				GameManager.Bunny.HitAEagle(transform);
				GetComponent<AudioSource>().Play();
			}
		}
	}
