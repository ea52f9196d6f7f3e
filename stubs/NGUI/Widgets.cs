// Stand-in for NGUI's widgets: they hold what is set (size, colour, sprite, text, texture, value) and do the
// sizing and value logic the scripts rely on; nothing is drawn. Atlas art is absent: a sprite's native size is
// the size it was authored with.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; }

    /// <summary>Anchors are not modelled: a widget keeps the size and place it is given.</summary>
    public void UpdateAnchors()
    {
    }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
    public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }

    public override float alpha { get { return color.a; } set { color.a = value; } }

    public virtual void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
    Vector2 nativeSize;
    bool nativeKnown;

    public override void MakePixelPerfect()
    {
        if (!nativeKnown)
        {
            nativeSize = new Vector2(mWidth, mHeight);
            nativeKnown = true;
        }
        width = (int)nativeSize.x;
        height = (int)nativeSize.y;
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    /// <summary>The texture's own size.</summary>
    public override void MakePixelPerfect()
    {
        if (mainTexture == null) return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}

public class UILabel : UIWidget
{
    static readonly Regex Url = new Regex(@"\[url=([^\]]*)\](.*?)\[/url\]");
    static readonly Regex Markup = new Regex(@"\[[^\]]*\]");
    public string text = "";

    /// <summary>
    /// The link under a world position: the printed characters (markup removed) are laid out evenly over the label's
    /// width, left to right from its left edge (the label's centre is its position).
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        if (string.IsNullOrEmpty(text)) return null;
        string printed = Markup.Replace(text, "");
        if (printed.Length == 0) return null;
        float x = transform.InverseTransformPoint(worldPos).x + width * 0.5f;
        int index = Mathf.FloorToInt(x / (width / (float)printed.Length));
        if (index < 0 || index >= printed.Length) return null;
        int start = 0, from = 0;
        foreach (Match m in Url.Matches(text))
        {
            start += Markup.Replace(text.Substring(from, m.Index - from), "").Length;
            int length = Markup.Replace(m.Groups[2].Value, "").Length;
            if (index >= start && index < start + length) return m.Groups[1].Value;
            start += length;
            from = m.Index + m.Length;
        }
        return null;
    }
}

public class UIProgressBar : UIWidget
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue = 1f;

    /// <summary>0..1; a change runs onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIInput : UIWidget
{
    public string defaultText = "";
    public string value = "";
}

public class UIPopupList : UIWidget
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mSelectedItem;

    /// <summary>The chosen item; a change runs onChange with current set to this list.</summary>
    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            UIPopupList old = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = old;
        }
    }
}
