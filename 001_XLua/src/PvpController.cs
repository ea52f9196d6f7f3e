using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The online (PvP) battle of a 1v1 or 2v2 room. Every player brings three planes; a camp scores
/// a point for each plane of the other camp destroyed. The fight ends when a camp has lost all its
/// planes; when the clock runs out (more points win, equal points draw); when no opponent is left
/// in the room (this side wins); or when this client loses its connection (this side loses, as
/// leaving when the device's address changed). The end is posted as the battle's result and kept
/// as the PVP fight record; the reputation held back when the fight began is given back unless
/// this side left. The HUD shows the clock the fight clock hands in.
/// </summary>
public class PvpController : MonoBehaviour
{
    public const int PlanesPerPlayer = 3;

    private static PvpController instance;

    private bool isFighting;
    private BattleManager battleMgr;

    private int myScore;
    private int enemyScore;
    private readonly Dictionary<string, int> planesLost = new Dictionary<string, int>();

    public static PvpController Inst
    {
        get { return instance != null ? instance : null; }
    }

    public static bool Exist
    {
        get { return instance != null; }
    }

    public bool IsFighting
    {
        get { return isFighting; }
    }

    public PvpResult Result { get; private set; }

    void Awake()
    {
        instance = this;
        Messenger<string, string>.AddListener("ApplyResult", OnApplyResult);
    }

    void Start()
    {
        MissionStart();
    }

    /// <summary>
    /// The fight begins: the clock counts from the server's time now (FightTimeMgr's PvP
    /// branch: 150 s for 1v1, 180 s for 2v2).
    /// </summary>
    private void MissionStart()
    {
        battleMgr = BattleManager.Inst;
        isFighting = true;
        FightTimeMgr.Inst.SetPvpBeginTime(PhotonNetwork.time);
    }

    void OnDestroy()
    {
        Messenger<string, string>.RemoveListener("ApplyResult", OnApplyResult);
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// My camp's points (planes of the other camp destroyed) and the other camp's.
    /// </summary>
    public void CalcScore(ref int myScore, ref int enemyScore)
    {
        myScore = this.myScore;
        enemyScore = this.enemyScore;
    }

    /// <summary>
    /// True when this client's own link lags: online with a ping over PhotonParamMgr.DelayPing.
    /// </summary>
    public bool IsNeedDelay()
    {
        return !PhotonNetwork.offlineMode && PhotonNetwork.connected
            && MyPingManager.getNowRegionPing() > DataMgrSingleton<PhotonParamMgr>.Inst.DelayPing;
    }

    /// <summary>
    /// True when an opponent's link lags: a copy of an enemy player's plane has had no update for
    /// too long, so hits on it are better judged here.
    /// </summary>
    public bool DelayAffectMissile()
    {
        foreach (PlaneTransformSync sync in FindObjectsOfType<PlaneTransformSync>())
        {
            if (sync.CompareTag("Enemy") && sync.RemotePlaneDelaying)
            {
                return true;
            }
        }
        return false;
    }

    public void OnUpdateShowTime(float displayTime)
    {
        MonoSingleton<HUDPageLogic>.inst.UpdateTime(Mathf.Max(0f, displayTime));
        if (displayTime <= 0f)
        {
            Finish(myScore > enemyScore ? PvpResult.Win : myScore < enemyScore ? PvpResult.Lose : PvpResult.Planish, false, false);
        }
    }

    /// <summary>
    /// No opponent is left in the room: the fight ends with the result given, None meaning this
    /// side wins.
    /// </summary>
    public void FinishPvpWithRemoteDisconnect(PvpResult result)
    {
        Finish(result == PvpResult.None ? PvpResult.Win : result, false, false);
    }

    /// <summary>
    /// This client lost its connection: the fight is lost, as leaving it when reason is "escape".
    /// </summary>
    public IEnumerator FinishPvpWithLocalDisconnect(string reason)
    {
        Finish(PvpResult.Lose, reason == "escape", true);
        yield break;
    }

    private void OnApplyResult(string attackerName, string destroyedName)
    {
        if (!isFighting)
        {
            return;
        }
        Camps camp = CampOf(destroyedName);
        if (camp == Camps.NULL)
        {
            return;
        }
        int lost;
        planesLost.TryGetValue(destroyedName, out lost);
        planesLost[destroyedName] = lost + 1;
        if (camp == MonoBehaviourSingleton<PhotonDataMgr>.inst.GetMyPlayerCamp())
        {
            enemyScore++;
        }
        else
        {
            myScore++;
        }
        Messenger<int, int>.Broadcast("RefreshFightScore", myScore, enemyScore);

        if (CampDefeated(camp))
        {
            Finish(camp == MonoBehaviourSingleton<PhotonDataMgr>.inst.GetMyPlayerCamp() ? PvpResult.Lose : PvpResult.Win, false, false);
        }
    }

    /// <summary>
    /// The players in the fight by their ids: this one, the other real players and the robots.
    /// </summary>
    public List<PlayerInfo> Players()
    {
        PhotonDataMgr data = MonoBehaviourSingleton<PhotonDataMgr>.inst;
        List<PlayerInfo> players = new List<PlayerInfo>();
        players.Add(data.MyPlayerInfo);
        foreach (PlayerInfo p in data.GetAllRealyPlayerInfo())
        {
            if (p.photonId != data.MyPlayerInfo.photonId)
            {
                players.Add(p);
            }
        }
        players.AddRange(data.GetAllVirtualPlayerInfo());
        return players;
    }

    /// <summary>
    /// The camp of the player with this id, or NULL for a unit that is no player.
    /// </summary>
    private Camps CampOf(string id)
    {
        Dictionary<string, Camps> camps = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCamps();
        foreach (PlayerInfo p in Players())
        {
            Camps camp;
            if (p.id == id && camps.TryGetValue(p.photonId, out camp))
            {
                return camp;
            }
        }
        return Camps.NULL;
    }

    private bool CampDefeated(Camps camp)
    {
        Dictionary<string, Camps> camps = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCamps();
        foreach (PlayerInfo p in Players())
        {
            Camps c;
            int lost;
            planesLost.TryGetValue(p.id, out lost);
            if (camps.TryGetValue(p.photonId, out c) && c == camp && lost < PlanesPerPlayer)
            {
                return false;
            }
        }
        return true;
    }

    private void Finish(PvpResult result, bool escape, bool netBreak)
    {
        if (!isFighting)
        {
            return;
        }
        isFighting = false;
        Result = result;
        MyDebug.Debug.Log("[pvp] " + result + " " + myScore + ":" + enemyScore + (escape ? " escape" : "") + (netBreak ? " net break" : ""));
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRoomStatus(RoomStatus.Over);

        int reputation = escape ? 0 : 10;
        PVPFightRecordMgr.Inst.Record(new PVPFightRecord(myScore, enemyScore, escape, netBreak, result == PvpResult.Win, reputation));
        if (reputation != 0)
        {
            MonoSingleton<PVPReputationRecordManager>.inst.Record(reputation);
        }

        if (battleMgr != null)
        {
            if (result == PvpResult.Win)
            {
                battleMgr.MissionComplete();
            }
            else
            {
                battleMgr.GameFailed();
            }
            battleMgr.PostGameResult();
        }
    }
}
