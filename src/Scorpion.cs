/*
 * Moves a scorpion left or right at Speed once an Activator trigger sets its speed, and
 * deactivates it on a Desactivator trigger. PlayDead stops it, knocks it upward, turns it upside
 * down and moves it to layer 0, Default.
 */
using UnityEngine;



	public class Scorpion : MonoBehaviour
	{
		//--- Enums
		public enum ScorpionDirection
		{
			Right, Left
		}

		//--- Unity
		public ScorpionDirection Direction;
		public float Speed;

		//--- Privates
		private Transform _transform;
		private Transform _scorpionTransform;
		private float _currentSpeed;

		public void PlayDead()
		{
			_currentSpeed = 0;

			GetComponent<Rigidbody2D>().AddForce(Vector2.up * 500);

			transform.Rotate(0, 0, 180);
			
			gameObject.layer = 0;
		}

		private void Awake()
		{
			_transform = transform;
			_scorpionTransform = transform.FindChild("ScorpionAnimation");

			// The animation child is flipped only for Right, so a single sprite serves both
			// directions.
			if (Direction == ScorpionDirection.Right)
			{
				_scorpionTransform.Flip();
			}

		}



		private void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.tag == "Activator")
			{
				Activate();
			}

			if (collider.tag == "Desactivator")
			{
				gameObject.SetActive(false);
			}
		}

		private void Activate()
		{
			_currentSpeed = Speed;
		}

		private void Update()
		{
			switch (Direction)
			{
				case ScorpionDirection.Right:
					_transform.Translate(Vector3.right * _currentSpeed * Time.deltaTime);
					break;

				case ScorpionDirection.Left:
					_transform.Translate(Vector3.left * _currentSpeed * Time.deltaTime);
					break;
			}
		}
	}
