/*
 * Binds text properties at Path to the UILabel on the same object. Bind subscribes to each
 * property that FillTextProperties finds. On a change, GetValue formats the raw value with the
 * localized Format, first turning an int count of seconds into hh:mm:ss when convertToTime is set.
 * The result goes to OnValueChange listeners and is written to the label with textCase applied.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EZData;
using EZData.Mail;

public class NguiTextBindingExtend : NguiBinding {
	public bool convertToTime;
	public TextCase textCase;

	private bool _ignoreChanges = false;

	private UILabel _UiLabelReceiver;

	[HideInInspector]
	public delegate void OnValueChangeDelegate(string newValue);

	[HideInInspector]
	public event OnValueChangeDelegate OnValueChange;

	public string Format = "{0}";

	private readonly Dictionary<Type, Property> _properties = new Dictionary<Type, Property>();

	public override void Awake() {
		base.Awake();
		_UiLabelReceiver = gameObject.GetComponent<UILabel>();
	}

	protected virtual string LocalizedFormat {
		get { return NguiUtils.LocalizeFormat(Format); }
	}

	protected override void Unbind() {
		base.Unbind();

		foreach (var pair in _properties) {
			pair.Value.OnChange -= OnChange;
		}

		_properties.Clear();
	}

	protected override void Bind() {
		base.Bind();
		FillTextProperties(_properties, Path);

		foreach (var pair in _properties) {
			pair.Value.OnChange += OnChange;
		}
	}

	public void SetValue(string newValue) {
		SetTextValue(_properties, newValue);
	}

	protected virtual object GetRawValue() {
		return GetTextValue(_properties);
	}

	protected virtual string GetValue() {
		if (convertToTime) {
			var rawValue = GetRawValue();
			// Only an int raw value is converted; any other type is formatted as it is, even when
			// convertToTime is set.
			if (rawValue is int) {
				return string.Format(LocalizedFormat, ConvertToTime((int)rawValue));
			}
			return string.Format(LocalizedFormat, rawValue);
		}
		else {
			return string.Format(LocalizedFormat, GetRawValue());
		}
	}

	protected override void OnChange() {
		base.OnChange();

		if (_ignoreChanges)
			return;

		var newValue = GetValue();

		if (OnValueChange != null) {
			OnValueChange(newValue);
		}

		ApplyNewValue(newValue);
	}

	protected virtual void ApplyNewValue(string newValue) {
		if (_UiLabelReceiver != null) {
			// textCase is applied after formatting, so it also changes the case of the literal
			// text in Format.
			_UiLabelReceiver.text = NguiUtils.GetTextWithCase(newValue, textCase);
		}
	}

	private string ConvertToTime(int totalSeconds) {
		// Example: 3725 gives seconds 5, minutes 62 and hours 1, then minutes becomes 2, so the
		// result is "01:02:05".
		int seconds = totalSeconds % 60;
		int minutes = totalSeconds / 60;
		int hours = minutes / 60;
		if (hours >= 1) {
			minutes = minutes % 60;
		}
		return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
	}
}
