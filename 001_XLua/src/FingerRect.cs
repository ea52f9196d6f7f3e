using UnityEngine;

/// <summary>
/// The area of the screen a finger gesture counts in: a rectangle of the given size centred on this object, in the
/// UI camera's world space.
/// </summary>
public class FingerRect : MonoBehaviour
{
    public Vector2 size = new Vector2(2f, 2f);

    public bool Contain(Vector3 worldPoint)
    {
        Vector3 d = worldPoint - transform.position;
        return Mathf.Abs(d.x) <= size.x * 0.5f && Mathf.Abs(d.y) <= size.y * 0.5f;
    }
}
