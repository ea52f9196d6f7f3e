using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The camera clips played as a naval mission level's opening drama ("dramaAnimationClip"), by
/// mission and level.
/// </summary>
public class DramaAnimationClipMgr : DataMgrSingleton<DramaAnimationClipMgr>
{
    private Dictionary<string, List<string>> entryClips = new Dictionary<string, List<string>>();

    protected override void LoadConfig()
    {
        foreach (XElement e in XDocument.Parse(ConfigDataHelper.ReadFileContent("dramaAnimationClip")).Root.Elements())
        {
            entryClips[e.Attribute("mission").Value + "/" + e.Attribute("level").Value] =
                new List<string>(e.Attribute("clips").Value.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
        }
    }

    /// <summary>
    /// Empty when the level has no clips.
    /// </summary>
    public List<string> GetNavalBattleEntryClipNameList(int missionID, int level)
    {
        List<string> clips;
        return entryClips.TryGetValue(missionID + "/" + level, out clips) ? new List<string>(clips) : new List<string>();
    }
}
