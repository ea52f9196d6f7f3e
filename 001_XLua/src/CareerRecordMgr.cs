/*
 * Keeps one lazily created list of star counts keyed by game mode and mission ID, and works out
 * career progress from it. Every read or write goes through GetOrCreateRecord, which keeps each
 * mode and mission pair unique and adds a zero-star record when a pair is missing. LoadRecord and
 * ParseRecorToJson move one mode's stars to and from a JSON object that maps mission ID to stars.
 * GetTotalStar sums all modes, and the stage queries compare that sum, or the stars of each task,
 * with data from CareerTaskMgr.
 */
using MiniJSON;
using System.Collections.Generic;

/// <summary>
/// One mode and mission pair with its star count; the constructor fixes the pair, and only the star
/// count can change afterwards.
/// </summary>
public class CareerRecord
{
	private GameModes gameMode;

	private int missionID;

	private int starNum;

	public CareerRecord(GameModes gameMode, int missionID, int starNum)
	{
		this.gameMode = gameMode;
		this.missionID = missionID;
		this.starNum = starNum;
	}

	public GameModes GameMode
	{
		get
		{
			return this.gameMode;
		}
	}

	public int MissionID
	{
		get
		{
			return this.missionID;
		}
	}

	public int StarNum
	{
		get
		{
			return this.starNum;
		}
	}

	public void SetStarNum(int _starNum)
	{
		this.starNum = _starNum;
	}
}
public class CareerRecordMgr
{
	/// <summary>
	/// Highest stage number that the stage loops check, counting from 1.
	/// </summary>
	private const int MAX_CAREER_STAGE = 4;

	private static CareerRecordMgr _inst;

	private List<CareerRecord> recordList = new List<CareerRecord>();

	private CareerRecordMgr()
	{
	}

	/// <summary>
	/// Created on first access and reused afterwards; the constructor is private, so this property
	/// is the only way to get an instance.
	/// </summary>
	public static CareerRecordMgr Inst
	{
		get
		{
			if (CareerRecordMgr._inst == null)
			{
				CareerRecordMgr._inst = new CareerRecordMgr();
			}
			return CareerRecordMgr._inst;
		}
	}

	/// <summary>
	/// Zero-star records are left out, so missions that were only queried never appear in the JSON.
	/// Add cannot meet a duplicate key here, because GetOrCreateRecord keeps each mission ID unique
	/// within a mode.
	/// </summary>
	public string ParseRecorToJson(GameModes gameMode)
	{
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		foreach (CareerRecord record in this.recordList)
		{
			if (record.GameMode == gameMode)
			{
				if (record.StarNum != 0)
				{
					dictionary.Add(record.MissionID, record.StarNum);
				}
			}
		}
		return Json.Serialize(dictionary);
	}

	public void LoadRecord(GameModes gameMode, string jsonRecord)
	{
		// Existing records of this mode are set to zero, not removed, so a mission missing from
		// the new JSON reads as 0 stars instead of keeping its old value.
		foreach (CareerRecord record in this.recordList)
		{
			if (record.GameMode == gameMode)
			{
				record.SetStarNum(0);
			}
		}
		if (!string.IsNullOrEmpty(jsonRecord))
		{
			// Anything that is not a JSON object gives null and loads nothing. Keys and values are
			// read back through their text with int.Parse, which throws on text that is not a
			// whole number.
			Dictionary<string, object> dictionary = Json.Deserialize(jsonRecord) as Dictionary<string, object>;
			if (dictionary != null)
			{
				foreach (KeyValuePair<string, object> entry in dictionary)
				{
					int missionID = int.Parse(entry.Key.ToString());
					int starNum = int.Parse(entry.Value.ToString());
					this.GetOrCreateRecord(gameMode, missionID).SetStarNum(starNum);
				}
			}
		}
	}

	/// <summary>
	/// Linear search; a missing pair is added with 0 stars, so even callers that only read can grow
	/// the list.
	/// </summary>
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
		// Stars only ever rise: with 2 stored, recording 1 keeps 2 and recording 3 stores 3.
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
		// Every stage from 1 to 4 is tested with no early exit, so the highest open stage wins,
		// and the result stays 1 if none is open. For example, with 25 stars and needs of 0, 10,
		// 30 and 60, stages 1 and 2 are open and 2 is returned.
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
		// The total counts stars from every mode, not only from the stage's own tasks.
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
		// Counts stages in order from 1 while every task in the stage has at least one star, and
		// stops at the first stage that falls short; a stage with no tasks counts as complete. If
		// stage 1 is complete and one task in stage 2 has 0 stars, the result is 1.
		for (int i = 1; i <= MAX_CAREER_STAGE; i++)
		{
			List<CareerTask> taskListInStage = DataMgrSingleton<CareerTaskMgr>.Inst.GetTaskListInStage(i);
			bool allPlayed = true;
			foreach (CareerTask task in taskListInStage)
			{
				// GetStarNum adds zero-star records for tasks not yet played; these add nothing to
				// the sums or the JSON.
				int starNum = this.GetStarNum(task.MissionMode, task.MissionID);
				if (starNum < 1)
				{
					allPlayed = false;
					break;
				}
			}
			if (!allPlayed)
			{
				break;
			}
			result = i;
		}
		return result;
	}

	public int GetCompleteBossCnt()
	{
		int completeCount = 0;
		foreach (CareerRecord record in this.recordList)
		{
			// Counts BOSS missions that have at least one star, not their total stars.
			if (record.GameMode == GameModes.BOSS)
			{
				if (record.StarNum > 0)
				{
					completeCount++;
				}
			}
		}
		return completeCount;
	}
}
