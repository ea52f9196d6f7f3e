/*
 * Stores the player's star counts for each game mode and mission in one lazily created instance,
 * and answers progress questions from them. GetOrCreateRecord is the only path to a record and
 * adds a zero-star entry when a pair is new, so each mode and mission pair stays unique.
 * LoadRecord replaces one mode's stars from a JSON object that maps mission ID to stars, and
 * ParseRecorToJson writes them back out. The stage checks compare star totals, or the stars of
 * each task, with data from CareerTaskMgr.
 */
using MiniJSON;
using System.Collections.Generic;

public class PlayerCareerRecordMgr
{
	private const int MAX_CAREER_STAGE = 4;

	private static PlayerCareerRecordMgr _inst;

	private List<CareerRecord> recordList = new List<CareerRecord>();

	private PlayerCareerRecordMgr()
	{
	}

	public static PlayerCareerRecordMgr Inst
	{
		get
		{
			if (PlayerCareerRecordMgr._inst == null)
			{
				PlayerCareerRecordMgr._inst = new PlayerCareerRecordMgr();
			}
			return PlayerCareerRecordMgr._inst;
		}
	}

	/// <summary>
	/// Missions with 0 stars are skipped. Keys are unique within a mode, so Add never throws here.
	/// </summary>
	public string ParseRecorToJson(GameModes gameMode)
	{
		Dictionary<int, int> starsByMission = new Dictionary<int, int>();
		foreach (CareerRecord record in this.recordList)
		{
			if (record.GameMode == gameMode)
			{
				if (record.StarNum != 0)
				{
					starsByMission.Add(record.MissionID, record.StarNum);
				}
			}
		}
		return Json.Serialize(starsByMission);
	}

	public void LoadRecord(GameModes gameMode, string jsonRecord)
	{
		// Resetting first means a mission absent from the new JSON reads 0 stars afterwards; the
		// records themselves stay in the list.
		foreach (CareerRecord record in this.recordList)
		{
			if (record.GameMode == gameMode)
			{
				record.SetStarNum(0);
			}
		}
		// A null or empty string leaves this mode at 0 stars. Text that is not a JSON object does
		// not come back as a dictionary, so it is ignored.
		if (!string.IsNullOrEmpty(jsonRecord))
		{
			Dictionary<string, object> starsByMission = Json.Deserialize(jsonRecord) as Dictionary<string, object>;
			if (starsByMission != null)
			{
				foreach (KeyValuePair<string, object> entry in starsByMission)
				{
					int missionID = int.Parse(entry.Key.ToString());
					int starNum = int.Parse(entry.Value.ToString());
					this.GetOrCreateRecord(gameMode, missionID).SetStarNum(starNum);
				}
			}
		}
	}

	private CareerRecord GetOrCreateRecord(GameModes gameMode, int missionID)
	{
		CareerRecord careerRecord = null;
		foreach (CareerRecord record in this.recordList)
		{
			if (record.GameMode == gameMode && record.MissionID == missionID)
			{
				careerRecord = record;
				break;
			}
		}
		if (careerRecord == null)
		{
			careerRecord = new CareerRecord(gameMode, missionID, 0);
			this.recordList.Add(careerRecord);
		}
		return careerRecord;
	}

	public int GetStarNum(GameModes gameMode, int missionID)
	{
		return this.GetOrCreateRecord(gameMode, missionID).StarNum;
	}

	public void RecordStarNum(GameModes gameMode, int missionID, int starNum)
	{
		CareerRecord record = this.GetOrCreateRecord(gameMode, missionID);
		// Keeps the best result: a later 2 does not lower a stored 3.
		if (record.StarNum < starNum)
		{
			record.SetStarNum(starNum);
		}
	}

	public int GetTotalStar()
	{
		int totalStar = 0;
		foreach (CareerRecord record in this.recordList)
		{
			totalStar += record.StarNum;
		}
		return totalStar;
	}

	public int GetCurrentStage()
	{
		// Takes the last open stage from 1 to 4, and returns 1 even when stage 1's requirement is
		// not met.
		int result = 1;
		for (int i = 1; i <= MAX_CAREER_STAGE; i++)
		{
			if (this.IsStageOpen(i))
			{
				result = i;
			}
		}
		return result;
	}

	public bool IsStageOpen(int stageID)
	{
		bool result = false;
		int totalStar = this.GetTotalStar();
		int stageNeedStar = DataMgrSingleton<CareerTaskMgr>.Inst.GetStageNeedStar(stageID);
		if (totalStar >= stageNeedStar)
		{
			result = true;
		}
		return result;
	}

	public int GetPerfectCareerStage()
	{
		int result = 0;
		for (int i = 1; i <= MAX_CAREER_STAGE; i++)
		{
			List<CareerTask> taskListInStage = DataMgrSingleton<CareerTaskMgr>.Inst.GetTaskListInStage(i);
			// A stage counts only if each of its tasks has at least one star. The first stage that
			// fails ends the scan, so later complete stages are not counted.
			bool allStarred = true;
			foreach (CareerTask task in taskListInStage)
			{
				int starNum = this.GetStarNum(task.MissionMode, task.MissionID);
				if (starNum < 1)
				{
					allStarred = false;
					break;
				}
			}
			if (!allStarred)
			{
				break;
			}
			result = i;
		}
		return result;
	}

	public int GetCompleteBossCnt()
	{
		int completed = 0;
		foreach (CareerRecord record in this.recordList)
		{
			// Counts boss missions that have any stars.
			if (record.GameMode == GameModes.BOSS)
			{
				if (record.StarNum > 0)
				{
					completed++;
				}
			}
		}
		return completed;
	}
}
