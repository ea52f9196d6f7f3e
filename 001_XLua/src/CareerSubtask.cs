/// <summary>
/// Describes one subtask as a type, one integer argument, and fixed gold, experience and crystal
/// rewards. All five values come only from the constructor and are read through get-only
/// properties, and ToString lists them in one line for debugging.
/// </summary>
public class CareerSubtask
{
	private CareerSubtaskType taskType;

	private int taskArg;

	private int rewardGold;

	private int rewardExp;

	private int rewardCrystal;

	public CareerSubtask(CareerSubtaskType taskType, int taskArg, int rewardGold, int rewardExp, int rewardCrystal)
	{
		this.taskType = taskType;
		this.taskArg = taskArg;
		this.rewardGold = rewardGold;
		this.rewardExp = rewardExp;
		this.rewardCrystal = rewardCrystal;
	}

	public CareerSubtaskType TaskType
	{
		get
		{
			return this.taskType;
		}
	}

	public int TaskArg
	{
		get
		{
			return this.taskArg;
		}
	}

	public int RewardGold
	{
		get
		{
			return this.rewardGold;
		}
	}

	public int RewardExp
	{
		get
		{
			return this.rewardExp;
		}
	}

	public int RewardCrystal
	{
		get
		{
			return this.rewardCrystal;
		}
	}

	public override string ToString()
	{
		return string.Format("[CareerSubtask: taskType={0}, taskArg={1}, rewardGold={2}, rewardExp={3}, rewardCrystal={4}]", new object[]
		{
			this.taskType,
			this.taskArg,
			this.rewardGold,
			this.rewardExp,
			this.rewardCrystal
		});
	}
}
