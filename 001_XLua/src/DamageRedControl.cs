using UnityEngine;

/// <summary>The red flash over the screen when the player is hit by a missile: shown for showTime seconds.</summary>
public class DamageRedControl : MonoSingleton<DamageRedControl>
{
    public float showTime = 0.5f;

    public bool IsShowing
    {
        get { return Time.time < hideTime; }
    }

    private float hideTime = float.MinValue;

    public void Enable()
    {
        hideTime = Time.time + showTime;
    }
}
