/*
 * Recycles a fixed pool of item objects inside a scroll view, so a long list needs only
 * initialCount instances. Init clones the template, binds each clone to an ItemDataContext and
 * lays the clones out in a row or column spaced by itemSize. The panel's clip-move callback then
 * runs WrapContent, which jumps items that scroll past one end to the other end. Each moved item
 * is reported through onInitializeItem with its pool slot and its data index.
 * RestrictWithinView_Panel springs the panel so a given index is shown.
 */
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class ListItemContent : MonoBehaviour
{
    /// <summary>
    /// Receives the item's data context, its slot in mChildren, and the data index derived from its
    /// position.
    /// </summary>
    public delegate void OnInitializeItem (ItemDataContext itemDataContext, int wrapIndex, int realIndex);
    
	public GameObject template;
	/// <summary>
	/// Data index bounds for wrapping; when minIndex equals maxIndex, WrapContent treats the list
	/// as unbounded.
	/// </summary>
	[InspectorReadOnly]
	public int minIndex = 0;
	[InspectorReadOnly]
	public int maxIndex = 0;
	public int initialCount = 8;
	public int itemSize = 100;

	public OnInitializeItem onInitializeItem;

	protected Transform mTrans;
	public UIScrollView mScroll;
	private bool mHorizontal = false;
	private bool inited = false;
	public List<Transform> mChildren = new List<Transform>();
	Dictionary<Transform, ItemDataContext> itemContextMaps = new Dictionary<Transform, ItemDataContext>();
	
	/// <summary>
	/// Center and size of item 0's bounds; RestrictWithinView_Panel offsets these by itemSize per
	/// index.
	/// </summary>
	[InspectorReadOnly]
	public Vector3 firstChildBoundsCenter = new Vector3(0,-22.5f,0);
	[InspectorReadOnly]
	public Vector3 firstChildBoundsSize = new Vector3(444,735,0);
	
	/// <summary>
	/// mScroll must be assigned first, because it is read without a null check. The first call
	/// builds the pool and hooks scrolling. Later calls only lay the items out again when max
	/// changes, so a repeat call with the same max does nothing.
	/// </summary>
	public void Init(int max) {
		if (!inited) {
			maxIndex = max;
			
			mTrans = transform;
			
			// reuse the old items
			while (mChildren.Count < initialCount) {
				
				GameObject go = UnityEngine.Object.Instantiate(template) as GameObject;
				go.transform.parent = mTrans;
				go.transform.localScale = Vector3.one;
				
				mChildren.Add(go.transform);
			}
			
			for (var i = 0;i < mChildren.Count;i ++) 
			{
				var dataContext = mChildren[i].GetComponent<ItemDataContext> ();
				if(dataContext == null)
				{
					dataContext = mChildren[i].gameObject.AddComponent <ItemDataContext>();
				}
				// UpdateItem looks contexts up in this map, so every item passed to it needs an
				// entry here.
				itemContextMaps[mChildren[i]] = dataContext;
			}
			
			// Any other movement setting keeps the previous value, false by default, which gives a
			// vertical layout.
			if (mScroll.movement == UIScrollView.Movement.Horizontal) 
			{
				mHorizontal = true;
			} 
			else if (mScroll.movement == UIScrollView.Movement.Vertical) 
			{
				mHorizontal = false;
			} 
			if (mScroll.panel != null)
			{
				// The assignment replaces any handler already set on the panel's onClipMove.
				mScroll.panel.onClipMove = OnMove;
			}
			ResetChildPositions();
			inited = true;	
		} else if (maxIndex != max) {
			maxIndex = max;
			ResetChildPositions();
		}
	}
	
	protected virtual void OnMove (UIPanel panel) {
		WrapContent();
	}
	
	[ContextMenu("Sort Based on Scroll Movement")]
	public virtual void SortBasedOnScrollMovement ()
    {
		if (mScroll == null) return;
		// Rebuilds the pool from the actual transform children; children that Init never saw have
		// no entry in itemContextMaps.
		mChildren.Clear();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            mChildren.Add(t);
        }
		// Sort the list of children so that they are in order
		if (mHorizontal) mChildren.Sort(UIGrid.SortHorizontal);
		else mChildren.Sort(UIGrid.SortVertical);
		ResetChildPositions();
	}
	
	private void ResetChildPositions ()
    {	
		for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
			Transform t = mChildren[i];
			// Slot i goes to i*itemSize along x, or downward along -y. With itemSize 100, slot 3
			// sits at y = -300 and reports data index 3.
			t.localPosition = mHorizontal ? new Vector3(i*itemSize, 0f, 0f) : new Vector3(0f, -i*itemSize, 0f);	
			UpdateItem(t, i);
		}
	}

	public virtual void WrapContent ()
	{
		// Half the strip length. With itemSize 100 and 8 items, extents is 400 and ext2 is 800,
		// the distance a recycled item jumps.
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = mScroll.panel.worldCorners;

		for (int i = 0; i < 4; ++i)
		{
			Vector3 v = corners[i];
			v = mTrans.InverseTransformPoint(v);
			corners[i] = v;
		}

		// The midpoint of opposite corners gives the visible center in this object's local space.
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		bool allWithinContent = true;
		
		float ext2 = extents * 2f;
		if (mHorizontal)
        {
			for (int i = 0, imax = mChildren.Count; i < imax; ++i)
			{
				Transform t = mChildren[i];
				float distance = t.localPosition.x - center.x;
				if (distance < -extents)
				{
					Vector3 pos = t.localPosition;
					pos.x += ext2;
					distance = pos.x - center.x;
					
					int realIndex = Mathf.RoundToInt(pos.x/itemSize);
					// Outside minIndex..maxIndex the item stays where it is, and the scroll view
					// is told to restrict to its content so it stops at the list ends.
					if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
					{
						t.localPosition = pos;
						UpdateItem(t, i);
					}else
					{
						allWithinContent = false;
					}		
				}
				else if (distance > extents)
				{
					Vector3 pos = t.localPosition;
					pos.x -= ext2;
					distance = pos.x - center.x;

					int realIndex = Mathf.RoundToInt(pos.x/itemSize);

					if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
					{
						t.localPosition = pos;
						UpdateItem(t, i);
					}else
					{
						allWithinContent = false;
					}
				}
			}
		}
        else
        {
			for (int i = 0, imax = mChildren.Count; i < imax; ++i)
			{
				Transform t = mChildren[i];
				float distance = t.localPosition.y - center.y;
				if (distance < -extents)
				{
					Vector3 pos = t.localPosition;
					pos.y += ext2;
					distance = pos.y - center.y;
					
					int realIndex = Mathf.RoundToInt(-pos.y / itemSize);
					if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
					{
						t.localPosition = pos;
						UpdateItem(t, i);
					}else
					{
						allWithinContent = false;
					}
				}
				else if (distance > extents)
				{
					// Vertical example: with center.y at -600, an item at y -100 is 500 above,
					// past extents 400. It moves to -900 and shows data index 9.
					Vector3 pos = t.localPosition;
					pos.y -= ext2;
					distance = pos.y - center.y;

					int realIndex = Mathf.RoundToInt(-pos.y / itemSize);
					if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
					{
						t.localPosition = pos;
						UpdateItem(t, i);
					}
					else
					{
						allWithinContent = false;
					}
				}
			}
		}
		// Restriction is enabled only while some item was refused a move, that is, at a list end.
		mScroll.restrictWithinPanel = !allWithinContent;
		mScroll.InvalidateBounds();
	}
	
	void OnValidate() 
	{
		// Keeps maxIndex at least minIndex when values are edited in the inspector.
		if (maxIndex < minIndex)
			maxIndex = minIndex;
		if (minIndex > maxIndex)
			maxIndex = minIndex;
	}
	
	protected virtual void UpdateItem (Transform item, int index)
	{
		if (onInitializeItem != null)
		{
			int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x/itemSize) : Mathf.RoundToInt(-item.localPosition.y/itemSize);
			// index is the pool slot; realIndex comes from the position, rounding -y/itemSize for
			// vertical lists.
			onInitializeItem(itemContextMaps[item], index, realIndex);
		}
	}
	
	/// <summary>
	/// Springs the panel so the item at index lies inside the clip area, offset by the scroll
	/// view's spring boundary spacing.
	/// </summary>
	public void RestrictWithinView_Panel(int index)
	{
		Vector3 offset = mHorizontal ? new Vector3 (itemSize, 0, 0) : new Vector3 (0, -itemSize, 0);
		Bounds itemBounds = new Bounds(this.firstChildBoundsCenter + offset * index, firstChildBoundsSize);
		var constraint = Vector3.zero;
        var min = itemBounds.min;
        var max = itemBounds.max;
		// finalClipRegion holds the center in x,y and the size in z,w, so halving z and w gives
		// the rectangle's edges.
		var r = mScroll.panel.finalClipRegion;
		var hw = r.z * 0.5f;
		var hh = r.w * 0.5f;
				
        var itemMin = new Vector2(min.x, min.y);
        var itemMax = new Vector2(max.x, max.y);
        var clipMin = new Vector2(r.x - hw, r.y - hh);
        var clipMax = new Vector2(r.x + hw, r.y + hh);
		// Soft clip edges fade out, so the usable area shrinks by the softness on each side.
		if (mScroll.panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            clipMin.x += mScroll.panel.clipSoftness.x;
            clipMin.y += mScroll.panel.clipSoftness.y;
            
			clipMax.x -= mScroll.panel.clipSoftness.x;
			clipMax.y -= mScroll.panel.clipSoftness.y;
        }
        
        var correction = (Vector3) NGUIMath.ConstrainRect(itemMin, itemMax, clipMin, clipMax);
		// Only the scroll axis is corrected. A positive correction grows by the far boundary
		// spacing, and any other correction is lowered by the near spacing.
		if (!mHorizontal)
		{
			correction.x = 0;
			if (correction.y > 0f)
			{
				constraint.y = -mScroll.springBoundarySpace.w;
			}
			else
			{
				constraint.y = mScroll.springBoundarySpace.y;
			}
		}
		else
		{
			correction.y = 0;
			if (correction.x > 0f)
			{
				constraint.x = -mScroll.springBoundarySpace.z;
			}
			else
			{
				constraint.x = mScroll.springBoundarySpace.x;
			}
		}
		
        // Corrections of one unit or less are ignored, which avoids tiny spring moves.
        if (correction.magnitude > 1f)
        {
			correction -= constraint;
			var p = mScroll.panel.transform.localPosition + correction;
			// Round the divergence to a whole number so that there is no aliasing
			p.x = Mathf.Round (p.x);
			p.y = Mathf.Round (p.y);
			// Animates the panel to p with spring strength 13 instead of snapping.
			SpringPanel.Begin (mScroll.panel.gameObject, p, 13.0f);
		}
	}
}
