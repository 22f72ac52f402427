/*
 * Moves this object by a fraction of the main camera's displacement since Awake, which gives a
 * parallax offset.
 */
using UnityEngine;

public class Parallax : MonoBehaviour 
{
   public float Factor;
   
   Transform _transform;
   Transform _mainCamTransform;
   Vector3 _originalPos;
   Vector3 _originalCameraPos;
   
   void Awake()
   {
      _transform = transform;
      _mainCamTransform = Camera.main.transform;
      _originalPos = _transform.position;
      _originalCameraPos = _mainCamTransform.position;
   }
   
	void Update () 
   {
      // A Factor of 0 keeps the object fixed, and 1 moves it with the camera.
      _transform.position = _originalPos + (_mainCamTransform.position - _originalCameraPos)*Factor;
	}
}
