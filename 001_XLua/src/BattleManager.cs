using UnityEngine;

/// <summary>
/// The battle scene's manager: it starts the mission controller of the mode chosen before the
/// battle (BeforeGameInfo), keeps the mission's state, stops the fight clock when the controller
/// decides the result, and posts the result.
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
    /// Posts what the battle earned; a mission posts its result once.
    /// </summary>
    public void PostGameResult()
    {
        if (!MissionStateMachine.Inst.PostResult())
        {
            MyDebug.Debug.LogError("Game result already posted");
            return;
        }
        FightStatusDataMgr status = MonoSingleton<FightStatusDataMgr>.inst;
        MyDebug.Debug.Log("[battle] result " + MissionStateMachine.Inst.CurrentState + ": " + status);
    }
}
