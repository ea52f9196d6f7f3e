// Replacement for NData's list binding (a collection shown as one item object per row, made from a template), its item
// template, and the command binding that runs a context's method when its widget is clicked.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Makes the object of one list item from Template, with the item's context.</summary>
public class NguiListItemTemplate : MonoBehaviour
{
    public GameObject Template;
    public UIDraggableCamera DraggableCamera;
    public Transform DraggableObject;

    public virtual GameObject Instantiate(EZData.Context itemContext, int index)
    {
        if (Template == null) return null;
        GameObject go = (GameObject)Object.Instantiate(Template);
        NguiItemDataContext controller = go.GetComponent<NguiItemDataContext>() ?? go.AddComponent<NguiItemDataContext>();
        controller.SetContext(itemContext);
        controller.SetIndex(index);
        return go;
    }
}

/// <summary>
/// Shows the collection at Path under this object, one active item object per row (made by the NguiListItemTemplate
/// beside it, whose template may be a hidden object), kept in order for a UIGrid here; Collection.Center springs the
/// scroll view above to that row.
/// </summary>
public class NguiListBinding : NguiBinding
{
    readonly List<GameObject> items = new List<GameObject>();
    EZData.Collection collection;

    protected override void Bind()
    {
        EZData.Context context = GetContext(Path);
        collection = context == null ? null : context.FindCollection(Path);
        if (collection == null) return;
        collection.OnItemInsert += OnItemInsert;
        collection.OnCenterItem += OnCenterItem;
    }

    protected override void Unbind()
    {
        if (collection == null) return;
        collection.OnItemInsert -= OnItemInsert;
        collection.OnCenterItem -= OnCenterItem;
        collection = null;
    }

    /// <summary>Shows the whole collection: item objects already made get the row at their place, new rows get new objects.</summary>
    protected override void OnChange()
    {
        int count = collection == null ? 0 : collection.Count;
        for (int i = 0; i < count; i++)
        {
            if (i < items.Count) items[i].GetComponent<NguiItemDataContext>().SetContext(collection.GetBaseItem(i));
            else OnItemInsert(i, collection.GetBaseItem(i));
        }
        while (items.Count > count)
        {
            Destroy(items[count]);
            items.RemoveAt(count);
        }
    }

    void OnItemInsert(int position, EZData.Context item)
    {
        GameObject go = GetComponent<NguiListItemTemplate>().Instantiate(item, position);
        if (go == null) return;
        go.transform.SetParent(transform, false);
        go.SetActive(true);
        items.Insert(position, go);
        for (int i = 0; i < items.Count; i++) items[i].transform.SetSiblingIndex(i);
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null) grid.repositionNow = true;
    }

    void OnCenterItem(int index, float delay)
    {
        if (isActiveAndEnabled) StartCoroutine(Center(index, delay));
    }

    /// <summary>Springs the scroll view's panel so that the row's place is the centre of its clip region.</summary>
    IEnumerator Center(int index, float delay)
    {
        yield return new WaitForSeconds(delay);
        UIScrollView view = GetComponentInParent<UIScrollView>();
        if (view == null || index < 0 || index >= items.Count) yield break;
        UIPanel panel = view.panel;
        Vector3 p = panel.transform.InverseTransformPoint(items[index].transform.position);
        Vector4 clip = panel.finalClipRegion;
        Vector3 offset = new Vector3(clip.x - p.x, clip.y - p.y, 0f);
        if (view.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
        else if (view.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
        SpringPanel.Begin(panel.gameObject, panel.transform.localPosition + offset, 13f);
    }
}

/// <summary>Runs the context's method named by Path when this widget is clicked.</summary>
public class NguiCommandBinding : NguiBinding
{
    void OnClick()
    {
        EZData.Context context = GetContext(Path);
        EZData.Command command = context == null ? null : context.FindCommand(Path);
        if (command != null) command();
    }
}
