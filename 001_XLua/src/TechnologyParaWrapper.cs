using System.Collections.Generic;

/// <summary>
/// The bonuses a plane's researched technologies give: each technology (by id, at the level researched) adds its
/// value per level to one TechParaType (Config/TechnologyPara).
/// </summary>
public class TechnologyParaWrapper
{
    class TechnologyPara
    {
        public string Id;
        public TechParaType Type;
        public float ValuePerLevel;
    }

    private static List<TechnologyPara> table;
    private Dictionary<TechParaType, float> values = new Dictionary<TechParaType, float>();

    public TechnologyParaWrapper(Dictionary<string, int> technology)
    {
        if (table == null)
        {
            table = ConfigDataHelper.ReadJson<List<TechnologyPara>>("TechnologyPara");
        }
        if (technology == null)
        {
            return;
        }
        foreach (KeyValuePair<string, int> tech in technology)
        {
            TechnologyPara para = table.Find(t => t.Id == tech.Key);
            if (para != null)
            {
                values[para.Type] = GetAttrOrDefault(para.Type) + para.ValuePerLevel * tech.Value;
            }
        }
    }

    public float GetAttrOrDefault(TechParaType type)
    {
        float value;
        return values.TryGetValue(type, out value) ? value : 0;
    }
}
