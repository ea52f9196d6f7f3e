/*
 * Loads the AI plane attribute rows from the "AIPlaneAttr" JSON config into one list.
 * GetAIPlaneAttr answers each lookup by handing that list, with Type and Level accessors, to the
 * generic FindLevelRow, which scans every row once.
 */
using System;
using System.Collections.Generic;

public class AIPlaneAttrMgr : DataMgrSingleton<AIPlaneAttrMgr>
{
    private List<AIPlaneAttr> dataList = new List<AIPlaneAttr>();

    protected override void LoadConfig()
    {
        dataList = ConfigDataHelper.ReadJson<List<AIPlaneAttr>>("AIPlaneAttr");
    }

    public AIPlaneAttr GetAIPlaneAttr(NpcPlaneAttrType attrType, int level)
    {
        return FindLevelRow(dataList, x => x.Type, x => x.Level, attrType, level);
    }

    /// <summary>The row of the type with the highest level not above the given one, or the type's first row.</summary>
    internal static T FindLevelRow<T>(List<T> rows, Func<T, NpcPlaneAttrType> typeOf, Func<T, int> levelOf, NpcPlaneAttrType attrType, int level) where T : class
    {
        T found = null;
        foreach (T row in rows)
        {
            if (typeOf(row) != attrType)
            {
                continue;
            }
            // Worked example for rows of levels 10, 5, 1 in that order and level 7. Row 10 is
            // taken first, then 5 replaces it because 10 is above 7, and 1 stays out because it is
            // below 5, so 5 is returned. With level 0 no row qualifies, so the first row in list
            // order (10) stays. A type with no rows gives null.
            if (found == null || (levelOf(row) <= level && (levelOf(found) > level || levelOf(row) > levelOf(found))))
            {
                found = row;
            }
        }
        return found;
    }
}
