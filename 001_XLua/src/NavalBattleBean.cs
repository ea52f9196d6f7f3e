using System.Collections.Generic;

/// <summary>
/// One naval mission and its levels.
/// </summary>
public class NavalBattleBean
{
    public int id;
    public List<NavalBattleLevelBean> levelList = new List<NavalBattleLevelBean>();

    public int LevelCnt
    {
        get { return levelList.Count; }
    }

    /// <summary>
    /// Levels count from 1.
    /// </summary>
    public NavalBattleLevelBean GetLevelBean(int level)
    {
        return levelList[level - 1];
    }
}
