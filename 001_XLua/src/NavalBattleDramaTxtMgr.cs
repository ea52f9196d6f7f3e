using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The naval missions' texts ("navalBattleDramaTxt"): per mission, level and subtask, the drama
/// lines shown before the subtask and the hint shown when it starts.
/// </summary>
public class NavalBattleDramaTxtMgr : DataMgrSingleton<NavalBattleDramaTxtMgr>
{
    private Dictionary<string, List<string>> dramaTxt = new Dictionary<string, List<string>>();
    private Dictionary<string, string> subtaskTxt = new Dictionary<string, string>();

    protected override void LoadConfig()
    {
        foreach (XElement t in XDocument.Parse(ConfigDataHelper.ReadFileContent("navalBattleDramaTxt")).Root.Elements())
        {
            string key = Key(int.Parse(t.Attribute("mission").Value), int.Parse(t.Attribute("level").Value), int.Parse(t.Attribute("subtask").Value));
            List<string> lines = new List<string>();
            foreach (XElement line in t.Elements("drama"))
            {
                lines.Add(line.Value);
            }
            dramaTxt[key] = lines;
            XAttribute hint = t.Attribute("hint");
            subtaskTxt[key] = hint == null ? null : hint.Value;
        }
    }

    private static string Key(int missionID, int level, int subtaskID)
    {
        return missionID + "/" + level + "/" + subtaskID;
    }

    /// <summary>
    /// Empty when the subtask has no drama.
    /// </summary>
    public List<string> GetDramaTxt(int missionID, int level, int subtaskID)
    {
        List<string> lines;
        return dramaTxt.TryGetValue(Key(missionID, level, subtaskID), out lines) ? lines : new List<string>();
    }

    public string GetSubtaskTxt(int missionID, int level, int subtaskID)
    {
        string hint;
        subtaskTxt.TryGetValue(Key(missionID, level, subtaskID), out hint);
        return hint;
    }
}
