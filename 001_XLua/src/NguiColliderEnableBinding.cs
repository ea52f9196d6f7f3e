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
            // A null entry is skipped; the colliders after it still change.
            if (colliders[i] == null) continue;
            colliders[i].enabled = newValue;
        }
    }
}
