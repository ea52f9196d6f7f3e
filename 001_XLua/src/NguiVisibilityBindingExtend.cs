/*
 * Toggles visibility and hit-testing together from a bound boolean. It enables or disables the
 * widgets and 3D colliders on this object and its children, and the 2D colliders on this object
 * itself.
 */
using UnityEngine;

[AddComponentMenu("NGUI/NData/Visibility Binding")]
public class NguiVisibilityBindingExtend : NguiBooleanBinding {
	private UIWidget[] widgets = new UIWidget[0];
	private Collider[] colliders = new Collider[0];
	private Collider2D[] collider2Ds = new Collider2D[0];

	public override void Awake() {
		base.Awake();
		// Components are gathered once in Awake, so ones added later aren't toggled.
		widgets = gameObject.GetComponentsInChildren<UIWidget>();
		colliders = gameObject.GetComponentsInChildren<Collider>();
		collider2Ds = gameObject.GetComponents<Collider2D>();
	}

	protected override void ApplyNewValue(bool newValue) {
		for (int i = 0; i < widgets.Length; i++) {
			widgets[i].enabled = newValue;
		}

		for (int i = 0; i < colliders.Length; i++) {
			colliders[i].enabled = newValue;
		}

		for (int i = 0; i < collider2Ds.Length; i++) {
			collider2Ds[i].enabled = newValue;
		}
	}
}
