using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Turns the object toward the point by the sign of localScale.x; isFacingRight tells which
    /// way its art faces when unflipped.
    /// </summary>
    public static void FlipInDirectionTo(this Transform transform, Vector3 point, bool isFacingRight)
    {
        if (point.x == transform.position.x)
            return;

        bool facingRight = (transform.localScale.x > 0) == isFacingRight;
        if (facingRight != (point.x > transform.position.x))
            transform.Flip();
    }

    public static void FlipInDirectionTo(this Transform transform, Transform target, bool isFacingRight)
    {
        transform.FlipInDirectionTo(target.position, isFacingRight);
    }

    public static void Flip(this Transform transform)
    {
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    /// <summary>
    /// The nearest active object with the tag within maxDistance, or null.
    /// </summary>
    public static GameObject FindClosestWithTag(this Transform transform, string tag, float maxDistance)
    {
        GameObject closest = null;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
        {
            float distance = Vector3.Distance(transform.position, go.transform.position);
            if (distance <= maxDistance)
            {
                closest = go;
                maxDistance = distance;
            }
        }
        return closest;
    }
}
