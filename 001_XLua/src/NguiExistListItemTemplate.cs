/*
 * Supplies list item GameObjects by first handing out those already in existItems, in order, and
 * then instantiating Template for later items and adding them to existItems. Each item gets its
 * drag targets, an NguiItemDataContext holding the item context, and its index.
 */
using EZData;
using UnityEngine;
using System.Collections.Generic;

public class NguiExistListItemTemplate : NguiListItemTemplate
{
    /// <summary>
    /// The index only increases in this class, so each pooled item is handed out once; with 2
    /// existing items, the third call and every later one instantiate.
    /// </summary>
    int usedIndex = 0;
    public List<GameObject> existItems = new List<GameObject>();

    
    public override GameObject Instantiate(Context itemContext, int index)
    {
        GameObject go;
        if (existItems.Count > 0 && usedIndex < existItems.Count)
        {
            go = existItems[usedIndex];
            usedIndex++;
        }
        else
        {
            // Returns null when the pool is used up and no template is set.
            if (Template == null)
                return null;
            go = (GameObject)Object.Instantiate(Template, Vector3.up * -2000f, Quaternion.identity);
            existItems.Add(go);
            usedIndex++;
        }

        foreach (var drag in go.GetComponentsInChildren<UIDragCamera>())
        {
            if (DraggableCamera != null)
                drag.draggableCamera = DraggableCamera;
        }

        foreach (var drag in go.GetComponentsInChildren<UIDragObject>())
        {
            if (DraggableObject != null)
                drag.target = DraggableObject;
        }

        var controller = go.GetComponent<NguiItemDataContext>();
        if (controller == null)
            controller = go.AddComponent<NguiItemDataContext>();

        // set the parent and the context
        go.transform.parent = transform;
        controller.SetContext(itemContext);
        go.transform.parent = null;

        // set up the index
        controller.SetIndex(index);

        return go;
    }
}
