/*
 * A read-only record of one level race entry: its race type, a level, reward amounts for
 * experience, diamonds, gold and three power items, a repeat gold amount, an NPC limit, a time
 * value and an integer plane list. The constructor sets all values once, get-only properties
 * expose them, and ToString joins them into one line.
 */
using System.Collections.Generic;

public class LevelRaceData
{
	private LevelRaceType raceType;

	private int level;

	private int exp;

	private int diamond;

	private int gold;

	private int powerFragment;

	private int powerShard;

	private int powerCrystal;

	private int repeatGold;

	private int npcLimit;

	private int time;

	/// <summary>
	/// The constructor stores the caller's list reference, and PlaneList returns that same list, so
	/// a change made by either side shows in the other. This list is the only part that can change
	/// after construction.
	/// </summary>
	private List<int> planeList;

	public LevelRaceData(LevelRaceType raceType, int level, int exp, int diamond, int gold, int powerFragment, int powerShard, int powerCrystal, int repeatGold, int npcLimit, int time, List<int> planeList)
	{
		this.raceType = raceType;
		this.level = level;
		this.exp = exp;
		this.diamond = diamond;
		this.gold = gold;
		this.powerFragment = powerFragment;
		this.powerShard = powerShard;
		this.powerCrystal = powerCrystal;
		this.repeatGold = repeatGold;
		this.npcLimit = npcLimit;
		this.time = time;
		this.planeList = planeList;
	}

	public LevelRaceType RaceType
	{
		get
		{
			return this.raceType;
		}
	}

	public int Level
	{
		get
		{
			return this.level;
		}
	}

	public int Exp
	{
		get
		{
			return this.exp;
		}
	}

	public int Diamond
	{
		get
		{
			return this.diamond;
		}
	}

	public int Gold
	{
		get
		{
			return this.gold;
		}
	}

	public int PowerFragment
	{
		get
		{
			return this.powerFragment;
		}
	}

	public int PowerShard
	{
		get
		{
			return this.powerShard;
		}
	}

	public int PowerCrystal
	{
		get
		{
			return this.powerCrystal;
		}
	}

	public int RepeatGold
	{
		get
		{
			return this.repeatGold;
		}
	}

	public List<int> PlaneList
	{
		get
		{
			return this.planeList;
		}
	}

	public int NpcLimit
	{
		get
		{
			return this.npcLimit;
		}
	}

	public int Time
	{
		get
		{
			return this.time;
		}
	}

	public override string ToString()
	{
		return string.Format("[LevelRaceData: raceType={0}, level={1}, exp={2}, diamond={3}, gold={4}, powerFragment={5}, powerShard={6}, powerCrystal={7}, repeatGold={8}, npcLimit={9}, time={10}, planeList={11}]", new object[]
		{
			this.raceType,
			this.level,
			this.exp,
			this.diamond,
			this.gold,
			this.powerFragment,
			this.powerShard,
			this.powerCrystal,
			this.repeatGold,
			this.npcLimit,
			this.time,
			this.planeList
		});
	}
}
