using System.Collections.Generic;

/// <summary>
/// One level of a naval mission: the plane category the player flies and the subtasks in order.
/// </summary>
public class NavalBattleLevelBean
{
    public int level;
    public PlaneCategory planeCategory;
    public List<NavalBattleSubtaskBean> subtaskList = new List<NavalBattleSubtaskBean>();

    public int SubtaskCnt
    {
        get { return subtaskList.Count; }
    }

    /// <summary>
    /// Subtasks count from 1.
    /// </summary>
    public NavalBattleSubtaskBean GetSubtaskBean(int subtaskID)
    {
        return subtaskList[subtaskID - 1];
    }
}
