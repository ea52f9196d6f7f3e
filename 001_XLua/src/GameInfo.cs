/*
 * Scene-wide battle state singleton holding the player object, the enemy and friendly UnitManager
 * lists, the player's camp and the current plane name, along with targeting distance constants.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameInfo : MonoBehaviourSingleton<GameInfo>
{
    public Camps camp;

	public GameObject Player;
	public Transform GlobalTarget;
	public List<UnitManager> enemyUnitMangerList = new List<UnitManager>();
	public List<UnitManager> friendUnitMangerList = new List<UnitManager>();
    public string currentPlaneName = string.Empty; 

    public static float TargetChangeDistaceSqr = 25000 * 1000;	//之前锁定的情况下，改变锁定敌人时使用的条件，25000是为了取米，乘以1000
    public static float AutoTargetChangeDistaceSqr = 4000 * 4000;//之前没有锁定敌人的情况下，自动搜索敌人时使用的条件

    /// <summary>
    /// Falls back to the origin when no player exists, so callers such as spawn placement still get
    /// a position.
    /// </summary>
    public Vector3 PlayerPosition
    {
        get
        {
            if (Player != null)
            {
                return Player.transform.position;
            }
            else
            {
                return Vector3.zero;
            }
        }
    }

    public override void Init()
    {
        // Online modes take the camp from Photon player data; every other mode puts the player on
        // ALLIANCE, the camp GameObjectCreator gives a player whose info names none.
        if(MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1 || MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_2V2)
        {
            camp = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetMyPlayerCamp();
        }
        else
        {
            camp = Camps.ALLIANCE;
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Resets only the plane name; the lists, Player and camp keep their values.
    /// </summary>
    public override void Release()
    {
        currentPlaneName = string.Empty; 
    }

    /// <summary>
    /// True only while a BattleManager exists and the mode is TUTORIAL.
    /// </summary>
    public bool IsInTutorialBattlefield()
    {
        //判断是不是在新手模式中，只有主场景才应该判断AI和玩家，模型阶段
        if (BattleManager.Exist() && MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.TUTORIAL)
            return true;
        else
            return false;
    }
}
