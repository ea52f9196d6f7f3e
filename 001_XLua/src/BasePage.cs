using System.Collections;
using UnityEngine;

/// <summary>
/// A page of the UI, shown and hidden by the PageController. The page is the data context of its view (its own
/// "&lt;Name&gt;Property" members are bound) unless a context is set on View.
/// </summary>
public class BasePage : EZData.MonoBehaviourContext
{
    private NguiRootContext view;

    /// <summary>
    /// The parameters the page was last shown with.
    /// </summary>
    public Hashtable data = new Hashtable();

    public NguiRootContext View
    {
        get
        {
            if (view == null)
            {
                view = GetComponent<NguiRootContext>() ?? gameObject.AddComponent<NguiRootContext>();
            }
            return view;
        }
    }

    /// <summary>
    /// Once, when the page is first made.
    /// </summary>
    public virtual void OnCreate(Hashtable param)
    {
    }

    /// <summary>
    /// Each time the page is shown.
    /// </summary>
    public virtual void OnBringIn(Hashtable param)
    {
    }

    public virtual void OnFinishBringIn(Hashtable param)
    {
    }

    public virtual void OnFinishDismiss(Hashtable param)
    {
    }

    public void Hide()
    {
        MonoSingleton<PageController>.inst.HidePage(name, null);
    }
}
