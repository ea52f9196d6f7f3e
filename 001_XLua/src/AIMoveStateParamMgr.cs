using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The AI manoeuvre table (Config/AIMoveStateParam): a row per move state, and per AI level the chance to keep
/// the turning side and the scale of the sustain times.
/// </summary>
public class AIMoveStateParamMgr : DataMgrSingleton<AIMoveStateParamMgr>
{
    class Table
    {
        public List<AIMoveStateParam> states = new List<AIMoveStateParam>();
        public float[] keepDirProb;
        public float[] sustainScale;
    }

    private Table table;
    private Dictionary<AIMoveStateType, AIMoveStateParam> paramDic = new Dictionary<AIMoveStateType, AIMoveStateParam>();

    protected override void LoadConfig()
    {
        table = ConfigDataHelper.ReadJson<Table>("AIMoveStateParam");
        paramDic.Clear();
        foreach (AIMoveStateParam param in table.states)
        {
            paramDic[param.msType] = param;
        }
    }

    public AIMoveStateParam GetParam(AIMoveStateType msType)
    {
        AIMoveStateParam param;
        paramDic.TryGetValue(msType, out param);
        return param;
    }

    /// <summary>
    /// A random row of the distance band of sqrDist (near inside EtcParam.aiNearRange, far beyond aiAwareRange)
    /// that the plane's level, height and the target's area allow, leaving out the given types. When none fits,
    /// the area and height are not asked.
    /// </summary>
    public AIMoveStateParam GetParamWithout(List<AIMoveStateType> excluded, int intelligent, float sqrDist, int area, float height)
    {
        EtcParam etc = DataMgrSingleton<EtcParam>.Inst;
        int disFlag = 2;
        if (sqrDist < etc.aiNearRange * etc.aiNearRange)
        {
            disFlag = 3;
        }
        else if (sqrDist > etc.aiAwareRange * etc.aiAwareRange)
        {
            disFlag = 1;
        }

        List<AIMoveStateParam> candidates = new List<AIMoveStateParam>();
        List<AIMoveStateParam> inBand = new List<AIMoveStateParam>();
        foreach (AIMoveStateParam param in table.states)
        {
            if (param.disFlag != disFlag || param.minLevel > intelligent || excluded.Contains(param.msType))
            {
                continue;
            }
            inBand.Add(param);
            bool areaFits = param.areas == null || param.areas.Length == 0 || System.Array.IndexOf(param.areas, area) >= 0;
            if (areaFits && height >= param.minHeight)
            {
                candidates.Add(param);
            }
        }
        if (candidates.Count == 0)
        {
            candidates = inBand;
        }
        return candidates.Count == 0 ? null : candidates[Random.Range(0, candidates.Count)];
    }

    public float GetAiKeepDirProb(int intelligent)
    {
        return ByLevel(table.keepDirProb, intelligent, 0.5f);
    }

    public float GetAiSustainScale(int intelligent)
    {
        return ByLevel(table.sustainScale, intelligent, 1f);
    }

    /// <summary>Entry i is for level i + 1; levels past the end take the last entry.</summary>
    static float ByLevel(float[] values, int level, float fallback)
    {
        if (values == null || values.Length == 0)
        {
            return fallback;
        }
        return values[Mathf.Clamp(level - 1, 0, values.Length - 1)];
    }
}
