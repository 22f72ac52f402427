/*
 * Calls GameManager.InitializeLevel on Start, then waits for the first mouse press not over a UI
 * element to enable the player, its animator and the fox's movement, and starts the level once.
 */
using UnityEngine;


	public class Initialize : MonoBehaviour
	{
		//--- Private
		bool _started;

		private void Start()
		{
			GameManager.InitializeLevel();
		}

		private void Update()
		{
			if (_started)
			{
				return;
			}


			if (UICamera.hoveredObject == null)
			{
				if (Input.GetMouseButtonDown(0))
				{
					// Initialize player's control
					GameManager.Player.enabled = true;
					GameManager.Player.transform.FindChild("BunnySprite").GetComponent<Animator>().enabled = true;
					GameManager.Fox.GetComponent<MoveTowards>().enabled = true;

					// start level
					GameManager.StartLevel();
					_started = true;
				}
			}
		}
	}
