/*
 * A global event bus. The Messenger classes for zero to five arguments all forward to
 * MessengerInternal, whose one static dictionary maps an event name to a combined delegate.
 * AddListener combines a handler into the chain, RemoveListener takes it out and drops the name
 * when the chain empties, and Broadcast looks the name up, casts it to the expected Callback form
 * and calls the handlers in the order they were added. Because the table is shared, an event name
 * is tied to the first argument signature registered under it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Each arity is a separate delegate type, so the same event name used with two arities clashes.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
public delegate void Callback<T, U, V, K>(T arg1, U arg2, V arg3, K arg4);
public delegate void Callback<T, U, V, K, Z>(T arg1, U arg2, V arg3, K arg4, Z arg5);

/// <summary>
/// Event table shared by every Messenger form: one delegate chain per event name. A listener whose
/// signature differs from the ones already added under that name is refused with an error.
/// </summary>
static internal class MessengerInternal
{
    /// <summary>
    /// Holds only non-empty chains, because RemoveListener deletes a name once its chain is empty.
    /// </summary>
    public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Delegate listener)
    {
        Delegate d;
        // d stays null for a new name, and Combine(null, listener) returns the listener itself.
        // Example: after Callback<int> is registered for "Score", adding a Callback<string> for
        // "Score" is logged and the table is left unchanged.
        if (eventTable.TryGetValue(eventType, out d) && d != null && d.GetType() != listener.GetType())
        {
            MyDebug.Debug.LogError(string.Format("Listener for {0} has signature {1}, the event has {2}", eventType, listener.GetType().Name, d.GetType().Name));
            return;
        }
        // Adding the same handler twice puts it in the chain twice, so it runs twice per
        // broadcast.
        eventTable[eventType] = Delegate.Combine(d, listener);
    }

    public static void RemoveListener(string eventType, Delegate listener)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d))
        {
            return;
        }
        // Delegate.Remove takes out the last occurrence of the handler. Removing one not in the
        // chain leaves the chain unchanged.
        d = Delegate.Remove(d, listener);
        if (d == null)
        {
            // Dropping the name lets a later listener of a different signature register under it.
            eventTable.Remove(eventType);
        }
        else
        {
            eventTable[eventType] = d;
        }
    }

    /// <summary>
    /// Returns the listeners of that form, or null when there are none; an event broadcast with
    /// another form than its listeners is reported.
    /// </summary>
    public static T Get<T>(string eventType) where T : class
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d))
        {
            return null;
        }
        // On a mismatch the as-cast gives null, so the error is logged and the broadcast calls
        // nothing.
        T listeners = d as T;
        if (listeners == null)
        {
            MyDebug.Debug.LogError(string.Format("Broadcasting {0} with {1}, its listeners are {2}", eventType, typeof(T).Name, d.GetType().Name));
        }
        return listeners;
    }
}

/// <summary>
/// Named events between scripts. Broadcasting an event nobody listens to does nothing.
/// </summary>
static public class Messenger
{
    static public void AddListener(string eventType, Callback handler) { MessengerInternal.AddListener(eventType, handler); }
    static public void RemoveListener(string eventType, Callback handler) { MessengerInternal.RemoveListener(eventType, handler); }
    /// <summary>
    /// Handlers run synchronously on the caller's thread. An exception in one handler stops the
    /// handlers after it.
    /// </summary>
    static public void Broadcast(string eventType)
    {
        // Delegates are immutable, so a handler that adds or removes listeners during this
        // broadcast does not change which handlers this call runs.
        Callback callback = MessengerInternal.Get<Callback>(eventType);
        if (callback != null) callback();
    }
}

static public class Messenger<T>
{
    static public void AddListener(string eventType, Callback<T> handler) { MessengerInternal.AddListener(eventType, handler); }
    static public void RemoveListener(string eventType, Callback<T> handler) { MessengerInternal.RemoveListener(eventType, handler); }
    static public void Broadcast(string eventType, T arg1)
    {
        Callback<T> callback = MessengerInternal.Get<Callback<T>>(eventType);
        if (callback != null) callback(arg1);
    }
}

static public class Messenger<T, U>
{
    static public void AddListener(string eventType, Callback<T, U> handler) { MessengerInternal.AddListener(eventType, handler); }
    static public void RemoveListener(string eventType, Callback<T, U> handler) { MessengerInternal.RemoveListener(eventType, handler); }
    static public void Broadcast(string eventType, T arg1, U arg2)
    {
        Callback<T, U> callback = MessengerInternal.Get<Callback<T, U>>(eventType);
        if (callback != null) callback(arg1, arg2);
    }
}

static public class Messenger<T, U, V>
{
    static public void AddListener(string eventType, Callback<T, U, V> handler) { MessengerInternal.AddListener(eventType, handler); }
    static public void RemoveListener(string eventType, Callback<T, U, V> handler) { MessengerInternal.RemoveListener(eventType, handler); }
    static public void Broadcast(string eventType, T arg1, U arg2, V arg3)
    {
        Callback<T, U, V> callback = MessengerInternal.Get<Callback<T, U, V>>(eventType);
        if (callback != null) callback(arg1, arg2, arg3);
    }
}

static public class Messenger<T, U, V, K>
{
    static public void AddListener(string eventType, Callback<T, U, V, K> handler) { MessengerInternal.AddListener(eventType, handler); }
    static public void RemoveListener(string eventType, Callback<T, U, V, K> handler) { MessengerInternal.RemoveListener(eventType, handler); }
    static public void Broadcast(string eventType, T arg1, U arg2, V arg3, K arg4)
    {
        Callback<T, U, V, K> callback = MessengerInternal.Get<Callback<T, U, V, K>>(eventType);
        if (callback != null) callback(arg1, arg2, arg3, arg4);
    }
}

static public class Messenger<T, U, V, K, Z>
{
    static public void AddListener(string eventType, Callback<T, U, V, K, Z> handler) { MessengerInternal.AddListener(eventType, handler); }
    static public void RemoveListener(string eventType, Callback<T, U, V, K, Z> handler) { MessengerInternal.RemoveListener(eventType, handler); }
    static public void Broadcast(string eventType, T arg1, U arg2, V arg3, K arg4, Z arg5)
    {
        Callback<T, U, V, K, Z> callback = MessengerInternal.Get<Callback<T, U, V, K, Z>>(eventType);
        if (callback != null) callback(arg1, arg2, arg3, arg4, arg5);
    }
}
