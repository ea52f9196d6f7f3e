/*
 * Enables or disables a chosen MonoBehaviour from a boolean binding; onEnableChanged fires first,
 * even when no behaviour is assigned.
 */
using System;

using UnityEngine;

public class NguiEnableBinding : NguiBooleanBinding
{
    public event Action<bool> onEnableChanged;

    public MonoBehaviour behaviour;

    protected override void ApplyNewValue(bool newValue) {
        if (this.onEnableChanged != null) {
            this.onEnableChanged(newValue);
        }
        if (behaviour == null) return;
        behaviour.enabled = newValue;
    }
}
