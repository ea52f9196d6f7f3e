// Stand-in for NGUI's clipped panels, scroll views, the spring that moves a panel, the grid that lays out its
// children, and the rectangle maths they use. A panel's clip region stays put on screen while its content moves:
// moving the panel's transform moves its clip offset the other way, as in NGUI.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall
{
    public enum Clipping { None = 0, SoftClip = 3, ConstrainButDontClip = 4 }
}

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 clipSoftness = new Vector2(4f, 4f);
    /// <summary>The clip rectangle in the panel's space: centre (x, y), size (z, w).</summary>
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 400f);
    public Vector2 clipOffset;
    float mAlpha = 1f;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right corners of the clip region in world space.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = r.x + r.z * 0.5f, y1 = r.y + r.w * 0.5f;
            return new[]
            {
                transform.TransformPoint(new Vector3(x0, y0, 0f)), transform.TransformPoint(new Vector3(x0, y1, 0f)),
                transform.TransformPoint(new Vector3(x1, y1, 0f)), transform.TransformPoint(new Vector3(x1, y0, 0f))
            };
        }
    }

    /// <summary>Moves the content by a local offset while the clip region stays where it is on screen.</summary>
    internal void MoveContent(Vector3 offset)
    {
        transform.localPosition += offset;
        clipOffset -= new Vector2(offset.x, offset.y);
        if (onClipMove != null) onClipMove(this);
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;
    /// <summary>The game's margin kept around an item a list springs to: left (x), top (y), right (z), bottom (w).</summary>
    public Vector4 springBoundarySpace;
    UIPanel mPanel;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

    /// <summary>The content's bounds are not cached here, so there is nothing to recompute.</summary>
    public void InvalidateBounds()
    {
    }

    /// <summary>Drags the content by a local offset along the view's axis (what a finger drag does).</summary>
    public void MoveRelative(Vector3 relative)
    {
        if (movement == Movement.Horizontal) relative.y = 0f;
        else if (movement == Movement.Vertical) relative.x = 0f;
        panel.MoveContent(new Vector3(relative.x, relative.y, 0f));
    }
}

/// <summary>Moves a panel towards a target local position, a bit each frame, until it is there.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    UIPanel mPanel;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        if (mPanel == null) mPanel = GetComponent<UIPanel>();
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.deltaTime));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        mPanel.MoveContent(after - before);
    }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Vertical;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
    public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

    /// <summary>The children the grid lays out, in order (inactive ones left out when hideInactive).</summary>
    public BetterList<Transform> GetChildList()
    {
        BetterList<Transform> list = new BetterList<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        return list;
    }

    /// <summary>Puts the children in one row or column, a cell apart, starting at the grid's origin.</summary>
    public void Reposition()
    {
        repositionNow = false;
        BetterList<Transform> list = GetChildList();
        for (int i = 0; i < list.size; i++)
        {
            Transform t = list[i];
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(i * cellWidth, 0f, t.localPosition.z)
                : new Vector3(0f, -i * cellHeight, t.localPosition.z);
        }
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }
}

public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size;

    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

    public void Add(T item)
    {
        if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
        buffer[size++] = item;
    }
}

public static class NGUIMath
{
    /// <summary>
    /// The offset that moves the rectangle (minRect..maxRect) inside the area (minArea..maxArea), per axis; on an axis
    /// where the rectangle is larger than the area, the offset makes it cover the area instead.
    /// </summary>
    public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        return new Vector2(Constrain(minRect.x, maxRect.x, minArea.x, maxArea.x), Constrain(minRect.y, maxRect.y, minArea.y, maxArea.y));
    }

    static float Constrain(float min, float max, float areaMin, float areaMax)
    {
        bool larger = max - min > areaMax - areaMin;
        if (larger ? min > areaMin : min < areaMin) return areaMin - min;
        if (larger ? max < areaMax : max > areaMax) return areaMax - max;
        return 0f;
    }
}
