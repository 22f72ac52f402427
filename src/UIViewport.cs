using UnityEngine;

/// <summary>
/// This script improves the normal Unity camera's component by adding the ability to set the viewport rectangle in screen coordinates.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1.0f;

	Camera mCam;
    
    void Start ()
    {
        this.mCam = this.GetComponent<Camera>();
        if (this.sourceCamera == null)
            this.sourceCamera = Camera.main;
    }
	// Update is called once per frame
	void LateUpdate ()
    {
	    if (this.topLeft != null && this.bottomRight != null)
        {
            Vector3 topLeft = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
            Vector3 botRight = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
            
            // Screen origin is bottom-left, so y comes from the lower marker. At 1000x500 with
            // topLeft (100,400) and botRight (300,100), rect is (0.1, 0.2, 0.2, 0.6).
            Rect rect = new Rect(topLeft.x / Screen.width, botRight.y / Screen.height, (botRight.x- topLeft.x) / Screen.width, (topLeft.y - botRight.y) / Screen.height);
            // Scaling the orthographic size with viewport height keeps world scale fixed; height
            // 0.6 with fullSize 1 gives size 0.6.
            float size = this.fullSize * rect.height;
            // Assigns only on change, since this runs every frame, also in edit mode.
            if (rect != this.mCam.rect)
                this.mCam.rect = rect;
            if (this.mCam.orthographicSize != size)
                this.mCam.orthographicSize = size;
        }
	}
}
