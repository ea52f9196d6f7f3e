using System;
using System.Collections.Generic;
using System.Diagnostics;
using MyDebug;
using UnityEngine;

/// <summary>
/// Runs a list of EventDelegates each time a bool property bound at Path changes to true; a change
/// to false runs nothing.
/// </summary>
public class NguiBoolBindingEvtNotify : NguiBinding {

    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public override void Awake()
    {
        base.Awake();
    }

    protected override void Unbind() {
        base.Unbind();
        foreach (var pair in _properties) {
            if (pair.Value != null) {
                pair.Value.OnChange -= OnChange;
            }
        }
        _properties.Clear();
    }

    protected override void Bind()
    {
        base.Bind();
        var context = GetContext(Path);
        if (context != null) {
            // FindProperty may return null, and the entry is stored anyway, so both loops and
            // OnChange check for null.
            _properties[typeof (bool)] = context.FindProperty<bool>(Path, this);
        }

        foreach (var pair in _properties) {
            if (pair.Value != null) {
                pair.Value.OnChange += OnChange;
            }
        }
    }

    protected override void OnChange()
    {
        base.OnChange();

        // When the lookup found no bool property, only an error is logged.
        if(_properties[typeof(bool)] != null)
        {
            if (((EZData.Property<bool>)_properties[typeof(bool)]).GetValue())
            {
                EventDelegate.Execute(this.onChange);
            }
        }
        else
        {
            MyDebug.Debug.LogError("... need bind bool type!");
        }
    }

    /// <summary>
    /// This editor context-menu entry runs the delegates directly, without reading the bound value.
    /// </summary>
    [ContextMenu("TestPlay")]
    public void TestPlay()
    {
        EventDelegate.Execute(this.onChange);
    }
}
