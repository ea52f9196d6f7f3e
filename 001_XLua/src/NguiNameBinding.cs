/*
 * Renames the GameObject to a bound value passed through a localized format string. Bind
 * subscribes OnChange to every property FillTextProperties finds at Path, Unbind detaches and
 * clears them, and SetValue writes a string back to those same properties. Each change raises
 * OnValueChange with the formatted text before the name is set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class NguiNameBinding : NguiBinding
{

	[HideInInspector]
	public delegate void OnValueChangeDelegate(string newValue);
	[HideInInspector]
	public event OnValueChangeDelegate OnValueChange;

    public string Format = "{0}";
    protected virtual string LocalizedFormat {
        get {
            return NguiUtils.LocalizeFormat(Format);
        }
    }

    private bool _ignoreChanges;

    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();

    private Transform thisTransform;

    public override void Awake()
    {
        base.Awake();
        this.thisTransform = base.transform;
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

    protected virtual string GetValue()
    {
        // Format 'Item_{0}' with a raw value of 5 yields 'Item_5'.
        return string.Format(LocalizedFormat, GetRawValue());
    }

    protected override void OnChange() {
        base.OnChange();

        if (_ignoreChanges)
            return;

        var value = GetValue();
        if (OnValueChange != null)
            OnValueChange(value);
        ApplyNewValue(value);
    }

    protected virtual void ApplyNewValue(string newValue) {
        // thisTransform is set in Awake; until then the name is left alone.
        if(thisTransform!=null)
            thisTransform.name = newValue;
    }
}
