using System.Collections.Generic;

public class AIPlaneAttrMgr : DataMgrSingleton<AIPlaneAttrMgr>
{
    private List<AIPlaneAttr> dataList = new List<AIPlaneAttr>();

    protected override void LoadConfig()
    {
        dataList = ConfigDataHelper.ReadJson<List<AIPlaneAttr>>("AIPlaneAttr");
    }

    /// <summary>The row of the type with the highest level not above the given one, or the type's first row.</summary>
    public AIPlaneAttr GetAIPlaneAttr(NpcPlaneAttrType attrType, int level)
    {
        AIPlaneAttr found = null;
        foreach (AIPlaneAttr attr in dataList)
        {
            if (attr.Type != attrType)
            {
                continue;
            }
            if (found == null || (attr.Level <= level && (found.Level > level || attr.Level > found.Level)))
            {
                found = attr;
            }
        }
        return found;
    }
}
