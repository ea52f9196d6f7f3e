/*
 * Mirrors this transform's world position and rotation into unitPos, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UnitPosEditor : MonoBehaviour
{
	public UnitPos unitPos = new UnitPos();

	void Update()
	{
		this.unitPos.position = transform.position;
		this.unitPos.rotation = transform.rotation;
	}
}
