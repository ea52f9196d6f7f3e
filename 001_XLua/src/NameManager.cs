using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The pilot names the game offers for a new alias (config "nameData", a JSON list).
/// </summary>
public class NameManager : MonoSingleton<NameManager>
{
    private List<string> names;

    public void Init()
    {
        if (names != null)
        {
            return;
        }
        DontDestroyOnLoad(gameObject);
        names = new List<string>();
        foreach (object name in (List<object>)Json.Deserialize(ConfigDataHelper.ReadFileContent("nameData")))
        {
            names.Add((string)name);
        }
    }
}
