/*
 * Holds duel settings for each mission (an NPC plane name, its level, a game time, and gold and
 * experience rewards), along with a manager that builds them from XML. DuelDataMgr.LoadConfig
 * reads the text named duelData through ConfigDataHelper and turns each child of the root element
 * into a DuelData keyed by its id attribute. GetDuelData then looks up entries by that id.
 */
using System;
using System.Xml.Linq;

public class DuelData
{
	private string npcPlane;

	private int npcLev;

	private int gameTime;

	private int gold;

	private int exp;

	public DuelData(string npcPlane, int npcLev, int gameTime, int gold, int exp)
	{
		this.npcPlane = npcPlane;
		this.npcLev = npcLev;
		this.gameTime = gameTime;
		this.gold = gold;
		this.exp = exp;
	}

	public string NpcPlane
	{
		get
		{
			return this.npcPlane;
		}
	}

	public int NpcLev
	{
		get
		{
			return this.npcLev;
		}
	}

	public int GameTime
	{
		get
		{
			return this.gameTime;
		}
	}

	public int Gold
	{
		get
		{
			return this.gold;
		}
	}

	public int Exp
	{
		get
		{
			return this.exp;
		}
	}

	public override string ToString()
	{
		return string.Format("[DuelData: npcPlane={0}, npcLev={1}, gameTime={2}, gold={3}, exp={4}]", new object[]
		{
			this.npcPlane,
			this.npcLev,
			this.gameTime,
			this.gold,
			this.exp
		});
	}
}
public class DuelDataMgr : DataMgrSingleton<DuelDataMgr>
{
	private System.Collections.Generic.Dictionary<int, DuelData> dataDic = new System.Collections.Generic.Dictionary<int, DuelData>();

	public DuelDataMgr()
	{
	}

	protected override void LoadConfig()
	{
		// Cleared first so a repeat load replaces the table instead of adding keys a second time,
		// which Add would reject with an exception.
		this.dataDic.Clear();
		string content = ConfigDataHelper.ReadFileContent("duelData");
		XDocument xDocument = XDocument.Parse(content);
		foreach (XElement element in xDocument.Root.Elements())
		{
			// Every attribute is required: a missing one makes Attribute return null and throws a
			// NullReferenceException, and text that is not a whole number makes int.Parse throw.
			int id = int.Parse(element.Attribute("id").Value);
			string npcPlane = element.Attribute("npcPlane").Value;
			int npcLev = int.Parse(element.Attribute("npcLev").Value);
			int gameTime = int.Parse(element.Attribute("gameTime").Value);
			int gold = int.Parse(element.Attribute("gold").Value);
			int exp = int.Parse(element.Attribute("exp").Value);
			DuelData duelData = new DuelData(npcPlane, npcLev, gameTime, gold, exp);
			this.dataDic.Add(id, duelData);
		}
	}

	public DuelData GetDuelData(int duelMissionID)
	{
		DuelData result = null;
		// An unknown ID returns null instead of throwing.
		this.dataDic.TryGetValue(duelMissionID, out result);
		return result;
	}
}
