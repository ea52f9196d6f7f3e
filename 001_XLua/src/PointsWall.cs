/// <summary>
/// The offer wall (points for installing partner apps). No offer network is linked into this build,
/// so after Init the wall stays unavailable.
/// </summary>
public class PointsWall : MonoSingleton<PointsWall>
{
    private bool inited;

    public void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        DontDestroyOnLoad(gameObject);
        MyDebug.Debug.Log("PointsWall Init: no offer network");
    }
}
