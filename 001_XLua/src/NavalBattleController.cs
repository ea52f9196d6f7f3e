/*
 * Runs one naval battle mission from start to result. Start registers message handlers, loads the
 * mission and level data, spawns the player plane and the first subtask's warships, then plays a
 * drama sequence of queued text and camera clips. EnterNextSubtask moves through the subtasks one
 * at a time. Each subtask sets a timer mode, spawns its enemies after a delay, and is checked for
 * completion when an AI unit is destroyed. isFighting gates the per-frame timer and most handlers,
 * and both mission-ending paths cancel every pending Invoke.
 */
using UnityEngine;
using MyDebug;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 海战副本游戏逻辑的运作中枢，掌握关卡流程，计分，奖励，事件控制等功能
/// </summary>
public class NavalBattleController : BaseMissionController
{
	/// <summary>
	/// False from MissionStart until the first CreateEnemyNpc finishes, and set true again when the
	/// mission ends; static so it can be read without an instance.
	/// </summary>
	public static bool IsCreatedEnemyNPC { get { return isCreatedEnemyNPC; } }
	private static bool isCreatedEnemyNPC = true;
	/// <summary>
	/// Static copy of missionLevel, written once in MissionStart.
	/// </summary>
	public static int MISSION_LEV { get { return _MISSION_LEV; } }
	private static int _MISSION_LEV = 1;
	private int missionLevel;
	
	private NavalBattleBean nbBean;
	private NavalBattleLevelBean nbLevBean;
	private NavalBattleSubtaskBean curSubtaskBean;
	private NavalBattleRewardBean curRewardBean;

	XInt __life = new XInt ();
	/// <summary>
	/// Starts as the number of chosen planes; OnPlayerDestroy takes one per loss and fails the game
	/// at zero.
	/// </summary>
	private int life { get { return __life.Value; } set { __life.Value = value; } }	// 主机的个数
	
	XInt __activePlaneIdx = new XInt ();
	/// <summary>
	/// Advanced after every player plane spawn, so each respawn takes the next chosen plane.
	/// </summary>
	private int activePlaneIdx { get { return __activePlaneIdx.Value; } set { __activePlaneIdx.Value = value; } }	// 正在使用的飞机下标 [0:n-1]
	
	XInt __subtaskIdx = new XInt ();
	/// <summary>
	/// Stays 0 during the opening drama, then runs from 1 to SubtaskCnt; one step past SubtaskCnt
	/// ends the mission.
	/// </summary>
	private int subtaskIdx { get { return __subtaskIdx.Value; } set { __subtaskIdx.Value = value; } }	// 海战任务ID (1:n)
	
	private string playerObjName;
	private int wingmanSlot;
	private string wingmanObjName;
	
	
	/// <summary>
	/// Filled by PrepareDramaMsg and drained one message at a time by ShowDramaTxtMsg; DisplayDrama
	/// keeps looping until it is empty.
	/// </summary>
	private Queue<string> dramaMsgQueue = new Queue<string>();
	
	/// <summary>
	/// None means no timer. Increase counts up, and reaching the limit moves on to the next
	/// subtask. Decrease counts down, and reaching zero fails the game.
	/// </summary>
	private enum SubtaskTimeType {
		None,
		Increase,
		Decrease,
	}
	private SubtaskTimeType subtaskTimeType;
	private float subtaskTimeLimit;	// 任务限制时间
	private float subtaskSustainTime;	// 任务经过时间
	private static readonly Color WARN_TIME_COLOR = Color.red;
	private float lastRefeshTime;	// 上次刷新时间
	private bool withDramaCameraAnim;	// 是否有电影摄影机动画
	private float lastTimeRemain;	// 上次限时任务的剩余时间

	/// <summary>
	/// Listeners are registered before MissionStart so events raised during setup are already
	/// handled.
	/// </summary>
	void Start ()
	{
		AddListener ();
		MissionStart ();
	}

	void Update ()
	{
		if (!isFighting)
			return;

		UpdateSubtaskTime ();
	}
	
	void OnDestroy ()
	{
		RemoveListener ();
	}

	/// <summary>
	/// Start-up timeline: the mission title appears at 2s of real time, the screen fades out at 4s
	/// and the drama begins at 4.5s. The clear and the flag reset come first so that no result from
	/// an earlier bout carries over.
	/// </summary>
	protected override void MissionStart ()
	{
		isCreatedEnemyNPC = false;
		NavalBattleRecordMgr.Inst.ClearPassedSubtaskInBattlefield ();
		
		missionID = BeforeGameInfo.inst.missionIndex;
		missionLevel = NavalBattleRecordMgr.Inst.GetMissionLevel (missionID);
		_MISSION_LEV = missionLevel;
		
		nbBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean (missionID);
		nbLevBean = nbBean.GetLevelBean (missionLevel);

        HUDPageLogic.inst.UpdateWave(1, nbBean.LevelCnt);	// 更新Wave信息
		subtaskIdx = 0;
		activePlaneIdx = 0;
		wingmanSlot = 0;
		// For example, with 3 chosen planes the player can respawn twice, and the third loss fails
		// the game.
		life = NavalBattlePlaneRecordMgr.Inst.GetChoosedPlaneCnt (missionID, nbLevBean.planeCategory);
		
		base.MissionStart ();
		CreatePlayerPlane ();
		CreateFirstTaskWarship ();
		
		PrepareDramaMsg ();
		PrepareDramaAnim ();
		
		DelayDisplayDrama (4.5f);
		
		Invoke ("FadeoutScreen", 4f);
		
		FightTimeMgr.Inst.Timing ();
		
		HUDPageLogic.inst.HidePanelWithoutMovement ();
		
		RealTimeInvoker.InvokeDelay (ShowMissionTitle, 2f);	// 显示关卡名
	}
	
	
	private void PrepareDramaMsg ()
	{
		// Drama comes before its subtask, so it is fetched for the upcoming subtask; during the
		// opening subtaskIdx is 0, which loads subtask 1's text.
		int subtaskID = subtaskIdx + 1;
		List<string> dramaTxtList = DataMgrSingleton<NavalBattleDramaTxtMgr>.Inst.GetDramaTxt (missionID, missionLevel, subtaskID);
		foreach (string txt in dramaTxtList) {
			dramaMsgQueue.Enqueue (txt);
		}
	}
	
	/// <summary>
	/// Loads only the entry clips, once per mission; later dramas use camera clips only if this
	/// queue still has some left.
	/// </summary>
	private void PrepareDramaAnim ()
	{
		List<string> clipNameList = DramaAnimationClipMgr.Inst.GetNavalBattleEntryClipNameList (missionID, missionLevel);
		MovieCameraAnimator.Inst.PrepareAnimQueue (clipNameList);
	}
	
	private void ShowMissionTitle ()
	{
		 string titleTextContent = UIDataUtils.GetNavalBattleMissionName_UppderCase (missionID);
        TextManager.inst.ShowNavalBattleTitle(titleTextContent); // 显示关卡名
	}
	
	// 关卡开始时的剧情开场画面, 只做渐隐动画
	private void FadeoutScreen ()
	{
		float duration = 0.5f;
		FadeControl.inst.Fadeout (duration);
	}
	
	private void SetHUDVisible (bool isVisiable)
	{
		if (isVisiable) {
            HUDPageLogic.inst.BringIn();
        }
        else
        {
            HUDPageLogic.inst.BringOut();
		}
	}
	
	private void DelayDisplayDrama (float delay)
	{
		Invoke ("DisplayDrama", delay);
	}
	
	/// <summary>
	/// Drives the drama loop. With camera clips left, the clip raises a StartDisplayMsg event to
	/// show the text, and the clip's finish event calls back here. Without clips, the text alone is
	/// shown, and its fadeout calls back after 1s. An empty queue ends the drama.
	/// </summary>
	private void DisplayDrama ()
	{
		if (dramaMsgQueue.Count > 0) {
			withDramaCameraAnim = MovieCameraAnimator.Inst.HasNext ();
			if (withDramaCameraAnim) {
				ShowDramaAnim ();
			} else {
				ShowDramaTxtMsg ();
			}
		} else {
			DramaDisplayComplete ();
		}
	}
	
	/// <summary>
	/// Every drama leads to EnterNextSubtask 1s later. Only the opening drama (subtaskIdx 0) also
	/// brings the HUD in and broadcasts the zoom-in 0.2s after.
	/// </summary>
	private void DramaDisplayComplete ()
	{
		MyDebug.Debug.Log ((Time.time) + " >>> DramaDisplayComplete  " + subtaskIdx);
		DelayEnterNextSubtask (1f);
		
		if (subtaskIdx <= 0) {
			SetHUDVisible (true);
			Invoke ("HUDPartZoomIn", 0.2f);
		}
	}
	
	private void HUDPartZoomIn ()
	{
	    Messenger.Broadcast("HUDPartZoomIn");
	}
	
	private void ShowDramaAnim ()
	{
		MovieCameraAnimator.Inst.PlayNext ();
	}

    private void ShowDramaTxtMsg()
    {
        string txtMsg = dramaMsgQueue.Dequeue();
        UnitsAudioHelper.PlayeUIClip("DramaTxtMsg");
        bool skippable = true;
        DramaPageMgr.Inst.ShowMsg(txtMsg, OnDramaMsgFadeout, OnTapSkipDrama, skippable);
    }

    /// <summary>
    /// Only the text-only path advances the loop from here; with a camera clip, the clip's finish
    /// event does it instead.
    /// </summary>
    private void OnDramaMsgFadeout()
    {
        if (!withDramaCameraAnim)
            DelayDisplayDrama(1);
    }
    
    private void OnTapSkipDrama()
    {
        if (withDramaCameraAnim && MovieCameraAnimator.Inst.IsPlaying)
            MovieCameraAnimator.Inst.Skip();
    }

    private void OnMovieCameraAnimFinishClip()
    {
        if (withDramaCameraAnim)
            DelayDisplayDrama(0);
    }
    
    private void OnDramaAnimEvt(DramaAnimEvtType evtType)
    {
        if (withDramaCameraAnim && evtType == DramaAnimEvtType.StartDisplayMsg)
            ShowDramaTxtMsg();
    }
	
	/// <summary>
	/// True while a drama, subtask switch or enemy spawn is pending. OnAIDestroy skips checks then,
	/// because at that point the next subtask's targets may not exist yet and the count could be
	/// zero.
	/// </summary>
	private bool IsSwitching ()
	{
		bool retVal = IsInvoking ("DisplayDrama");
		if (!retVal) retVal = IsInvoking ("EnterNextSubtask");
		if (!retVal) retVal = IsInvoking ("CreateEnemyNpc");
		return retVal;
	}
	
	
	private void DelayEnterNextSubtask (float delay)
	{
		Invoke ("EnterNextSubtask", delay);
	}
	
	/// <summary>
	/// Example with SubtaskCnt 3: calls one to three start subtasks 1 to 3, and a fourth call
	/// completes the mission.
	/// </summary>
	void EnterNextSubtask ()
	{
		if (!isFighting)
			return;

		subtaskIdx++;

		if (subtaskIdx <= nbLevBean.SubtaskCnt) {
			
			// The first wingman is spawned when the first subtask starts. After that, the next one
			// comes only from OnAIDestroyByMission, when the current one is shot down.
			if (subtaskIdx == 1) {
				CreateWingman ();
			}

			UpdateSubtask ();

		} else {
			CompleteLastSubtask ();
		}

	}

	/// <summary>
	/// Reaching the end does not by itself mean success; the record manager decides whether the
	/// level counts as passed, including this bout. CancelInvoke drops any pending respawn, drama
	/// or spawn.
	/// </summary>
	private void CompleteLastSubtask ()
	{
		HideWaringTime ();
		isFighting = false;
		CancelInvoke ();
		bool isMissionCompleted = NavalBattleRecordMgr.Inst.IsMissionLevelPassedIncludeThisBout (missionID, missionLevel);
		if (isMissionCompleted) {
			battleMgr.MissionComplete ();
		} else {
			battleMgr.GameFailed ();
		}
		battleMgr.PostGameResult ();
		isCreatedEnemyNPC = true;
	}
	
	
	
	/// <summary>
	/// Example with a limit of 60s: when the remaining time first falls below 31s, WarningTime(30)
	/// fires and the clock turns red; when it falls below 11s, WarningTime(10) fires. Once the
	/// elapsed time reaches the limit, the final value is shown and SubtaskTimeout runs.
	/// </summary>
	private void UpdateSubtaskTime ()
	{
		if (subtaskTimeType != SubtaskTimeType.None) {
			subtaskSustainTime += Time.deltaTime;
			if (subtaskSustainTime < subtaskTimeLimit) {
				if (Time.time - lastRefeshTime > 0.9f) {
					if (subtaskTimeType == SubtaskTimeType.Increase) {
						HUDPageLogic.inst.UpdateNavalBattleFightTime (subtaskSustainTime);
					} else if (subtaskTimeType == SubtaskTimeType.Decrease) {
						float timeRemain = subtaskTimeLimit - subtaskSustainTime;

						if (timeRemain < 31f) {
							if (lastTimeRemain >= 31f) {
								WarningTime (30f);
							}
							
							HUDPageLogic.inst.UpdateNavalBattleFightTime (timeRemain, WARN_TIME_COLOR);
							
							if (timeRemain < 11f && lastTimeRemain >= 11f) {
								WarningTime (10f);
							}
						} else {
							HUDPageLogic.inst.UpdateNavalBattleFightTime (timeRemain);
						}
						
						lastTimeRemain = timeRemain;
					}
				}
			} else {
				if (subtaskTimeType == SubtaskTimeType.Increase) {
					HUDPageLogic.inst.UpdateNavalBattleFightTime (subtaskTimeLimit);
				} else if (subtaskTimeType == SubtaskTimeType.Decrease) {
					HUDPageLogic.inst.UpdateNavalBattleFightTime (0f, WARN_TIME_COLOR);
				}

				SubtaskTimeout ();
			}
		}

	}

	private void WarningTime(float time)
	{
		HUDPageLogic.inst.WarningTime(time, true, 1f);
	}

	private void HideWaringTime()
	{
		HUDPageLogic.inst.HideWaringTime();
	}
	
	/// <summary>
	/// The timer type is set to None before anything else, so UpdateSubtaskTime does not fire the
	/// timeout again on the next frame. An Increase timeout moves on without recording a pass or
	/// giving a reward.
	/// </summary>
	void SubtaskTimeout ()
	{
		HideWaringTime ();
		
		if (!isFighting)
			return;
		
		if (subtaskTimeType == SubtaskTimeType.Increase) {
			subtaskTimeType = SubtaskTimeType.None;
			// For the last subtask no drama is queued, so the drama step goes straight on to
			// EnterNextSubtask, which ends the mission.
			if (subtaskIdx < nbLevBean.SubtaskCnt) {
				PrepareDramaMsg ();
			}
			DelayDisplayDrama (.5f);
		} else if (subtaskTimeType == SubtaskTimeType.Decrease) {
			subtaskTimeType = SubtaskTimeType.None;
			GameFailed ();
		}
	}

	/// <summary>
	/// The task type's letter group picks the timer mode. taskArg becomes the limit in seconds, and
	/// the elapsed time is reset only for timed types. Enemies appear 0.5s after the HUD is
	/// refreshed.
	/// </summary>
	private void UpdateSubtask ()
	{
		HideWaringTime ();
		
		// 对HUD显示界面刷新任务进度
		HUDPageLogic.inst.UpdateWave (subtaskIdx, nbLevBean.SubtaskCnt);
		
		// 任务信息
		curSubtaskBean = nbLevBean.GetSubtaskBean (subtaskIdx);
		curRewardBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleRewardBean (missionID, missionLevel, subtaskIdx);
		
		switch (curSubtaskBean.taskType) {
		case NavalBattleSubtaskType.A1:
		case NavalBattleSubtaskType.A2:
		case NavalBattleSubtaskType.A3:
			subtaskTimeType = SubtaskTimeType.None;
			break;
		case NavalBattleSubtaskType.B1:
		case NavalBattleSubtaskType.B2:
		case NavalBattleSubtaskType.B3:
			subtaskTimeType = SubtaskTimeType.Increase;
			break;
		case NavalBattleSubtaskType.C1:
		case NavalBattleSubtaskType.C2:
		case NavalBattleSubtaskType.C3:
			subtaskTimeType = SubtaskTimeType.Decrease;
			break;
		default:
			subtaskTimeType = SubtaskTimeType.None;
			break;
		}
		
		if (subtaskTimeType != SubtaskTimeType.None) {
			subtaskTimeLimit = curSubtaskBean.taskArg;
			subtaskSustainTime = 0;
		}
		
		// 刷新HUD界面提示
		string hintText = DataMgrSingleton<NavalBattleDramaTxtMgr>.Inst.GetSubtaskTxt (missionID, missionLevel, subtaskIdx);
		if (!string.IsNullOrEmpty (hintText)) {
			ShowTaskInfo (hintText, 0);
		}
		
		// The fight status is hidden exactly when the subtask has no timer.
		HUDPageLogic.inst.HideNavalBattleFightStatus (subtaskTimeType == SubtaskTimeType.None);
		
		DelayCreateEnemyNpc ();
	}
	
	
	
	/// <summary>
	/// Counts enemy units flagged as targets, keeping batteries apart from all other targets. The
	/// task type's digit picks the goal: 1 means non-battery targets are gone, 2 means batteries
	/// are gone, and 3 means both are gone. For example, C2 with 2 batteries and 5 planes left is
	/// not passed.
	/// </summary>
	private void CheckEnemyInBattlefield ()
	{
		if (!isFighting)
			return;
		
		int otherTargetAmt = 0;
		int batteryAmt = 0;
		foreach (UnitManager unitMgr in GameInfo.inst.enemyUnitMangerList) {
			if (unitMgr.unitAction.isTarget) {
				if (unitMgr.unitAction.specificType == SpecificType.MissileBattery
                    || unitMgr.unitAction.specificType == SpecificType.CannonBattery)
                    batteryAmt ++;
                else
                    otherTargetAmt++;
			}
		}
		
		bool isPassed = false;
		switch (curSubtaskBean.taskType) {
		case NavalBattleSubtaskType.A1:
			isPassed = otherTargetAmt == 0;
			break;
		case NavalBattleSubtaskType.A2:
			isPassed = batteryAmt == 0;
			break;
		case NavalBattleSubtaskType.A3:
			isPassed = otherTargetAmt + batteryAmt == 0;
			break;
		case NavalBattleSubtaskType.B1:
			isPassed = otherTargetAmt == 0;
			break;
		case NavalBattleSubtaskType.B2:
			isPassed = batteryAmt == 0;
			break;
		case NavalBattleSubtaskType.B3:
			isPassed = otherTargetAmt + batteryAmt == 0;
			break;
		case NavalBattleSubtaskType.C1:
			isPassed = otherTargetAmt == 0;
			break;
		case NavalBattleSubtaskType.C2:
			isPassed = batteryAmt == 0;
			break;
		case NavalBattleSubtaskType.C3:
			isPassed = otherTargetAmt + batteryAmt == 0;
			break;
		default:
			isPassed = false;
			break;
		}
		
		// A pass stops the timer. Rewards are given only if the record manager has not already
		// marked this subtask as passed, and only the major reward is applied, by its type.
		if (isPassed) {
			HideWaringTime ();
			subtaskTimeType = SubtaskTimeType.None;
			
			bool isFirstTimePass = !NavalBattleRecordMgr.Inst.IsTaskPassed (missionID, missionLevel, subtaskIdx);
			if (isFirstTimePass) {
				NavalBattleRecordMgr.Inst.AddNewPassedSubtaskInBattlefield (subtaskIdx);

				NavalBattleTaskReward reward = curRewardBean.GetMajorReward ();
				int rewardAmt = reward.rewardAmount;
				switch (reward.rewardType) {
				case NavalBattleTaskRewardType.exp:
					fightStatus.AddRewardExp (rewardAmt);
					break;
				case NavalBattleTaskRewardType.gold:
					fightStatus.AddRewardGold (rewardAmt);
					break;
				case NavalBattleTaskRewardType.powerCrystal:
					fightStatus.AddRewardPowerCrystal (rewardAmt);
					break;
				case NavalBattleTaskRewardType.powerFragment:
					fightStatus.AddRewardPowerFragment (rewardAmt);
					break;
				case NavalBattleTaskRewardType.powerShard:
					fightStatus.AddRewardPowerShard (rewardAmt);
					break;
				}

				// Only the first pass of the final subtask of the mission's last level sets the
				// reward time.
				if (nbLevBean.level == nbBean.LevelCnt && curSubtaskBean.id == nbLevBean.SubtaskCnt) {
					NavalBattleRewardTimeMgr.Inst.SetRewardTime (missionID);
				}
			}
			
			// Recorded on every pass, first or not. The last subtask ends the mission directly,
			// and any other subtask queues the next drama.
			NavalBattleRecordMgr.Inst.AddPassedSubtaskInBattlefield (subtaskIdx);
			if (subtaskIdx >= nbLevBean.SubtaskCnt) {
				CompleteLastSubtask ();
			} else {
				PrepareDramaMsg ();
				HUDPageLogic.inst.HideNavalBattleFightStatus (true);
				DelayDisplayDrama (.5f);
			}
		}
	}
		
	private void RewardCraystal ()
	{
	}
	
	
	// 创建玩家载具
	private void CreatePlayerPlane ()
	{
		NavalBattleSubtaskBean bean = nbLevBean.GetSubtaskBean (1);
		NavalBattleUnitCoord npCoord = DataMgrSingleton<NavalBattleUnitCoordMgr>.Inst.GetCoord (bean.playerCoordList [0]);
		string planeActId = GetCurrentActivePlane ();
		
		PlayerInfo pInfo = new PlayerInfo (planeActId, npCoord.position, npCoord.rotation);
		GameObjectCreator.CreatePlayerPlane (ref pInfo, true);
		playerPlaneAction = GameInfo.inst.Player.GetComponent<PlayerPlaneAction> ();
		
		playerObjName = pInfo.id;
		activePlaneIdx++;
	}

	/// <summary>
	/// An index past the chosen-plane count is logged as an error and falls back to plane 0.
	/// </summary>
	private string GetCurrentActivePlane ()
	{
		if (activePlaneIdx < NavalBattlePlaneRecordMgr.Inst.GetChoosedPlaneCnt (missionID, nbLevBean.planeCategory)) {
			return NavalBattlePlaneRecordMgr.Inst.GetChoosePlane (activePlaneIdx, missionID, nbLevBean.planeCategory);
		}
		MyDebug.Debug.LogError ("invalid activePlaneIdx >>>" + activePlaneIdx);
		return NavalBattlePlaneRecordMgr.Inst.GetChoosePlane (0, missionID, nbLevBean.planeCategory);
	}

	/// <summary>
	/// wingmanSlot limits the total number of wingmen to WingmanPlaneCnt. Each one spawns at a
	/// random birth point facing the player, and its name is stored so its loss can be recognised.
	/// </summary>
	private void CreateWingman ()
	{
		if (wingmanSlot < NavalBattlePlaneRecordMgr.Inst.WingmanPlaneCnt) {
			Vector3 position = NpcBirthPointMgr.GetRandomBirthPoint ();
			Quaternion rotation = Quaternion.LookRotation (GameInfo.inst.PlayerPosition - position);
			string wingmanPlaneID = NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosedPlane (wingmanSlot);
			GameObject npcObj = NavalBattleNpcPlaneCreator.inst.CreatePartner (wingmanPlaneID, position, rotation);
			wingmanObjName = npcObj.name;
			wingmanSlot++;
		}
	}
	
	
	// 创建敌方npc
	private void DelayCreateEnemyNpc ()
	{
		Invoke ("CreateEnemyNpc", 0.5f);
	}
	
	/// <summary>
	/// Every enemy plane uses the first coordinate in the list, moved exactly 150 units in a random
	/// direction. The check right after spawning passes a subtask at once if it has no targets.
	/// </summary>
	private void CreateEnemyNpc ()
	{
		int amt = curSubtaskBean.enemyPlaneAmt;
		
		int lv = curSubtaskBean.enemyPlaneLev;
		
		for (int i = 0; i < amt; i++) {
			NavalBattleUnitCoord npCoord = DataMgrSingleton<NavalBattleUnitCoordMgr>.Inst.GetCoord (curSubtaskBean.enemyPlaneCoordList [0]);
			Vector3 position = npCoord.position + Random.onUnitSphere * 150f;	// 飞机在点位附近150f以内波动 @Issue #1109
			Quaternion rotation = Quaternion.LookRotation (GameInfo.inst.PlayerPosition - position);
			
			NavalBattleNpcPlaneCreator.inst.CreateEnemyNpc (curSubtaskBean.enemyPlaneModel, lv, position, rotation);
		}

		if (subtaskIdx != 1) {	// 第一个任务的战舰随关卡关生成在地图即可
			CreateTaskWarship (curSubtaskBean);
		}
		
		CheckEnemyInBattlefield ();
		
		isCreatedEnemyNPC = true;
	}

	/// <summary>
	/// enemyWarshipList and enemyWarshipCoordList are read with the same index, so entry i of one
	/// goes with entry i of the other. A null bean spawns nothing.
	/// </summary>
	private void CreateTaskWarship (NavalBattleSubtaskBean taskBean)
	{
		if (taskBean != null) {
			int warshipAmt = taskBean.enemyWarshipList.Count;
			for (int i = 0; i < warshipAmt; i++) {
				string prefabName = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetWarshipPrefabName (taskBean.enemyWarshipList [i]);
				NavalBattleUnitCoord npCoord = DataMgrSingleton<NavalBattleUnitCoordMgr>.Inst.GetCoord (taskBean.enemyWarshipCoordList [i]);
				
				GameObject prefab = Resources.Load ("Prefabs/Warship/" + prefabName, typeof(GameObject)) as GameObject;
				GameObject wsObj = GameObject.Instantiate (prefab, npCoord.position, npCoord.rotation) as GameObject;
				Warship warship = wsObj.GetComponent<Warship> ();
				string wsCode = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetWarshipCode (taskBean.enemyWarshipList [i]);
				warship.Init (wsCode, taskBean.enemyCannonBatteryLev, taskBean.enemyMissileBatteryLev);
			}
		}
	}

	private void CreateFirstTaskWarship ()
	{
		NavalBattleSubtaskBean bean = nbLevBean.GetSubtaskBean (1);
		
		CreateTaskWarship (bean);
	}
	
	#region SET UP EVENT OB
	
	/// <summary>
	/// Each registration here has a matching removal in RemoveListener, and both lists must be kept
	/// in step.
	/// </summary>
	private void AddListener ()
	{
		Messenger.AddListener ("AIDestroy", OnAIDestroy);
		Messenger<UnitManager>.AddListener ("AIDestroyByMission", OnAIDestroyByMission);
		Messenger.AddListener ("PlayerDestroy", OnPlayerDestroy);
		Messenger.AddListener ("Surrender", OnSurrender);
		Messenger<string>.AddListener ("WarshipDestroy", OnWarshipDestroy);
		Messenger<DramaAnimEvtType>.AddListener ("DramaAnimEvt", OnDramaAnimEvt);
		Messenger.AddListener ("MovieCameraAnimFinishClip", OnMovieCameraAnimFinishClip);
	}
	
	private void RemoveListener ()
	{
		Messenger.RemoveListener ("AIDestroy", OnAIDestroy);
		Messenger<UnitManager>.RemoveListener ("AIDestroyByMission", OnAIDestroyByMission);
		Messenger.RemoveListener ("PlayerDestroy", OnPlayerDestroy);
		Messenger.RemoveListener ("Surrender", OnSurrender);
		Messenger<string>.RemoveListener ("WarshipDestroy", OnWarshipDestroy);
		Messenger<DramaAnimEvtType>.RemoveListener ("DramaAnimEvt", OnDramaAnimEvt);
		Messenger.RemoveListener ("MovieCameraAnimFinishClip", OnMovieCameraAnimFinishClip);
	}
	
	
	/// <summary>
	/// Only enemy kills whose last attacker is the current player plane give rewards; unit types
	/// not listed give 0 exp and 0 gold. A friendly loss matters only when it is the current
	/// wingman, which is replaced after 3s while slots remain.
	/// </summary>
	private void OnAIDestroyByMission (UnitManager unitManager)
	{
		if (unitManager.unitAction.camp != GameInfo.inst.camp) {
			if (unitManager.unitAction.LastAttackerName == playerObjName) {
				int rewardExp = 0;
				int rewardGold = 0;
				switch (unitManager.unitAction.specificType) {
				case SpecificType.AWEnemyPlane:
					rewardExp = curRewardBean.npcPlaneExp;
					rewardGold = curRewardBean.npcPlaneGold;
					break;
				case SpecificType.CannonBattery:
					rewardExp = curRewardBean.cannonBatteryExp;
					rewardGold = curRewardBean.cannonBatteryGold;
					break;
				case SpecificType.MissileBattery:
					rewardExp = curRewardBean.missileBatteryExp;
					rewardGold = curRewardBean.missileBatteryGold;
					break;
				}
				
				fightStatus.AddRewardExp (rewardExp);
				fightStatus.AddRewardGold (rewardGold);
                TextManager.inst.ShowRewardInfo("xp", rewardExp); // 击毁目标奖励文本
				RewardCraystal ();
			}
			
		} else if (wingmanObjName == unitManager.gameObject.name) {
			// 创建队友
			if (wingmanSlot < NavalBattlePlaneRecordMgr.Inst.WingmanPlaneCnt) {
				Invoke ("CreateWingman", 3f);
			}
		}
	}
	
	/// <summary>
	/// Skipped during transitions or while drama text is playing; CreateEnemyNpc runs its own check
	/// once the next subtask's enemies exist.
	/// </summary>
	private void OnAIDestroy ()
	{
		bool isSwitching = IsSwitching ();
		if (!isSwitching && !DramaPageMgr.Inst.IsPlaying) {
			CheckEnemyInBattlefield ();
		}
	}
	
	private void OnWarshipDestroy (string attacker)
	{
	}
	
	/// <summary>
	/// Spawns the replacement plane 3s after the loss, while the 2.5s fade covers the swap.
	/// </summary>
	private void OnPlayerDestroy ()
	{
		if (!isFighting)
			return;
		life--;
		if (life <= 0) {
			GameFailed ();
		} else {
			Invoke ("CreatePlayerPlane", 3f);
			FadeControl.inst.FadeoutThenFadein (2.5f);
		}
	}
	
	private void OnSurrender ()
	{
		GameFailed ();
	}
	
	/// <summary>
	/// The warning is hidden before the isFighting check, so it is cleared even if the game has
	/// already ended. The check itself makes repeated calls do nothing.
	/// </summary>
	private void GameFailed ()
	{
		HideWaringTime ();

		if (!isFighting)
			return;
		
		isFighting = false;
		CancelInvoke ();
		StopAllCoroutines ();
		battleMgr.GameFailed ();
		battleMgr.PostGameResult ();
		isCreatedEnemyNPC = true;
	}
	#endregion
}
