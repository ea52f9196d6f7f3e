/*
 * Spins the object about its local z axis at 180 degrees per second, from a random starting angle.
 */
using UnityEngine;

public class WindPowerRotate : MonoBehaviour 
{
	private Transform thisTransform;
	// Use this for initialization
	void Start () 
	{
		thisTransform = transform;
		// A random start keeps several rotors from turning in step.
		thisTransform.Rotate(0, 0, Random.value * 360);
	}
	
	// Update is called once per frame
	void Update () 
	{
		thisTransform.Rotate(0, 0, 180 * Time.deltaTime);
	}
}
