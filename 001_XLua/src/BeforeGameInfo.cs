using UnityEngine;

/// <summary>
/// The battle chosen in the menu: mode, mission and options. It lives across scenes, so the
/// battle scene reads what the menu set.
/// </summary>
public class BeforeGameInfo : MonoSingleton<BeforeGameInfo>
{
    public GameModes GameMode;
    public int missionIndex;
    public bool PvpMode;
    public bool IsIndependentCombat;
    public LevelRaceType levelRaceType;
    public TerrainNames? TerrainName;
    public string TestPlaneName;
    public bool isDebug;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
