/*
 * Runs a list of EventDelegates whenever any property bound at Path changes.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class NguiBindingEvtNotify : NguiBinding {

    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>
    /// When set, the first OnChange call, and the first one after each OnDisable, is swallowed
    /// instead of running the delegates.
    /// </summary>
    public bool ignoreFirst = false;
    private bool isChanged = false;

    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();
    public override void Awake()
    {
        base.Awake();
    }

    public void OnDisable()
    {
        if(ignoreFirst)
            isChanged = false;
    }

    protected override void Unbind() {
        base.Unbind();
        foreach (var pair in _properties)
        {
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

    protected override void OnChange() {
        // isChanged records that a change was already seen; it is reset only in OnDisable, and
        // only when ignoreFirst is set.
        if (ignoreFirst && !isChanged)
        {
            isChanged = true;
            return;
        }
        isChanged = true;
        base.OnChange();
        EventDelegate.Execute(onChange);
    }
}
