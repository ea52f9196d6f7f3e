/*
 * Draws a gizmo path through eleven points of a circle involute, x = r(cos t + t sin t) and y =
 * r(sin t − t cos t), for t from 30° to 330°, shifted so the first point sits on this object.
 */
using UnityEngine;

public class TestAAA : MonoBehaviour {	
	public float r = 40f;

	void OnDrawGizmos() {
		Vector3 from = transform.localPosition;
		float[] angles = new float[] { 30f, 60f, 90f, 120f, 150f, 180f, 210f, 240f, 270f, 300f, 330f };
		Vector3[] vecs = new Vector3[angles.Length];
		Vector3 center = Vector3.zero;
		bool found = false;
		for (int i = 0; i < angles.Length; i++) {
			float angle = angles[i] * Mathf.Deg2Rad;
			float x = r * (Mathf.Cos(angle) + angle * Mathf.Sin(angle));
			float y = r * (Mathf.Sin(angle) - angle * Mathf.Cos(angle));
			
			Vector3 pos = new Vector3(x, y, 0f);
			if (!found) {
				found = true;
				center = pos;
			}
			
			// Subtracting the first point (t = 30°) anchors the curve's start at the local
			// position, whatever r is.
			vecs[i] = from + pos - center;
			// On a root object the local position is already in world space.
			vecs[i] = transform.parent ? transform.parent.TransformPoint(vecs[i]) : vecs[i];
		}
		iTween.DrawPath(vecs, Color.red);
	}
}
