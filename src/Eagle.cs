/*
 * Moves an object toward child point A and then toward child point B at Speed, but only after an
 * Activator trigger sets its speed. Until then the speed is zero and it stays put. A Desactivator
 * trigger deactivates it.
 */
using UnityEngine;


	public class Eagle : MonoBehaviour
	{
		//--- Enums
		private enum EagleState
		{
			MoveTowardA,
			MoveTowardB
		}


		//--- Unity
		public float Speed;

		//--- Privates
		private EagleState _state;
		private float _currentSpeed;
		private Transform _transform;
		private Vector3 _A;
		private Vector3 _B;



		#region Unity Functions

		private void Awake()
		{
			// The A and B positions are copied once here because the child points move with the
			// eagle's own transform.
			_transform = transform;
			_A = _transform.FindChild("A").position;
			_B = _transform.FindChild("B").position;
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

		#endregion


		private void Activate()
		{
			_currentSpeed = Speed;
		}

		private void Update()
		{
			switch (_state)
			{
				case EagleState.MoveTowardA:
					_transform.position = Vector3.MoveTowards(_transform.position, _A, _currentSpeed * Time.deltaTime);

					// MoveTowards lands exactly on the target, so this equality check switches to
					// B once A is reached; nothing ever leaves the B state.
					if (_transform.position == _A)
					{
						_state = EagleState.MoveTowardB;
					}
					break;

				case EagleState.MoveTowardB:
					_transform.position = Vector3.MoveTowards(_transform.position, _B, _currentSpeed * Time.deltaTime);
					break;
			}
		}
	}
