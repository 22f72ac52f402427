/*
 * Exposes one public method that plays this object's AudioSource.
 */
using UnityEngine;



	public class FoxAnimationEvent : MonoBehaviour
	{
		public void PlayAudio()
		{
			GetComponent<AudioSource>().Play();
		}
	}
