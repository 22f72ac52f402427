using UnityEngine;

/// <summary>
/// Keeps the camera on its Target's x and y, after everything has moved.
/// </summary>
public class Follow : MonoBehaviour
{
    public Transform Target;

    void LateUpdate()
    {
        transform.position = new Vector3(Target.position.x, Target.position.y, transform.position.z);
    }
}
