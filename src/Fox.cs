/*
 * Moves the fox with a sibling MoveTowards component and, several times a second, measures how far
 * the bunny is ahead of it as a fraction of 75 units. That fraction drives a warning sound and is
 * exposed to other code. Stop and Resume change MoveTowards.MaxSpeed, with Resume restoring the
 * value read in Awake. On touching the Player it eats the bunny and restarts the level after three
 * seconds. It registers itself in GameManager in Awake but reads the bunny in Start, so the bunny
 * must be registered by then.
 */
using UnityEngine;


	[RequireComponent(typeof(AudioSource))]
	public class Fox : MonoBehaviour
	{
		//--- Privates
		private const float SECONDS_PER_UPDATE = 0.15f;
		private const float DISTANCE_MAX = 75;
		private const float ALERT_DISTANCE_POURC = 0.25f;
		private const float TIME_TO_WAIT_FOR_EATING = 3.0f;
		private const float MAX_SOUND_FORCE = 0.40f;

		private Animator _animator;
		private MoveTowards _moveToward;
		private float _distancePourc;
		private float _originalMaxSpeed;
		private Transform _bunny;
		private Transform _fox;


		//-------------------------------------------------------------------------------
		//
		// Public Functions
		//
		//-------------------------------------------------------------------------------
		#region Public Functions

		public void Stop()
		{
			_moveToward.MaxSpeed = 0;
		}

		public void Resume()
		{
			_moveToward.MaxSpeed = _originalMaxSpeed;
			_animator.Play("Run");
		}

		/// <summary>
		/// True when the bunny is at most a quarter of the 75-unit range ahead (18.75 units),
		/// judged by the last sample rather than the current frame.
		/// </summary>
		public bool IsFoxInRedZone()
		{
			if (_distancePourc <= ALERT_DISTANCE_POURC)
			{
				return true;
			}
			return false;
		}

		public float GetDistancePourcFromBunny()
		{
			return _distancePourc;
		}

		#endregion
		

		//-------------------------------------------------------------------------------
		//
		// Unity functions
		//
		//-------------------------------------------------------------------------------
		#region Unity Functions

		private void Awake()
		{
			GameManager.Fox = this;

			_fox = transform;
			_animator = GetComponentInChildren<Animator>();
			_moveToward = GetComponent<MoveTowards>();
			_originalMaxSpeed = _moveToward.MaxSpeed;
		}

		private void Start()
		{
			_bunny = GameManager.Bunny.transform;

			// Samples immediately and then every 0.15 s instead of every frame.
			InvokeRepeating("UpdateDistance", 0, SECONDS_PER_UPDATE);
		}

		#endregion


		//-------------------------------------------------------------------------------
		//
		// Privates functions
		//
		//-------------------------------------------------------------------------------
		#region Privates Functions

		private void UpdateDistance()
		{
			// get full distance
			_distancePourc = (_bunny.position.x - _fox.position.x) / DISTANCE_MAX;

			// Only the upper end is capped: a bunny more than 75 units ahead gives 1.
			if (_distancePourc > 1)
			{
				_distancePourc = 1;
			}

			if (_distancePourc <= ALERT_DISTANCE_POURC)
			{

				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Play();
				}
				// Volume rises linearly as the fox closes in: 0 at the 0.25 threshold and 0.40 at
				// zero distance; for example, 0.1 gives (1 - 0.4) * 0.40 = 0.24.
				GetComponent<AudioSource>().volume = (1 - (_distancePourc / ALERT_DISTANCE_POURC)) * MAX_SOUND_FORCE;
			}
			else
			{
				if (GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Stop();
				}
			}
		}

		private void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.tag == "Player")
			{
				GameManager.Bunny.Dead();
				_animator.Play("Eat");
				// CancelInvoke comes before the Invoke below, otherwise it would also cancel the
				// delayed restart; it stops the distance sampling from restarting the warning
				// sound.
				CancelInvoke();
				GetComponent<AudioSource>().Stop();
				Invoke("Dead", TIME_TO_WAIT_FOR_EATING);
				// Zeroing MaxSpeed keeps the fox in place while it eats.
				Stop();
			}
		}

		private void Dead()
		{
			GameManager.RestartLevel();
		}

		#endregion
	}
