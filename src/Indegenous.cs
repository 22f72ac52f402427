/*
 * Drives a character that sits until the bunny comes within 2 units and then runs after it along
 * x, or cheers once the nearest trap found at startup is triggered. Each frame it turns toward the
 * bunny, measures horizontal distance and steps a three-state machine. In Running and Winning it
 * deactivates itself once the bunny is over 1000 units away. The Type field chooses between two
 * animation sets.
 */
using UnityEngine;




	[RequireComponent(typeof(AudioSource))]
	public class Indegenous : MonoBehaviour
	{
		//--- Enums
		private enum IndigenousState
		{
			Idle,
			Running,
			Winning
		}

		public enum IndigenousType
		{
			Normal,
			Alterate
		}

		//--- Constants
		private const float MAX_TRAP_DISTANCE = 300;
		private const float MAX_DISTANCE = 1000;
		private const float HAPPINESS_DISTANCE = 2;

		//--- Unity
		public IndigenousType Type;
		public float RunSpeed;
		public AudioClip[] AudioClips;

		//--- Privates
		private IndigenousState _currentState;
		private Transform _transform;
		private Transform _animationTransform;
		private Animator _animator;
		private Trap _closestTrap;



		#region Unity Functions

		private void Awake()
		{
			_transform = transform;
			_animationTransform = _transform.FindChild("IndigenousAnimation");
			_animator = _animationTransform.GetComponent<Animator>();

			// search closest trap
			GameObject trapClosest = _transform.FindClosestWithTag("Trap", MAX_TRAP_DISTANCE);
			// Only a Trap-tagged object within 300 units is taken; without one, Winning can never
			// be reached.
			if (trapClosest != null)
			{
				_closestTrap = trapClosest.GetComponent<Trap>();
			}

			PlayAnimation("Sit");
		}




		private void Update()
		{
			_transform.FlipInDirectionTo(GameManager.Bunny.transform, true);

			float distance = Mathf.Abs(GameManager.Bunny.transform.position.x - _transform.position.x);

			switch (_currentState)
			{
				case IndigenousState.Idle:
					if (distance < HAPPINESS_DISTANCE)
					{
						_currentState = IndigenousState.Running;
						PlayRandomSound();
					}

					// Both checks run in the same frame; if the bunny is near and the trap is
					// triggered at once, Winning overrides Running because it is assigned last.
					if (_closestTrap != null && _closestTrap.IsTrapTriggered)
					{
						_currentState = IndigenousState.Winning;
						PlayRandomSound();
					}

					break;

				case IndigenousState.Running:

					if (distance > MAX_DISTANCE)
					{
						gameObject.SetActive(false);
					}


					// Within 2 units it stands; otherwise it runs toward the bunny's side at
					// RunSpeed units per second.
					if (distance < HAPPINESS_DISTANCE)
					{
						PlayAnimation("Standing");
					}
					else
					{
						PlayAnimation("Run");

						if (GameManager.Bunny.transform.position.x < _transform.position.x)
						{
							_transform.Translate(RunSpeed * -1 * Time.deltaTime, 0, 0);
						}
						else
						{
							_transform.Translate(RunSpeed * Time.deltaTime, 0, 0);
						}
					}



					break;

				// Winning has no way out: the character cheers until distance deactivates it.
				case IndigenousState.Winning:

					PlayAnimation("Cheer");

					if (distance > MAX_DISTANCE)
					{
						gameObject.SetActive(false);
					}
					break;
			}
		}
		#endregion

		private void PlayRandomSound()
		{
			GetComponent<AudioSource>().clip = AudioClipUtils.RandomClip(AudioClips);
			GetComponent<AudioSource>().Play();
		}

		private void PlayAnimation(string name)
		{
			// PlayAnimation("Run") plays "Run1" for Normal and "Run2" for Alterate, so the
			// Animator needs both state names.
			if (Type == IndigenousType.Normal)
			{
				_animator.Play(name + "1");
			}
			else
			{
				_animator.Play(name + "2");
			}
		}
	}
