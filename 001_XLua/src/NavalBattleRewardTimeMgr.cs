using System.Collections.Generic;

/// <summary>
/// When each naval mission's full reward (its last subtask of its last level) was last earned,
/// in server time.
/// </summary>
public class NavalBattleRewardTimeMgr
{
    private static NavalBattleRewardTimeMgr _inst;

    private Dictionary<int, double> rewardTime = new Dictionary<int, double>();

    public static NavalBattleRewardTimeMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new NavalBattleRewardTimeMgr();
            }
            return _inst;
        }
    }

    public void SetRewardTime(int missionID)
    {
        rewardTime[missionID] = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
    }
}
