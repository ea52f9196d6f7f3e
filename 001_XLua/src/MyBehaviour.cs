/*
 * Base MonoBehaviour that subscribes handlers on the Messenger event system and keeps a list of
 * the event names it subscribed, so leftovers can be reported when the object is destroyed. Each
 * AddListener overload rejects a name already in the list with an error log; otherwise it
 * registers with the Messenger class of matching arity. Each RemoveListener overload rejects a
 * name missing from the list. On destroy, the subclass's Release runs first, then CheckEvents logs
 * any names still tracked, exposing subscriptions that Release left in place.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class MyBehaviour : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Holds names only, not handlers or arity, so a name can be tracked once across all overloads:
    /// adding "Hit" as Callback and then as Callback&lt;int&gt; logs an error and skips the second
    /// registration.
    /// </summary>
    public List<string> events = new List<string>();
    /// <summary>
    /// Subclasses undo their subscriptions here; it is called from OnDestroy before the leftover
    /// check.
    /// </summary>
    public abstract void Release();
    /// <summary>
    /// The Messenger registration happens before the name is stored; a duplicate name prevents
    /// both.
    /// </summary>
    public void AddListener(string eventType,Callback handler)
    {
        if (events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Already exists",eventType));
            return;
        }

        Messenger.AddListener( eventType,  handler);
        events.Add(eventType);
    }

    public void AddListener<T>(string eventType,Callback<T> handler)
    {
        if (events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Already exists",eventType));
            return;
        }

        Messenger<T>.AddListener( eventType,  handler);
        events.Add(eventType);
    }

    public void AddListener<T,U>(string eventType,Callback<T,U> handler)
    {
        if (events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Already exists",eventType));
            return;
        }

        Messenger<T,U>.AddListener( eventType,  handler);
        events.Add(eventType);
    }

    public void AddListener<T,U,V>(string eventType,Callback<T,U,V> handler)
    {
        if (events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Already exists",eventType));
            return;
        }

        Messenger<T,U,V>.AddListener( eventType,  handler);
        events.Add(eventType);
    }

    public void AddListener<T,U,V,K>(string eventType,Callback<T,U,V,K> handler)
    {
        if (events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Already exists",eventType));
            return;
        }

        Messenger<T,U,V,K>.AddListener( eventType,  handler);
        events.Add(eventType);
    }

    
    public void AddListener<T,U,V,K,Z>(string eventType,Callback<T,U,V,K,Z> handler)
    {
        if (events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Already exists",eventType));
            return;
        }

        Messenger<T,U,V,K,Z>.AddListener( eventType,  handler);
        events.Add(eventType);
    }
    
    /// <summary>
    /// Only the name is checked; the handler goes to Messenger as given, and the name is dropped
    /// from the list either way.
    /// </summary>
    public void RemoveListener(string eventType, Callback handler) {

        if (!events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Does not exist",eventType));
            return;
        }

        Messenger.RemoveListener( eventType,  handler);

        events.Remove(eventType);
    }

    /// <summary>
    /// As with every removal overload, one tracked name is cleared per call, so a name added once
    /// needs exactly one matching removal.
    /// </summary>
    public void RemoveListener<T>(string eventType, Callback<T> handler) {

        if (!events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Does not exist",eventType));
            return;
        }

        Messenger<T>.RemoveListener( eventType,  handler);
        events.Remove(eventType);
    }

    public void RemoveListener<T,U>(string eventType, Callback<T,U> handler) {

        if (!events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Does not exist",eventType));
            return;
        }
        Messenger<T,U>.RemoveListener( eventType,  handler);
        events.Remove(eventType);
    }

    public void RemoveListener<T,U,V>(string eventType, Callback<T,U,V> handler) {

        if (!events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Does not exist",eventType));
            return;
        }

        Messenger<T,U,V>.RemoveListener( eventType,  handler);
        events.Remove(eventType);
    }

    public void RemoveListener<T,U,V,K>(string eventType, Callback<T,U,V,K> handler) {

        if (!events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Does not exist",eventType));
            return;
        }

        Messenger<T,U,V,K>.RemoveListener( eventType,  handler);
        events.Remove(eventType);
    }

    public void RemoveListener<T,U,V,K,Z>(string eventType, Callback<T,U,V,K,Z> handler) {

        if (!events.Contains(eventType)) {

            MyDebug.Debug.LogError(string.Format("{0} Does not exist",eventType));
            return;
        }

        Messenger<T,U,V,K,Z>.RemoveListener( eventType,  handler);
        events.Remove(eventType);
    }

	/// <summary>
	/// Release runs first so that names it removes through RemoveListener are gone before the
	/// leftover check.
	/// </summary>
	void OnDestroy()
	{
		Release();
		CheckEvents();
	}

    /// <summary>
    /// Logs nothing when the list is empty; otherwise it prints the subclass name between two error
    /// lines, with each remaining event name in between.
    /// </summary>
    public void  CheckEvents()
    {
        if (events.Count > 0) {
            MyDebug.Debug.LogError(string.Format("Script {0} events still has something  ===========",GetType().Name));
            foreach (string value in events) {
                MyDebug.Debug.Log(value);
            }
            MyDebug.Debug.LogError(string.Format("Script {0} events still has something  ===========",GetType().Name));
        }
    } 
}
