using MiniJSON;
using System.Collections.Generic;

/// <summary>
/// Separate singleton with the same logic as CareerRecordMgr, keeping its own independent list of
/// records.
/// </summary>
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

	public string ParseRecorToJson(GameModes gameMode)
	{
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		foreach (CareerRecord current in this.recordList)
		{
			if (current.GameMode == gameMode)
			{
				if (current.StarNum != 0)
				{
					dictionary.Add(current.MissionID, current.StarNum);
				}
			}
		}
		return Json.Serialize(dictionary);
	}

	/// <summary>
	/// Stars for this mode are cleared before loading, so missions missing from the JSON read as
	/// zero afterwards.
	/// </summary>
	public void LoadRecord(GameModes gameMode, string jsonRecord)
	{
		foreach (CareerRecord current in this.recordList)
		{
			if (current.GameMode == gameMode)
			{
				current.SetStarNum(0);
			}
		}
		if (!string.IsNullOrEmpty(jsonRecord))
		{
			Dictionary<string, object> dictionary = Json.Deserialize(jsonRecord) as Dictionary<string, object>;
			if (dictionary != null)
			{
				foreach (KeyValuePair<string, object> current2 in dictionary)
				{
					int missionID = int.Parse(current2.Key.ToString());
					int starNum = int.Parse(current2.Value.ToString());
					CareerRecord orCreateRecord = this.GetOrCreateRecord(gameMode, missionID);
					orCreateRecord.SetStarNum(starNum);
				}
			}
		}
	}

	/// <summary>
	/// Lookups on unknown missions add zero-star records to the list.
	/// </summary>
	private CareerRecord GetOrCreateRecord(GameModes gameMode, int missionID)
	{
		CareerRecord careerRecord = null;
		foreach (CareerRecord current in this.recordList)
		{
			if (current.GameMode == gameMode && current.MissionID == missionID)
			{
				careerRecord = current;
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
		CareerRecord orCreateRecord = this.GetOrCreateRecord(gameMode, missionID);
		return orCreateRecord.StarNum;
	}

	/// <summary>
	/// Keeps the best result: a lower star count never overwrites a higher one.
	/// </summary>
	public void RecordStarNum(GameModes gameMode, int missionID, int starNum)
	{
		CareerRecord orCreateRecord = this.GetOrCreateRecord(gameMode, missionID);
		if (orCreateRecord.StarNum < starNum)
		{
			orCreateRecord.SetStarNum(starNum);
		}
	}

	public int GetTotalStar()
	{
		int num = 0;
		foreach (CareerRecord current in this.recordList)
		{
			num += current.StarNum;
		}
		return num;
	}

	/// <summary>
	/// Highest open stage from 1 to 4, with 1 as the floor.
	/// </summary>
	public int GetCurrentStage()
	{
		int result = 1;
		for (int i = 1; i <= 4; i++)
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

	/// <summary>
	/// Stops at the first stage holding a mission with zero stars; the result is the last stage
	/// before that point, which can be 0.
	/// </summary>
	public int GetPerfectCareerStage()
	{
		int result = 0;
		for (int i = 1; i <= 4; i++)
		{
			List<CareerTask> taskListInStage = DataMgrSingleton<CareerTaskMgr>.Inst.GetTaskListInStage(i);
			bool flag = true;
			foreach (CareerTask current in taskListInStage)
			{
				int starNum = this.GetStarNum(current.MissionMode, current.MissionID);
				if (starNum < 1)
				{
					flag = false;
					break;
				}
			}
			if (!flag)
			{
				break;
			}
			result = i;
		}
		return result;
	}

	public int GetCompleteBossCnt()
	{
		int num = 0;
		foreach (CareerRecord current in this.recordList)
		{
			if (current.GameMode == GameModes.BOSS)
			{
				if (current.StarNum > 0)
				{
					num++;
				}
			}
		}
		return num;
	}
}
