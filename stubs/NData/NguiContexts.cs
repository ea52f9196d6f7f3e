// Replacement for NData's view-side contexts: the component that gives the bindings below it their data context
// (a page's root, a list item), and the MonoBehaviour that is itself a context.
using UnityEngine;

/// <summary>Holds the data context of the view below it; setting it rebinds every binding there.</summary>
public abstract class NguiDataContext : MonoBehaviour
{
    EZData.Context context;

    public EZData.Context GetContext() { return context; }

    public void SetContext(EZData.Context c)
    {
        context = c;
        foreach (NguiBinding b in GetComponentsInChildren<NguiBinding>(true)) b.OnContextChange();
    }
}

/// <summary>The root data context of a view: bindings below it read their values from the context set here.</summary>
public class NguiRootContext : NguiDataContext
{
}

/// <summary>The context of one item of a list, with its place in the list.</summary>
public class NguiItemDataContext : NguiDataContext
{
    public int Index { get; private set; }

    public void SetIndex(int index) { Index = index; }
}

namespace EZData
{
    /// <summary>A MonoBehaviour whose own "&lt;Name&gt;Property" members are the context of the bindings below it.</summary>
    public class MonoBehaviourContext : MonoBehaviour
    {
        Context context;

        public Context Context { get { return context ?? (context = new Context(this)); } }
    }
}
