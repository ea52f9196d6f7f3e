using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Who is in the online room: this player's info, the real players and the robots (each by its
/// Photon id), the camp of each, the players who dropped out of the fight, and the room's status.
/// The master client decides camps and sends the lists as JSON; the others take them from it.
/// </summary>
public class PhotonDataMgr : MonoBehaviourSingleton<PhotonDataMgr>
{
    private PlayerInfo myPlayerInfo;
    private readonly Dictionary<string, PlayerInfo> realyPlayerInfos = new Dictionary<string, PlayerInfo>();
    private readonly Dictionary<string, PlayerInfo> virtualPlayerInfos = new Dictionary<string, PlayerInfo>();
    private readonly Dictionary<string, Camps> camps = new Dictionary<string, Camps>();
    private readonly List<string> disconnectedPlayers = new List<string>();
    private RoomStatus roomStatus = RoomStatus.Waiting;

    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Builds this player's info from the profile: identity, the three PvP planes, the weapons in
    /// use and the area of the VS points.
    /// </summary>
    public void SetUpMyPlayerInfo()
    {
        UserProfile profile = UserProfile.inst;
        int medal = profile.SeasonVSPoint < 0 ? profile.VSPoint : profile.SeasonVSPoint;
        OnlineRobotPara area = DataMgrSingleton<OnlineRobotParaMgr>.Inst.GetOnlineRobotParaWithMedal(medal);
        PlaneRecordMgr planes = Singleton<PlaneRecordMgr>.inst;
        myPlayerInfo = new PlayerInfo(profile.id.ToString(), PhotonNetwork.player.ID.ToString(), profile.UserAlias, profile.PlayerTag,
                                      string.Empty, string.Empty, profile.UserAvatar, planes.Plane1, planes.Plane2, planes.Plane3,
                                      CannonRecordMgr.Inst.GetActiveWeapon(), MissileRecordMgr.Inst.GetActiveWeapon(), MissileGrRecordMgr.Inst.GetActiveWeapon(),
                                      profile.Exp, medal, area.area, null, TechnologyRecordMgr.Inst.jsonStr, null);
    }

    public PlayerInfo MyPlayerInfo
    {
        get { return myPlayerInfo; }
    }

    public void SetMyPlayerPhotonID(string photonId)
    {
        myPlayerInfo.photonId = photonId;
    }

    public void SetMyPlayerViewID(int viewID)
    {
        myPlayerInfo.viewID = viewID;
    }

    public string GetMyPlayerInfoString()
    {
        return myPlayerInfo.ToString();
    }

    /// <summary>
    /// Takes this player's camp and view id back from the list the master client sent.
    /// </summary>
    public void RefreshMyPlayerInfo()
    {
        PlayerInfo mine = GetRealyPlayerInfo(myPlayerInfo.photonId);
        if (mine != null)
        {
            myPlayerInfo.camp = mine.camp;
            myPlayerInfo.viewID = mine.viewID;
        }
    }

    public Camps GetMyPlayerCamp()
    {
        Camps camp;
        return myPlayerInfo != null && camps.TryGetValue(myPlayerInfo.photonId, out camp) ? camp : Camps.NULL;
    }

    public RoomStatus GetRoomStatus()
    {
        return roomStatus;
    }

    public void SetRoomStatus(RoomStatus status)
    {
        roomStatus = status;
    }

    // ---------------- camps ----------------
    /// <summary>
    /// Puts the player in the camp with fewer members (Red first), each camp holding half the
    /// room; a player already in a camp keeps it. NULL when both camps are full.
    /// </summary>
    public Camps AllocateCamp(string photonId)
    {
        Camps camp;
        if (camps.TryGetValue(photonId, out camp))
        {
            return camp;
        }
        int perCamp = System.Math.Max(1, PhotonMatchingManager.GetMaxPlayerCount(MonoSingleton<BeforeGameInfo>.inst.GameMode) / 2);
        int red = CountCamp(Camps.Red);
        int blue = CountCamp(Camps.Blue);
        if (red <= blue && red < perCamp)
        {
            camp = Camps.Red;
        }
        else if (blue < perCamp)
        {
            camp = Camps.Blue;
        }
        else
        {
            return Camps.NULL;
        }
        camps[photonId] = camp;
        return camp;
    }

    private int CountCamp(Camps camp)
    {
        int n = 0;
        foreach (Camps c in camps.Values)
        {
            if (c == camp)
            {
                n++;
            }
        }
        return n;
    }

    public int GetAllCampsCount()
    {
        return camps.Count;
    }

    public bool IsInCamp(string photonId)
    {
        return camps.ContainsKey(photonId);
    }

    public void RemoveFromCamps(string photonId)
    {
        camps.Remove(photonId);
    }

    public void ClearAllCamps()
    {
        camps.Clear();
    }

    /// <summary>
    /// True while someone of another camp than this player's is still in the room.
    /// </summary>
    public bool HasOpponent()
    {
        Camps mine = GetMyPlayerCamp();
        foreach (Camps c in camps.Values)
        {
            if (c != mine)
            {
                return true;
            }
        }
        return false;
    }

    public Dictionary<string, Camps> GetAllCamps()
    {
        return new Dictionary<string, Camps>(camps);
    }

    public string GetAllCampsJsonString()
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        foreach (KeyValuePair<string, Camps> c in camps)
        {
            d[c.Key] = (int)c.Value;
        }
        return Json.Serialize(d);
    }

    public void SetCampFromJson(string json)
    {
        camps.Clear();
        Dictionary<string, object> d = Json.Deserialize(json) as Dictionary<string, object>;
        if (d != null)
        {
            foreach (KeyValuePair<string, object> c in d)
            {
                camps[c.Key] = (Camps)System.Convert.ToInt32(c.Value);
            }
        }
    }

    // ---------------- real players ----------------
    public int GetRealyPlayerCount()
    {
        return realyPlayerInfos.Count;
    }

    public bool IsRealyPlayer(string photonId)
    {
        return realyPlayerInfos.ContainsKey(photonId);
    }

    public PlayerInfo GetRealyPlayerInfo(string photonId)
    {
        PlayerInfo info;
        return realyPlayerInfos.TryGetValue(photonId, out info) ? info : null;
    }

    public List<PlayerInfo> GetAllRealyPlayerInfo()
    {
        return new List<PlayerInfo>(realyPlayerInfos.Values);
    }

    public void AddRealyPlayerInfo(PlayerInfo info)
    {
        realyPlayerInfos[info.photonId] = info;
    }

    public void RemoveRealyPlayer(string photonId)
    {
        realyPlayerInfos.Remove(photonId);
    }

    public void ClearRealyPlayerInfos()
    {
        realyPlayerInfos.Clear();
    }

    public string GetAllRealyPlayerInfoJsonString()
    {
        return ListJson(realyPlayerInfos);
    }

    public void SetRealyPlayerInfos(string json)
    {
        FromListJson(json, realyPlayerInfos);
    }

    // ---------------- robots ----------------
    public bool IsVirtualPlayer(string photonId)
    {
        return virtualPlayerInfos.ContainsKey(photonId);
    }

    public List<PlayerInfo> GetAllVirtualPlayerInfo()
    {
        return new List<PlayerInfo>(virtualPlayerInfos.Values);
    }

    public void AddVirtualPlayerInfo(PlayerInfo info)
    {
        virtualPlayerInfos[info.photonId] = info;
    }

    public void RemoveVirtualPlayer(string photonId)
    {
        virtualPlayerInfos.Remove(photonId);
    }

    public void ClearVirtualPlayInfos()
    {
        virtualPlayerInfos.Clear();
    }

    public string GetAllVirtualPlayerInfoJsonString()
    {
        return ListJson(virtualPlayerInfos);
    }

    public void SetVirtualPlayerInfos(string json)
    {
        FromListJson(json, virtualPlayerInfos);
    }

    // ---------------- players who dropped out ----------------
    public void AddDisconnectedPlayer(string id)
    {
        if (!disconnectedPlayers.Contains(id))
        {
            disconnectedPlayers.Add(id);
        }
    }

    public bool IsDisconnectedPlayer(string id)
    {
        return disconnectedPlayers.Contains(id);
    }

    public void ClearAllDisconnectedPlayer()
    {
        disconnectedPlayers.Clear();
    }

    /// <summary>
    /// The players as a JSON list of their JSON objects, each camp written in from the camps.
    /// </summary>
    private string ListJson(Dictionary<string, PlayerInfo> infos)
    {
        List<object> list = new List<object>();
        foreach (PlayerInfo info in infos.Values)
        {
            Camps camp;
            if (camps.TryGetValue(info.photonId, out camp))
            {
                info.camp = camp;
            }
            list.Add(Json.Deserialize(info.ToString()));
        }
        return Json.Serialize(list);
    }

    private static void FromListJson(string json, Dictionary<string, PlayerInfo> into)
    {
        into.Clear();
        List<object> list = Json.Deserialize(json) as List<object>;
        if (list != null)
        {
            foreach (object o in list)
            {
                PlayerInfo info = new PlayerInfo(Json.Serialize(o));
                into[info.photonId] = info;
            }
        }
    }
}
