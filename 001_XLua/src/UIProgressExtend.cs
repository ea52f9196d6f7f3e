using UnityEngine;

/// <summary>
/// A bar drawn by a sliced foreground sprite whose width follows the value: the full width at 1, none at 0.
/// </summary>
public class UIProgressExtend : UIWidget
{
    public UISprite foreground;
    [SerializeField] private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            mValue = Mathf.Clamp01(value);
            if (foreground != null)
            {
                foreground.width = Mathf.RoundToInt(width * mValue);
            }
        }
    }
}
