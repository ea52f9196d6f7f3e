/*
 * Rotates the object every frame, in the editor as well, around the forward vector in local space.
 * The angle per second is speed times each component of forward.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateGameObject : MonoBehaviour
{
    private Transform myTransform;
    public float speed = 10;
    public Vector3 forward = new Vector3(0, 0, 1);

	void Awake ()
    {
        myTransform = transform;

    }
	void Start ()
    {
		
	}
	void Update ()
    {
        myTransform.Rotate(forward * speed * Time.deltaTime);
	}
}
