/// <summary>Assorted battle settings (Config/EtcParam).</summary>
public class EtcParam : DataMgrSingleton<EtcParam>
{
    /// <summary>Within this distance of its target an AI plane flies the near manoeuvres.</summary>
    public float aiNearRange;
    /// <summary>Beyond this distance of its target an AI plane flies the far manoeuvres.</summary>
    public float aiAwareRange;
    public float playerBirthPointY;
    /// <summary>Whether remote copies of players smoke when damaged.</summary>
    public bool synPlayerSmoke;
    /// <summary>Max speed of a player plane as a multiple of its normal speed.</summary>
    public float MaxSpeedParam;
    /// <summary>Min speed of a player plane: MinSpeedParam1 + MinSpeedParam2 / normal speed.</summary>
    public float MinSpeedParam1;
    public float MinSpeedParam2;
    /// <summary>Speed a plane gains per point of its own agility bonus.</summary>
    public float AgilityAddSpeedParam;
    public float aiScoreHpRatio;
    public bool pvpRobotOnly;

    protected override void LoadConfig()
    {
        ConfigDataHelper.ReadJsonInto(this, "EtcParam");
    }
}
