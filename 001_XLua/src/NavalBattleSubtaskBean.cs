using System.Collections.Generic;

/// <summary>
/// One naval subtask: its kind and argument (seconds for the timed kinds), where the player and
/// the enemy planes start (coordinate ids), the enemy planes (model, amount, grade), and the
/// warships (warship ids, each at its coordinate id) with their batteries' grades.
/// </summary>
public class NavalBattleSubtaskBean
{
    public int id;
    public NavalBattleSubtaskType taskType;
    public float taskArg;
    public List<int> playerCoordList = new List<int>();
    public List<int> enemyPlaneCoordList = new List<int>();
    public List<int> enemyWarshipList = new List<int>();
    public List<int> enemyWarshipCoordList = new List<int>();
    public string enemyPlaneModel;
    public int enemyPlaneAmt;
    public int enemyPlaneLev;
    public int enemyCannonBatteryLev;
    public int enemyMissileBatteryLev;
}
