/*
 * Shakes an orthographic camera by randomly offsetting its size each frame for a set time after an
 * optional delay, then restores the size captured in Awake. Shake and InvertedShake only reset the
 * timers; Update does the work.
 */
using UnityEngine;


	public class MainCamera : MonoBehaviour
	{
		//--- Privates
		private Camera _camera;

		private float _originalSize;
		private float _shakingTime;
		private float _intensity;
		private float _delay;
		private float _invertedCorrection;

		private float _timePassedShaking;
		private float _timePassedDelay;

		private bool _finished;

		//--- Unity
		public void Awake()
		{
			_camera = GetComponent<Camera>();
			_originalSize = _camera.orthographicSize;
		}


		public void Shake(float time, float intensity, float delay = 0)
		{
			_invertedCorrection = 1;

			_shakingTime = time;
			_intensity = intensity;
			_delay = delay;
			_timePassedShaking = 0;
			_timePassedDelay = 0;
			_finished = false;
		}

		public void InvertedShake(float time, float intensity, float delay = 0)
		{
			_invertedCorrection = 0;

			_shakingTime = time;
			_intensity = intensity;
			_delay = delay;
			_timePassedShaking = 0;
			_timePassedDelay = 0;
			_finished = false;
		}


		private void Update()
		{
			if (_finished)
			{
				return;
			}

			// The delay is counted in frames of accumulated time; shaking starts on the first
			// frame after the total exceeds the delay.
			if (_timePassedDelay <= _delay)
			{
				_timePassedDelay += Time.deltaTime;
				return;
			}


			if (_timePassedShaking >= _shakingTime)
			{
				_camera.orthographicSize = _originalSize;
				_finished = true;
				return;
			}

			_timePassedShaking += Time.deltaTime;


			// The offset is a random value in [-1, 1] times intensity times (progress -
			// correction). With correction 1 (Shake) the factor runs from -1 to 0, so the shake
			// dies out: halfway with intensity 0.5, it stays within ±0.25. With correction 0
			// (InvertedShake) it grows from 0 to 1.
			_camera.orthographicSize = _originalSize + Mathf.Lerp(-1, 1, Random.value) * _intensity * ((_timePassedShaking / _shakingTime) - _invertedCorrection);
		}
	}
