using UnityEngine;

/// <summary>
/// Opens, on entering the main menu, the page the player has waiting: the daily bonus while today's
/// is not taken.
/// </summary>
public class AutoPop : MonoBehaviour
{
    public void Pop()
    {
        if (BonusRecordMgr.Inst.CanReceiveDailyBonus)
        {
            MonoSingleton<PageController>.inst.ShowPopPage("DailyBonusPage", null);
        }
    }
}
