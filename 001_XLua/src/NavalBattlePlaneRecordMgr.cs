/*
 * Keeps the planes chosen before naval missions for the session, in a singleton created on first
 * use. The setters store copies of the given lists, so later changes to the caller's list do not
 * alter the choice. Lookups use a "mission/category" key and read as empty when nothing was
 * chosen.
 */
using System.Collections.Generic;

/// <summary>
/// The planes the player chose before a naval mission: the own planes in the order they are flown
/// (one life each), by mission and plane category, and the wingmen.
/// </summary>
public class NavalBattlePlaneRecordMgr
{
    private static NavalBattlePlaneRecordMgr _inst;

    private Dictionary<string, List<string>> choosePlanes = new Dictionary<string, List<string>>();
    private List<string> wingmanPlanes = new List<string>();

    public static NavalBattlePlaneRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new NavalBattlePlaneRecordMgr();
            }
            return _inst;
        }
    }

    public void SetChoosePlanes(int missionID, PlaneCategory category, List<string> planes)
    {
        // Mission 3 gives a key of "3/" followed by the category's enum name; choosing again for
        // the same pair replaces the old list.
        choosePlanes[missionID + "/" + category] = new List<string>(planes);
    }

    public void SetWingmanPlanes(List<string> planes)
    {
        wingmanPlanes = new List<string>(planes);
    }

    private List<string> GetChoosePlanes(int missionID, PlaneCategory category)
    {
        List<string> planes;
        return choosePlanes.TryGetValue(missionID + "/" + category, out planes) ? planes : new List<string>();
    }

    public int GetChoosedPlaneCnt(int missionID, PlaneCategory category)
    {
        return GetChoosePlanes(missionID, category).Count;
    }

    public string GetChoosePlane(int index, int missionID, PlaneCategory category)
    {
        // The index must be below GetChoosedPlaneCnt; for a pair never chosen, every index throws.
        return GetChoosePlanes(missionID, category)[index];
    }

    public int WingmanPlaneCnt
    {
        get { return wingmanPlanes.Count; }
    }

    public string GetWingmanChoosedPlane(int slot)
    {
        return wingmanPlanes[slot];
    }
}
