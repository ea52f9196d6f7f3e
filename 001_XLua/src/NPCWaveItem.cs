/// <summary>
/// Pairs a level with an amount for one wave entry; both are fixed at construction, and ToString
/// prints them.
/// </summary>
public class NPCWaveItem
{
	private int level;

	private int amount;

	public NPCWaveItem(int level, int amount)
	{
		this.level = level;
		this.amount = amount;
	}

	public int Level
	{
		get
		{
			return this.level;
		}
	}

	public int Amount
	{
		get
		{
			return this.amount;
		}
	}

	public override string ToString()
	{
		return string.Format("[NPCWaveItem: level={0}, amount={1}]", this.level, this.amount);
	}
}
