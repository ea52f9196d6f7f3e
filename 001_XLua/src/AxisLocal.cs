/*
 * Draws the object's local right, up and forward axes as red, green and blue gizmo rays of length
 * lenght while visible is set.
 */
using UnityEngine;

public class AxisLocal: MonoBehaviour
{
    public int lenght = 10;
    public bool visible = true;

    void OnDrawGizmos() {
        if (visible) {
            Gizmos.color = Color.red;
            // TransformDirection turns the local axis into world space, so the rays follow the
            // object's rotation.
            Vector3 lineDirection = transform.TransformDirection(Vector3.right) * lenght;
            Gizmos.DrawRay(transform.position, lineDirection);

            Gizmos.color = Color.green;
            Vector3 lineDirection2 = transform.TransformDirection(Vector3.up) * lenght;
            Gizmos.DrawRay(transform.position, lineDirection2);

            Gizmos.color = Color.blue;
            Vector3 lineDirection3 = transform.TransformDirection(Vector3.forward) * lenght;
            Gizmos.DrawRay(transform.position, lineDirection3);
        }
    }
}
