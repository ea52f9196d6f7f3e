// Replacement for the engine-neutral binding bases of NData that the NGUI* bindings derive from (text, bool, number,
// polled number), the visibility control they share, and the inspector attribute on their widget fields.
// Their subclasses declare their own Awake, so these bases do all their work from Start on.
using System;
using UnityEngine;

/// <summary>Binds the property at Path as text (a property of any type shows as text); ApplyNewValue gets each value.</summary>
public class TextBinding : NguiPropertyBinding<string>
{
}

public class BooleanBinding : NguiBooleanBinding
{
}

public class CustomBoundsNumericBinding : NguiCustomBoundsNumericBinding
{
}

/// <summary>A numeric binding that also reads the widget every frame and writes a changed value to the model.</summary>
public abstract class PollingCustomBoundsNumericBinding : NguiCustomBoundsNumericBinding
{
    double last = double.NaN;

    protected abstract double GetValue();

    protected virtual void ApplyNewPollingCustomBoundsValue(double val)
    {
    }

    protected override void ApplyNewCustomBoundsValue(double val)
    {
        ApplyNewPollingCustomBoundsValue(val);
        last = GetValue();
    }

    void Update()
    {
        double v = GetValue();
        if (v == last) return;
        last = v;
        SetCustomBoundsNumericValue(v);
    }
}

public interface IVisibilityBinding
{
    event Action<bool> OnVisibleChange;
    bool Visible { get; }
    bool ObjectVisible { get; }
    bool ComponentVisible { get; }
    void InvalidateParent();
}

/// <summary>
/// Shows or hides the widgets and colliders of an object and its children. The object is shown only while its own
/// value is true and the nearest visibility binding above it is visible.
/// </summary>
public class NGUIVisibilityControl
{
    GameObject go;
    UIWidget[] widgets = new UIWidget[0];
    Collider[] colliders = new Collider[0];
    IVisibilityBinding parent;
    bool parentFound;

    public bool ObjectVisible { get; private set; }

    public bool ComponentVisible { get; private set; }

    public bool Visible { get { return ComponentVisible; } }

    public NGUIVisibilityControl()
    {
        ObjectVisible = true;
        ComponentVisible = true;
    }

    public void Awake(GameObject gameObject)
    {
        go = gameObject;
        widgets = go.GetComponentsInChildren<UIWidget>(true);
        colliders = go.GetComponentsInChildren<Collider>(true);
    }

    public void InvalidateParent()
    {
        parentFound = false;
    }

    public void ApplyNewValue(bool newValue)
    {
        ObjectVisible = newValue;
        if (!parentFound && go != null)
        {
            parent = null;
            for (Transform t = go.transform.parent; t != null && parent == null; t = t.parent)
                parent = t.GetComponent<IVisibilityBinding>();
            parentFound = true;
        }
        ComponentVisible = newValue && (parent == null || parent.Visible);
        foreach (UIWidget w in widgets) w.enabled = ComponentVisible;
        foreach (Collider c in colliders) c.enabled = ComponentVisible;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class InspectorReadOnlyAttribute : Attribute
{
}
