/// <summary>
/// Config table holder: Inst creates the manager and loads its table once, until
/// ConfigDataHelper.ReloadAllConfig releases it.
/// </summary>
public abstract class DataMgrSingleton<T> where T : DataMgrSingleton<T>, new()
{
    private static T _inst;

    public static T Inst
    {
        get
        {
            if (_inst == null)
            {
                // Stored before loading, so a table that reads another one during load cannot recurse.
                _inst = new T();
                ConfigDataHelper.OnConfigCreated(() => _inst = null);
                _inst.LoadConfig();
            }
            return _inst;
        }
    }

    protected abstract void LoadConfig();
}
