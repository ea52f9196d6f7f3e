/// <summary>
/// Scene singleton whose Init runs on Awake; Release runs on OnDestroy, as for every MonoSingleton.
/// </summary>
public abstract class MonoBehaviourSingleton<T> : MonoSingleton<T> where T : MonoBehaviourSingleton<T>
{
    public virtual void Init()
    {
    }

    private void Awake()
    {
        Init();
    }
}
