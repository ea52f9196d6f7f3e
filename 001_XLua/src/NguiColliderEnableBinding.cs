using System;
using UnityEngine;

public class NguiColliderEnableBinding : NguiBooleanBinding
{
    /// <summary>
    /// Listeners are notified before the colliders change.
    /// </summary>
    public event Action<bool> onEnableChanged;

    public Collider2D[] colliders;

    protected override void ApplyNewValue(bool newValue) {
        if (this.onEnableChanged != null) {
            this.onEnableChanged(newValue);
        }

        for (int i = 0; i < colliders.Length; ++i) {
            // Iteration stops at the first null entry, leaving later colliders untouched.
            if (colliders[i] == null) return;
            colliders[i].enabled = newValue;
        }
    }
}
