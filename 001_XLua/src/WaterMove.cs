/*
 * Scrolls a water material by writing the fractional part of time × 0.04 to its _NormalSpeed float
 * on every late update.
 */
using UnityEngine;

public class WaterMove : MonoBehaviour 
{
	private Material waterMat;
	private float moveOffset;
	private float normalSpeed = 0.04f;

	// Use this for initialization
	void Start () 
	{
		// sharedMaterial, so every renderer using this material scrolls along with it.
		waterMat = GetComponent<MeshRenderer>().sharedMaterial;
	}
	
	void LateUpdate()
	{
		moveOffset = Time.time * normalSpeed;
		// Keeps the value in [0, 1): at time 30 the offset is 1.2, and 0.2 is written.
		waterMat.SetFloat("_NormalSpeed", moveOffset - Mathf.Floor(moveOffset));
	}	
}
