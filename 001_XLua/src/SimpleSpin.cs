using UnityEngine;

/// <summary>Spins its object about spinAxis (local) at speed degrees per second.</summary>
public class SimpleSpin : MonoBehaviour
{
    public Vector3 spinAxis = Vector3.up;
    public float speed;

    void Update()
    {
        transform.Rotate(spinAxis, speed * Time.deltaTime, Space.Self);
    }
}
