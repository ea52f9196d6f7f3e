/*
 * Binds text from the data context to this GameObject's tag. Bind collects the text properties at
 * Path with FillTextProperties and subscribes to each one. On a change, the raw value is formatted
 * with the localized Format, passed to OnValueChange listeners, and assigned as the tag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EZData;
using EZData.Mail;

[AddComponentMenu("NGUI/NData/Text Binding")]
public class NguiTagBinding : NguiBinding {
	private bool _ignoreChanges = false;

	[HideInInspector]
	public delegate void OnValueChangeDelegate(string newValue);

	[HideInInspector]
	public event OnValueChangeDelegate OnValueChange;

	public string Format = "{0}";

	private readonly Dictionary<Type, Property> _properties = new Dictionary<Type, Property>();
	private string _prevFrameInputText = string.Empty;
	private Transform myTransform;

	public override void Awake ()
	{
		base.Awake ();
		// The transform is cached once so that ApplyNewValue doesn't fetch it on every change.
		myTransform = this.transform;
	}

	protected virtual string LocalizedFormat {
		get { return NguiUtils.LocalizeFormat(Format); }
	}

	protected override void Unbind() {
		base.Unbind();

		foreach (var pair in _properties) {
			pair.Value.OnChange -= OnChange;
		}

		// Clearing after unsubscribing lets the next Bind refill the dictionary from scratch, with
		// no stale entries.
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
		return string.Format(LocalizedFormat, GetRawValue());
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
		if (myTransform != null) {
			// Unity accepts only tags defined in the project's tag list, so the formatted value
			// must name one of them.
			myTransform.tag = newValue;
		}
	}
}
