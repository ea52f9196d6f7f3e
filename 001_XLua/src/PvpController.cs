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
/// Each peer builds every player's plane: its own, the copies of the other real players' planes,
/// and the robots (flown by the master client's AI, passive copies elsewhere), each camp on its
/// side of the field with the plane's PhotonView on the player's view id; a player whose plane is
/// destroyed comes back in the next of its planes.
/// </summary>
public class PvpController : BaseMissionController
{
    public const int PlanesPerPlayer = 3;
    private const float RespawnDelay = 3f;
    private const float BirthDistance = 1500f;
    private const float BirthSpacing = 200f;

    private static PvpController instance;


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
    protected override void MissionStart()
    {
        base.MissionStart();
        foreach (PlayerInfo player in Players())
        {
            CreatePlane(player);
        }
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
        else if (lost + 1 < PlanesPerPlayer)
        {
            StartCoroutine(Respawn(destroyedName));
        }
    }

    private IEnumerator Respawn(string id)
    {
        yield return new WaitForSeconds(RespawnDelay);
        foreach (PlayerInfo p in Players())
        {
            if (p.id == id && isFighting)
            {
                CreatePlane(p);
            }
        }
    }

    /// <summary>
    /// The player's next plane (the first, or the one after those it lost) on its camp's side of
    /// the field, with the PhotonView of its view id and the pose sync.
    /// </summary>
    private void CreatePlane(PlayerInfo player)
    {
        PhotonDataMgr data = MonoBehaviourSingleton<PhotonDataMgr>.inst;
        PlayerInfo info = new PlayerInfo(player.ToString());
        int lost;
        planesLost.TryGetValue(info.id, out lost);
        info.activePlane = lost;
        if (string.IsNullOrEmpty(info.GetActivePlane()))
        {
            MyDebug.Debug.LogError("Player " + info.alias + " has no plane to fly");
            return;
        }
        info.camp = CampOf(info.id);
        int side = info.camp == Camps.Red ? -1 : 1;
        info.position = NpcBirthPointMgr.GetPlayerDefaultBirthPos() + new Vector3(side * BirthDistance, 0f, SlotOf(info) * BirthSpacing);
        info.rotation = Quaternion.LookRotation(new Vector3(-side, 0f, 0f));

        GameObject plane;
        if (data.IsVirtualPlayer(info.photonId))
        {
            plane = GameObjectCreator.CreateVirtualPlayerPlane(ref info, PhotonNetwork.isMasterClient);
        }
        else if (info.photonId == data.MyPlayerInfo.photonId)
        {
            plane = GameObjectCreator.CreatePlayerPlane(ref info, true);
        }
        else
        {
            // The copy starts with the HP the plane has before its owner's upgrades; the owner's
            // damage and repair messages keep it in step from then on.
            PlaneProperty planeProperty = null;
            MissileProperty toAir = null;
            MissileProperty toGround = null;
            CannonProperty cannon = null;
            TechnologyParaWrapper technology = null;
            PropertyCfg.ConfigPlane(ref planeProperty, ref toAir, ref toGround, ref cannon, ref technology, info.GetActivePlane(),
                info.missileName, info.missileGrName, info.cannonName, null, null, new PremiumSnapshot());
            info.HP = planeProperty.HP;
            info.OriginalHP = planeProperty.OriginalHP;
            plane = GameObjectCreator.CreatePlayerPlane(ref info, false);
        }
        if (plane == null)
        {
            return;
        }
        MyDebug.Debug.Log("[pvp] " + info.alias + " (" + info.camp + ") flies " + info.GetActivePlane());
        PhotonView view = plane.GetComponent<PhotonView>() ?? plane.AddComponent<PhotonView>();
        view.viewID = info.viewID;
        if (plane.GetComponent<PlaneTransformSync>() == null)
        {
            plane.AddComponent<PlaneTransformSync>();
        }
    }

    /// <summary>
    /// The player's place within its camp, in the order of the players.
    /// </summary>
    private int SlotOf(PlayerInfo player)
    {
        int slot = 0;
        foreach (PlayerInfo p in Players())
        {
            if (p.id == player.id)
            {
                break;
            }
            if (CampOf(p.id) == player.camp)
            {
                slot++;
            }
        }
        return slot;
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
            Camps playerCamp;
            int lost;
            planesLost.TryGetValue(p.id, out lost);
            if (camps.TryGetValue(p.photonId, out playerCamp) && playerCamp == camp && lost < PlanesPerPlayer)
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
