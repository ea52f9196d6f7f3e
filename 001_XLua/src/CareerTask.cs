/*
 * Describes one career entry: its stage, the mode and mission it launches, a star requirement, a
 * difficulty and its list of subtasks, plus a TaskIdx that callers can set later. ToString renders
 * the subtask list through MiniJSON, so the whole entry prints on one line.
 */
using MiniJSON;
using System.Collections.Generic;

public class CareerTask
{
	private int stageID;

	private GameModes missionMode;

	private int missionID;

	private int needStar;

	private int difficulty;

	/// <summary>
	/// The constructor does not set this, so it stays 0 until assigned through TaskIdx.
	/// </summary>
	private int taskIdx;

	/// <summary>
	/// The constructor replaces this empty list with the list it receives, so a null argument
	/// leaves TaskList null.
	/// </summary>
	private List<CareerSubtask> taskList = new List<CareerSubtask>();

	public CareerTask(int stageID, GameModes missionMode, int missionID, int needStar, int difficulty, List<CareerSubtask> taskList)
	{
		this.stageID = stageID;
		this.missionMode = missionMode;
		this.missionID = missionID;
		this.needStar = needStar;
		this.difficulty = difficulty;
		this.taskList = taskList;
	}

	public int TaskIdx
	{
		get
		{
			return this.taskIdx;
		}
		set
		{
			this.taskIdx = value;
		}
	}

	public GameModes MissionMode
	{
		get
		{
			return this.missionMode;
		}
	}

	public int MissionID
	{
		get
		{
			return this.missionID;
		}
	}

	public List<CareerSubtask> TaskList
	{
		get
		{
			return this.taskList;
		}
	}

	public int StageID
	{
		get
		{
			return this.stageID;
		}
	}

	public int NeedStar
	{
		get
		{
			return this.needStar;
		}
	}

	public int Difficulty
	{
		get
		{
			return this.difficulty;
		}
	}

	public override string ToString()
	{
		return string.Format("[CareerTask: stageID={0}, missionMode={1}, missionID={2}, needStar={3}, difficulty={4}, taskList={5}, taskIdx={6}]", new object[]
		{
			this.stageID,
			this.missionMode,
			this.missionID,
			this.needStar,
			this.difficulty,
			Json.Serialize(this.taskList),
			this.taskIdx
		});
	}
}
