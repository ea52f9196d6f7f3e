/*
 * Enables or disables every UILabel on this object and its children, collected once in Awake, to
 * match a bound boolean.
 */
using UnityEngine;
using EZData;
using EZData.Mail;

public class NguiTextVisibilityBinding : NguiBooleanBinding {
	private UILabel[] labels = new UILabel[0];
	public override void Awake() {
		base.Awake();
		labels = gameObject.GetComponentsInChildren<UILabel>();
	}

	protected override void ApplyNewValue(bool newValue) {
		for (int i = 0; i < labels.Length; i++) {
			labels[i].enabled = newValue;
		}
	}
}
