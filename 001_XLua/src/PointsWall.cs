/// <summary>
/// The offer wall (points for installing partner apps). No offer network is linked into this build,
/// so after Init the wall stays unavailable.
/// </summary>
public class PointsWall : MonoSingleton<PointsWall>
{
    public void Init()
    {
        DontDestroyOnLoad(gameObject);
        MyDebug.Debug.Log("PointsWall Init: no offer network");
    }

    /// <summary>
    /// Raised when the wall's offers come or go; with no offer network they never do.
    /// </summary>
    public event System.Action onAdAvailabilityChange;

    public bool PointsWallAvailable
    {
        get { return false; }
    }

    public void ShowPointsWall()
    {
        MyDebug.Debug.Log("PointsWall: no offer network, nothing to show");
    }
}
