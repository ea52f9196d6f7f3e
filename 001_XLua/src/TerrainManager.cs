using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle terrains. A terrain is loaded from Resources/Terrains/&lt;name&gt; the first time a battle
/// on it asks, and kept for later battles; its main part (the heavy scenery, the child "MainPart")
/// is shown only while its battle runs.
/// </summary>
public class TerrainManager : MonoSingleton<TerrainManager>
{
    private readonly Dictionary<string, GameObject> terrains = new Dictionary<string, GameObject>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The terrain of the coming battle (BeforeGameInfo.TerrainName) is loaded; asking loads it. True
    /// when the battle names none.
    /// </summary>
    public bool IsTerrainLoaded
    {
        get { return !MonoSingleton<BeforeGameInfo>.inst.TerrainName.HasValue || CurrentTerrain() != null; }
    }

    private GameObject CurrentTerrain()
    {
        TerrainNames? chosen = MonoSingleton<BeforeGameInfo>.inst.TerrainName;
        if (!chosen.HasValue)
        {
            return null;
        }
        string name = chosen.Value.ToString();
        GameObject terrain;
        if (!terrains.TryGetValue(name, out terrain) || terrain == null)
        {
            GameObject prefab = Resources.Load<GameObject>("Terrains/" + name);
            if (prefab == null)
            {
                MyDebug.Debug.LogError("Terrain " + name + " not exit");
                return null;
            }
            terrain = (GameObject)Instantiate(prefab);
            terrain.name = name;
            terrain.transform.parent = transform;
            MainPart(terrain).SetActive(false);
            terrains[name] = terrain;
        }
        return terrain;
    }

    private static GameObject MainPart(GameObject terrain)
    {
        Transform part = terrain.transform.Find("MainPart");
        return part != null ? part.gameObject : terrain;
    }

    public void InactiveAllTerrainMainPart()
    {
        foreach (GameObject terrain in terrains.Values)
        {
            if (terrain != null)
            {
                MainPart(terrain).SetActive(false);
            }
        }
    }

    public void ActiveCurrentTerrainMainPart()
    {
        InactiveAllTerrainMainPart();
        GameObject terrain = CurrentTerrain();
        if (terrain != null)
        {
            MainPart(terrain).SetActive(true);
        }
    }
}
