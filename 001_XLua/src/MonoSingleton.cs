using UnityEngine;

/// <summary>
/// Scene singleton: inst returns the instance in the scene, or adds one on a new GameObject named
/// after the type. It is not kept across scenes; a subclass that must live on calls
/// DontDestroyOnLoad itself.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _inst;

    public static T inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = FindObjectOfType<T>();
                if (_inst == null)
                {
                    _inst = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _inst;
        }
    }

    public static bool Exist()
    {
        return _inst != null || FindObjectOfType<T>() != null;
    }

    public virtual void Release()
    {
    }

    private void OnDestroy()
    {
        if (_inst == this)
        {
            Release();
            _inst = null;
        }
    }
}
