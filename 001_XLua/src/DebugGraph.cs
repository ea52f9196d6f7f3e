using UnityEngine;

/// <summary>
/// Editor gizmo drawing world axes at the object's position, whatever its rotation.
/// </summary>
public class AxisWorld : MonoBehaviour {
    public int lenght = 10;
    public bool visible = true;

    void OnDrawGizmos() {
        if (visible) {
            Gizmos.color = Color.red;
            Vector3 lineDirection = Vector3.right * lenght;
            Gizmos.DrawRay(transform.position, lineDirection);

            Gizmos.color = Color.green;
            Vector3 lineDirection2 = Vector3.up * lenght;
            Gizmos.DrawRay(transform.position, lineDirection2);

            Gizmos.color = Color.blue;
            Vector3 lineDirection3 = Vector3.forward * lenght;
            Gizmos.DrawRay(transform.position, lineDirection3);
        }
    }
}

public class DebugGraph {
    /// <summary>
    /// Does nothing, so calls to it have no effect.
    /// </summary>
    public static void Log(string key, object msg) {
    }
}
