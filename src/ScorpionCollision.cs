/*
 * Sits on a child of a Scorpion. On the first Player contact it makes the parent play dead, knocks
 * the bunny with the player's ScorpionVelocity, plays a sound and shakes the camera.
 */
using UnityEngine;


	public class ScorpionCollision : MonoBehaviour
	{
		//--- Private
		private bool _alreadyTriggered;
		private Scorpion _scorpion;


		//-------------------------------------------------------------------------------
		//
		// Privates function
		//
		//-------------------------------------------------------------------------------
		#region Privates function

		private void Awake()
		{
			// The parent must carry the Scorpion component; it is looked up once here.
			_scorpion = transform.parent.GetComponent<Scorpion>();
		}

		private void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.tag == "Player" && !_alreadyTriggered)
			{
				_alreadyTriggered = true;
				_scorpion.PlayDead();
				GameManager.Bunny.HitAScorpion(GameManager.Player.ScorpionVelocity);
				GetComponent<AudioSource>().Play();
				Camera.main.GetComponent<MainCamera>().Shake(0.3f, 0.5f);
			}
		}


		

		#endregion
	}
