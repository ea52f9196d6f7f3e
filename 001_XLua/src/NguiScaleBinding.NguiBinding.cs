/*
 * Resizes the UIWidget on this object from a bound boolean: true scales it by checkScale, false by
 * unCheckScale.
 */
using UnityEngine;

public class NguiScaleBinding : NguiBooleanBinding {
	public bool includeChilde;
	private UIWidget widget;
	private float width, height;
	public float checkScale = 1.1f;
	public float unCheckScale = 1.0f;

	public override void Awake() {
		base.Awake();
		widget = GetComponent<UIWidget>();
		// The size captured in Awake is the base for both scales, so repeated toggles don't
		// compound; for example, 100x40 with checkScale 1.1 becomes 110x44.
		width = widget.width;
		height = widget.height;
	}
	protected override void ApplyNewValue(bool newValue) {
		if(widget != null) {
			if(newValue) {
				widget.width = Mathf.RoundToInt(width * checkScale);
				widget.height = Mathf.RoundToInt(height * checkScale);
			} else {
				widget.width = Mathf.RoundToInt(width * unCheckScale);
				widget.height = Mathf.RoundToInt(height * unCheckScale);
			}
		}
	}
}
