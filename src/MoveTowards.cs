using UnityEngine;

/// <summary>
/// Moves toward Target at MaxSpeed units a second; a MaxSpeed of 0 holds it in place.
/// </summary>
public class MoveTowards : MonoBehaviour
{
    public Transform Target;
    public float MaxSpeed;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, Target.position, MaxSpeed * Time.deltaTime);
    }
}
