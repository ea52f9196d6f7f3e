using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle scene's manager: it starts the mission controller of the mode chosen before the
/// battle (BeforeGameInfo), keeps the mission's state, stops the fight clock when the controller
/// decides the result, and posts the result to the player's profile.
/// </summary>
public class BattleManager : MonoSingleton<BattleManager>
{
    /// <summary>
    /// The manager of the battle scene, or null outside a battle.
    /// </summary>
    public static BattleManager Inst
    {
        get { return Exist() ? inst : null; }
    }

    /// <summary>
    /// True once the battle's result is decided.
    /// </summary>
    public static bool IsGameOver
    {
        get { return Inst != null && Inst.IsFinished; }
    }

    public bool IsFinished
    {
        get { return MissionStateMachine.Inst.IsFinished; }
    }

    public bool isInMovie
    {
        get { return MissionStateMachine.Inst.isInMovie; }
        set { MissionStateMachine.Inst.isInMovie = value; }
    }

    void Awake()
    {
        MissionStateMachine.NewMission();
        switch (MonoSingleton<BeforeGameInfo>.inst.GameMode)
        {
            case GameModes.BOSS:
                gameObject.AddComponent<BossController>();
                break;
            case GameModes.CANNON_ONLY:
                gameObject.AddComponent<CannonOnlyController>();
                break;
            case GameModes.DUEL:
                gameObject.AddComponent<DuelController>();
                break;
            case GameModes.SURVIVAL:
                gameObject.AddComponent<SurvivalController>();
                break;
            case GameModes.LEVEL_RACE:
                gameObject.AddComponent<LevelRaceController>();
                break;
            case GameModes.LEVEL_RACE_X2:
                gameObject.AddComponent<LevelRaceX2Controller>();
                break;
            case GameModes.LABS_NAVAL_BATTLE:
                gameObject.AddComponent<NavalBattleController>();
                break;
            case GameModes.PHOTON_VER_1V1:
            case GameModes.PHOTON_VER_2V2:
                gameObject.AddComponent<PvpController>();
                break;
        }
    }

    /// <summary>
    /// Whether any unit of the list is a mission target still alive.
    /// </summary>
    public bool IsMissionTargetExist(List<UnitManager> units)
    {
        foreach (UnitManager unit in units)
        {
            if (unit != null && unit.unitAction.isTarget && !unit.IsDied)
            {
                return true;
            }
        }
        return false;
    }

    public void MissionComplete()
    {
        Finish(MissionStateMachine.State.Complete);
    }

    public void GameFailed()
    {
        Finish(MissionStateMachine.State.Failed);
    }

    private void Finish(MissionStateMachine.State result)
    {
        if (!MissionStateMachine.Inst.Finish(result))
        {
            MyDebug.Debug.LogError("Mission result already decided: " + MissionStateMachine.Inst.CurrentState + ", not " + result);
            return;
        }
        FightTimeMgr.Inst.StopTiming();
        MyDebug.Debug.Log("[battle] mission " + result + " at " + FightTimeMgr.Inst.GameTime + " s");
    }

    /// <summary>
    /// Posts what the battle earned to the player's profile; a mission posts its result once.
    /// </summary>
    public void PostGameResult()
    {
        if (!MissionStateMachine.Inst.PostResult())
        {
            MyDebug.Debug.LogError("Game result already posted");
            return;
        }
        FightStatusDataMgr status = MonoSingleton<FightStatusDataMgr>.inst;
        UserProfile profile = UserProfile.inst;
        profile.Gold += status.RewardGold;
        profile.Exp += status.RewardExp;
        profile.PowerFragment += status.RewardPowerFragment;
        profile.PowerShard += status.RewardPowerShard;
        profile.PowerCrystal += status.RewardPowerCrystal;
        MyDebug.Debug.Log("[battle] result " + MissionStateMachine.Inst.CurrentState + ": " + status);
    }
}
