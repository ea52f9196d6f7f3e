/// <summary>
/// Holds six values fixed at construction: a game mode, a mission ID, a display type, and three
/// strings named para, terrain and missionIcon. Each value is exposed through a get-only property
/// with no setter, so the object cannot change once built. ToString prints all six in one bracketed
/// line for logging or debugging.
/// </summary>
public class CareerDisplayItem
{
	private GameModes mType;

	private int missionID;

	private CareerDisplayType dType;

	private string para;

	private string terrain;

	private string missionIcon;

	public CareerDisplayItem(GameModes mType, int missionID, CareerDisplayType dType, string para, string terrain, string missionIcon)
	{
		this.mType = mType;
		this.missionID = missionID;
		this.dType = dType;
		this.para = para;
		this.terrain = terrain;
		this.missionIcon = missionIcon;
	}

	public GameModes MType
	{
		get
		{
			return this.mType;
		}
	}

	public int MissionID
	{
		get
		{
			return this.missionID;
		}
	}

	public CareerDisplayType DType
	{
		get
		{
			return this.dType;
		}
	}

	public string Para
	{
		get
		{
			return this.para;
		}
	}

	public string Terrain
	{
		get
		{
			return this.terrain;
		}
	}

	public string MissionIcon
	{
		get
		{
			return this.missionIcon;
		}
	}

	public override string ToString()
	{
		return string.Format("[CareerDisplayItem: mType={0}, missionID={1}, dType={2}, para={3}, terrain={4}, missionIcon={5}]", new object[]
		{
			this.mType,
			this.missionID,
			this.dType,
			this.para,
			this.terrain,
			this.missionIcon
		});
	}
}
