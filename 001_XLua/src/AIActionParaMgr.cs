using System.Collections.Generic;

public class AIActionParaMgr : DataMgrSingleton<AIActionParaMgr>
{
    private List<AIActionPara> dataList = new List<AIActionPara>();

    protected override void LoadConfig()
    {
        dataList = ConfigDataHelper.ReadJson<List<AIActionPara>>("AIActionPara");
    }

    /// <summary>The row of the type with the highest level not above the grade, or the type's first row.</summary>
    public AIActionPara GetAIActionPara(NpcPlaneAttrType attrType, int grade)
    {
        return AIPlaneAttrMgr.FindLevelRow(dataList, x => x.Type, x => x.Level, attrType, grade);
    }
}
