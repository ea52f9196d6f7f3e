using System.Collections.Generic;

/// <summary>
/// Values handed from one page to the next: Put stores one under a key, Pop takes it out.
/// </summary>
public class TempData : MonoSingleton<TempData>
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public void Put(string key, object value)
    {
        values[key] = value;
    }

    /// <summary>
    /// The value put under the key, removed; null when there is none.
    /// </summary>
    public object Pop(string key)
    {
        object value;
        if (!values.TryGetValue(key, out value))
        {
            return null;
        }
        values.Remove(key);
        return value;
    }
}
