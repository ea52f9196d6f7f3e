/*
 * Binds a Vector3 to the world position through a per-axis linear map: SetValue writes
 * value*mul+add, and GetValue reverses that map.
 */
using UnityEngine;

[AddComponentMenu("NGUI/NData/Position Binding")]
public class NguiPositionBinding : NguiPollingVector3Binding {
	public Vector3 mul = Vector3.one;
	public Vector3 add = Vector3.zero;

	protected override Vector3 GetValue() {
		Vector3 val = gameObject.transform.position;
		val.x -= add.x;
		val.y -= add.y;
		val.z -= add.z;
		// Example: with mul.x 2, add.x 1 and position.x 5, the read gives 2; with mul.x 0 the
		// division is skipped and 4 is returned.
		if (Mathf.Abs(mul.x) > float.Epsilon) {
			val.x /= mul.x;
		}
		if (Mathf.Abs(mul.y) > float.Epsilon) {
			val.y /= mul.y;
		}
		if (Mathf.Abs(mul.z) > float.Epsilon) {
			val.z /= mul.z;
		}
		return val;
	}

	protected override void SetValue(Vector3 value) {
		gameObject.transform.position = new Vector3(value.x * mul.x + add.x, value.y * mul.y + add.y, value.z * mul.z + add.z);
	}
}
