using UnityEngine;


	/// <summary>
	/// Handles both carrot kinds, picked by this object's tag.
	/// </summary>
	public class Collectables : MonoBehaviour
	{
		//--- Private
		private bool _alreadyTriggered;

		//-------------------------------------------------------------------------------
		//
		// Private functions
		//
		//-------------------------------------------------------------------------------

		private void OnTriggerEnter2D(Collider2D collider)
		{
			// The flag makes a carrot count once even if the player's collider re-enters the
			// trigger while the pickup sound and particles still play.
			if (collider.tag == "Player" && !_alreadyTriggered)
			{
				_alreadyTriggered = true;

                switch (tag)
                {
                    case "Carrot":
				        GameManager.Bunny.CollectCarrot();
						GetComponent<AudioSource>().Play();
						GetComponent<ParticleSystem>().Play();
				        // The renderer is hidden rather than the object disabled, so the audio and
				        // particles keep playing.
				        GetComponent<Renderer>().enabled = false;
                        break;

					// Carrot of the end level
					case "GoldenCarrot":
						// The golden carrot plays its sound, hides itself and completes the level.
						GetComponent<AudioSource>().Play();
						GetComponent<Renderer>().enabled = false;
						GameManager.LevelCompleted();
						break;
                }				
			}
		}
	}
