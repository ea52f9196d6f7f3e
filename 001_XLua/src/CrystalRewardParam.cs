/*
 * Loads per-mode crystal reward tables from the "crystalRewardParam" XML config and hands them out
 * by game mode. LoadConfig parses eight child elements of the root's "param" element, one per
 * mode. Each becomes an immutable-by-API CrystalRewardParam holding parallel probability, amount
 * and limit arrays. After parsing, it rebuilds a small hard-coded per-plane probability bonus
 * table, which GetProbAdd reads by plane name and index. GetPara maps a GameModes value to one of
 * the loaded tables.
 */
using MiniJSON;
using System.Xml.Linq;
using System.Globalization;

public class CrystalRewardMgr : DataMgrSingleton<CrystalRewardMgr>
{
    private CrystalRewardParam survivalParam;
    private CrystalRewardParam bossOrdinaryParam;
    private CrystalRewardParam bossBossParam;
    private CrystalRewardParam cannonOnlyParam;
    private CrystalRewardParam duelParam;
    private CrystalRewardParam scuffleParam;
    private CrystalRewardParam pvp1Param;
    private CrystalRewardParam pvp2Param;

    /// <summary>
    /// For Client Develope,Legacy config part,use for temp!!!
    /// </summary>
    private System.Collections.Generic.Dictionary<string, float[]> probAdd
        = new System.Collections.Generic.Dictionary<string, float[]>();

    public CrystalRewardMgr()
    {
    }

    #region Get Prop

    public CrystalRewardParam SurvivalParam
    {
        get { return survivalParam; }
    }
    public CrystalRewardParam BossOrdinaryParam
    {
        get { return bossOrdinaryParam; }
    }
    public CrystalRewardParam BossBossParam
    {
        get { return bossBossParam; }
    }
    public CrystalRewardParam CannonOnlyParam
    {
        get { return cannonOnlyParam; }
    }
    public CrystalRewardParam DuelParam
    {
        get { return duelParam; }
    }
    public CrystalRewardParam ScuffleParam
    {
        get { return scuffleParam; }
    }
    public CrystalRewardParam Pvp1Param
    {
        get { return pvp1Param; }
    }
    public CrystalRewardParam Pvp2Param
    {
        get { return pvp2Param; }
    }

    #endregion

    /// <summary>
    /// Every one of the eight mode elements must exist and carry "prob", "amount" and "limit"
    /// attributes; a missing element or attribute stops loading with an exception, leaving later
    /// fields unset.
    /// </summary>
    protected override void LoadConfig()
    {
        string content = ConfigDataHelper.ReadFileContent("crystalRewardParam");
        XDocument xd = XDocument.Parse(content);
        var param = xd.Root.Element("param");
        ParseElement(param.Element("survival"), ref survivalParam);
        ParseElement(param.Element("boss_ordinary"), ref bossOrdinaryParam);
        ParseElement(param.Element("boss_boss"), ref bossBossParam);
        ParseElement(param.Element("cannonOnly"), ref cannonOnlyParam);
        ParseElement(param.Element("duel"), ref duelParam);
        ParseElement(param.Element("scuffle"), ref scuffleParam);
        ParseElement(param.Element("pvp1"), ref pvp1Param);
        ParseElement(param.Element("pvp2"), ref pvp2Param);

        // Runs after the XML tables so every reload also restores the bonus table to its fixed
        // contents.
        ResetProbAdd();
    }

    void ResetProbAdd()
    {
        // Clearing drops any entries added since the last load before the fixed entry is written
        // back.
        probAdd.Clear();
        probAdd["FA-Y37"] = new float[] { 0.8f, 0.0f, 0.0f };
    }

    /// <summary>
    /// Turns comma-separated attribute text into arrays, e.g. prob="0.5,0.3" and amount="10,20"
    /// give [0.5, 0.3] and [10, 20]. The three lists are not checked against each other for length.
    /// The result replaces the referenced field with a new instance.
    /// </summary>
    void ParseElement(XElement element, ref CrystalRewardParam item)
    {
        string[] prob_s = element.Attribute("prob").Value.Split(',');
        string[] amount_s = element.Attribute("amount").Value.Split(',');
        float[] probs = new float[prob_s.Length];
        int[] amounts = new int[amount_s.Length];
        for (int i = 0; i < prob_s.Length; i++)
        {
            // Probabilities are parsed with the invariant culture, so the decimal separator is
            // always '.' regardless of device locale.
            probs[i] = float.Parse(prob_s[i], CultureInfo.InvariantCulture);
        }
        for (int i = 0; i < amount_s.Length; i++)
        {
            amounts[i] = int.Parse(amount_s[i]);
        }

        string[] limit_s = element.Attribute("limit").Value.Split(',');
        int[] limitAmounts = new int[limit_s.Length];
        for (int i = 0; i < limit_s.Length; i++)
        {
            limitAmounts[i] = int.Parse(limit_s[i]);
        }

        item = new CrystalRewardParam(probs, amounts, limitAmounts);
    }

    /// <summary>
    /// TUTORIAL and any mode without a case return null, so callers must handle a missing table.
    /// BOSS mode returns the "boss_boss" table.
    /// </summary>
    public CrystalRewardParam GetPara(GameModes gameMode)
    {
        CrystalRewardParam rewardParam = null;
        switch (gameMode)
        {
            case GameModes.SURVIVAL:
                rewardParam = survivalParam;
                break;
            case GameModes.DUEL:
                rewardParam = duelParam;
                break;
            case GameModes.BOSS:
                rewardParam = bossBossParam;
                break;
            case GameModes.CANNON_ONLY:
                rewardParam = cannonOnlyParam;
                break;
            case GameModes.SCUFFLE:
                rewardParam = scuffleParam;
                break;
            case GameModes.TUTORIAL:
                break;
            case GameModes.PHOTON_VER_1V1:
                rewardParam = pvp1Param;
                break;
            case GameModes.PHOTON_VER_2V2:
                rewardParam = pvp2Param;
                break;
        }
        return rewardParam;
    }

    /// <summary>
    /// Returns 0 when the plane has no entry or idx is past the end of its array; e.g. for
    /// "FA-Y37", idx 0 gives 0.8 and idx 3 gives 0.
    /// </summary>
    public float GetProbAdd(string planeName, int idx)
    {
        float add = 0f;
        if (probAdd.ContainsKey(planeName))
        {
            float[] prob = probAdd[planeName];
            if (prob != null && prob.Length > idx)
            {
                add = prob[idx];
            }
        }
        return add;
    }
}

/// <summary>
/// Holds three parallel arrays for one mode. The arrays are kept and returned by reference, so a
/// caller that writes into them changes the shared config for everyone.
/// </summary>
public class CrystalRewardParam
{
    private float[] prob;
    private int[] amount;
    private int[] limitAmount;

    public CrystalRewardParam(float[] prob, int[] amount, int[] limitAmount)
    {
        this.prob = prob;
        this.amount = amount;
        this.limitAmount = limitAmount;
    }

    public float[] Prob
    {
        get
        {
            return prob;
        }
    }

    public int[] Amount
    {
        get
        {
            return amount;
        }
    }

    public int[] LimitAmount
    {
        get
        {
            return limitAmount;
        }
    }

    /// <summary>
    /// Serializes each array with MiniJSON so the whole table reads on one line in logs.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[CrystalRewardParam: prob={0}, amount={1}, limitAmount={2}]", MiniJSON.Json.Serialize(prob), MiniJSON.Json.Serialize(amount), MiniJSON.Json.Serialize(limitAmount));
    }
}
