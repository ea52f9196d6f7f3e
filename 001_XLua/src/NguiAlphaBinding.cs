/*
 * Drives the alpha of a UIRect from a bound value. Bind collects the properties found for Path and
 * subscribes OnChange to each. Unbind detaches and clears them, so a later Bind does not subscribe
 * twice. OnChange applies the value only when it is a float and logs an error otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

public class NguiAlphaBinding : NguiBinding {
    private UIRect mRect;
    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();

    /// <summary>
    /// Looks on this GameObject first, then in its children, and caches the UIRect it finds.
    /// </summary>
    public UIRect cachedRect {
        get {
            if (mRect == null) {
                mRect = GetComponent<UIRect>();
                if (mRect == null)
                    mRect = GetComponentInChildren<UIRect>();
            }
            return mRect;
        }
    }

    protected override void Unbind()
    {
        base.Unbind();
        foreach (var pair in _properties) {
            pair.Value.OnChange -= OnChange;
        }
        _properties.Clear();
    }

    protected override void Bind()
    {
        base.Bind();
        FillTextProperties(_properties, Path);
        foreach (var pair in _properties) {
            pair.Value.OnChange += OnChange;
        }
    }

    protected virtual object GetRawValue() {
        return GetTextValue(_properties);
    }

    protected override void OnChange() {
        base.OnChange();

        var val = GetRawValue();
        // The runtime type must be exactly float; boxed ints or doubles are rejected rather than
        // converted.
        if (val.GetType() == typeof (float)) {           
            ApplyNewValue((float) val);                    
        }
        else {
            MyDebug.Debug.LogError(cachedRect.gameObject.name + " NguiAlphaBinding need bind int type!");
        }
    }
        
    protected virtual void ApplyNewValue(float newValue) {
        cachedRect.alpha = newValue;
    }
}
