// Replacement for NData's NGUI binding bases: a binding on a widget finds the nearest data context above it, binds to
// the property named by its Path and applies every change; the polling kinds also write the widget's value back.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NguiBinding : MonoBehaviour, EZData.IBinding
{
    public string Path;
    bool started;

    public virtual void Awake()
    {
    }

    void Start()
    {
        started = true;
        UpdateBinding();
    }

    void OnDestroy()
    {
        Unbind();
    }

    /// <summary>The context above changed: bind again (once the binding has started).</summary>
    public void OnContextChange()
    {
        if (started) UpdateBinding();
    }

    public void UpdateBinding()
    {
        Unbind();
        Bind();
        OnChange();
    }

    protected virtual void Bind()
    {
    }

    protected virtual void Unbind()
    {
    }

    protected virtual void OnChange()
    {
    }

    /// <summary>The nearest data context at or above this object; on one object a context set on it comes before the object itself.</summary>
    protected EZData.Context GetContext(string path)
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            NguiDataContext dc = t.GetComponent<NguiDataContext>();
            if (dc != null && dc.GetContext() != null) return dc.GetContext();
            EZData.MonoBehaviourContext mc = t.GetComponent<EZData.MonoBehaviourContext>();
            if (mc != null) return mc.Context;
        }
        return null;
    }

    /// <summary>Puts the property at the path under its value type; nothing when there is no context or property.</summary>
    protected void FillTextProperties(Dictionary<Type, EZData.Property> properties, string path)
    {
        EZData.Context context = GetContext(path);
        EZData.Property p = context == null ? null : context.FindProperty(path);
        if (p != null) properties[p.ValueType] = p;
    }

    protected static object GetTextValue(Dictionary<Type, EZData.Property> properties)
    {
        foreach (KeyValuePair<Type, EZData.Property> pair in properties) return pair.Value.GetValueAsObject();
        return null;
    }

    protected void SetTextValue(Dictionary<Type, EZData.Property> properties, string value)
    {
        foreach (KeyValuePair<Type, EZData.Property> pair in properties) pair.Value.SetValueFromObject(value);
    }
}

/// <summary>Binds the property of type T at Path; ApplyNewValue gets each value.</summary>
public class NguiPropertyBinding<T> : NguiBinding
{
    protected EZData.Property<T> property;

    protected override void Bind()
    {
        EZData.Context context = GetContext(Path);
        property = context == null ? null : context.FindProperty<T>(Path, this);
        if (property != null) property.OnChange += OnChange;
    }

    protected override void Unbind()
    {
        if (property != null) property.OnChange -= OnChange;
        property = null;
    }

    protected override void OnChange()
    {
        if (property != null) ApplyNewValue(property.GetValue());
    }

    protected virtual void ApplyNewValue(T newValue)
    {
    }
}

/// <summary>Binds a bool property; ApplyNewValue gets each value.</summary>
public class NguiBooleanBinding : NguiPropertyBinding<bool>
{
}

/// <summary>
/// Binds a number property of any numeric type; the value is mapped from the model's bounds [Min, Max] onto 0..1
/// for the widget, and back when the widget sets it.
/// </summary>
public class NguiCustomBoundsNumericBinding : NguiBinding
{
    public double Min = 0;
    public double Max = 1;
    EZData.Property property;

    protected override void Bind()
    {
        EZData.Context context = GetContext(Path);
        property = context == null ? null : context.FindProperty(Path);
        if (property != null) property.OnChange += OnChange;
    }

    protected override void Unbind()
    {
        if (property != null) property.OnChange -= OnChange;
        property = null;
    }

    protected override void OnChange()
    {
        if (property == null) return;
        double v = Convert.ToDouble(property.GetValueAsObject(), System.Globalization.CultureInfo.InvariantCulture);
        ApplyNewCustomBoundsValue(Max == Min ? 0 : (v - Min) / (Max - Min));
    }

    protected virtual void ApplyNewCustomBoundsValue(double val)
    {
    }

    /// <summary>The widget's value (0..1) written back to the model.</summary>
    protected void SetCustomBoundsNumericValue(double val)
    {
        if (property != null) property.SetValueFromObject(Min + val * (Max - Min));
    }
}

/// <summary>A numeric binding that gives the widget's value through SetValue and polls it back through GetValue.</summary>
public abstract class NguiPollingCustomBoundsNumericBinding : PollingCustomBoundsNumericBinding
{
    protected abstract void SetValue(double val);

    protected override void ApplyNewPollingCustomBoundsValue(double val)
    {
        SetValue(val);
    }
}

/// <summary>Binds a Vector3 property both ways: changes go to the object, and the object's value is polled back.</summary>
public abstract class NguiPollingVector3Binding : NguiPropertyBinding<Vector3>
{
    Vector3? last;

    protected abstract Vector3 GetValue();
    protected abstract void SetValue(Vector3 value);

    protected override void ApplyNewValue(Vector3 newValue)
    {
        SetValue(newValue);
        last = GetValue();
    }

    void Update()
    {
        if (property == null) return;
        Vector3 v = GetValue();
        if (last.HasValue && last.Value == v) return;
        last = v;
        property.SetValue(v);
    }
}
