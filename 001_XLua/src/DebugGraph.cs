/*
 * Draws world-aligned red, green and blue gizmo axes of length lenght at the object's position,
 * ignoring its rotation; DebugGraph.Log discards its arguments.
 */
using UnityEngine;

public class AxisWorld : MonoBehaviour {
    public int lenght = 10;
    public bool visible = true;

    void OnDrawGizmos() {
        if (visible) {
            Gizmos.color = Color.red;
            Vector3 rightLine = Vector3.right * lenght;
            Gizmos.DrawRay(transform.position, rightLine);

            Gizmos.color = Color.green;
            Vector3 upLine = Vector3.up * lenght;
            Gizmos.DrawRay(transform.position, upLine);

            Gizmos.color = Color.blue;
            Vector3 forwardLine = Vector3.forward * lenght;
            Gizmos.DrawRay(transform.position, forwardLine);
        }
    }
}

public class DebugGraph {
    public static void Log(string key, object msg) {
    }
}
