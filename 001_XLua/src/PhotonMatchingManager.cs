/*
 * Drives online PvP matchmaking over Photon and falls back to a local offline match when the
 * connection fails. ConnectToServer publishes the local loadout and connects, and the
 * master-server callback then either auto-matches (random join, else create) or enters a lobby for
 * manual room picking. Every joiner, human or robot, sends a join request to the master client.
 * The master assigns a camp, broadcasts the roster, and fills empty seats with robots on a timer.
 * When the room is full, every client reports ready; the master then broadcasts a shared start
 * time and each client loads the battle level at that moment. Roster and camp state live in the
 * shared PhotonDataMgr singleton, while this class keeps only the ready count, the join guard and
 * the area and version settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using Debug = MyDebug.Debug;

/// <summary>
/// The PhotonView is required because every RPC here is sent and received through the view on this
/// same object.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class PhotonMatchingManager : MonoSingleton<PhotonMatchingManager> {
    /// <summary>
    /// Seconds between the master broadcasting Fight and the level load on every client.
    /// </summary>
    public const int COUNT_DOWN_TIME = 6;
    private const int pingListLen = 4;

    /// <summary>
    /// True for automatic matching, false for the manual lobby flow. It gates the
    /// random-join/create retry loop, the robot timer, the offline fallback and the automatic start
    /// once everyone is ready.
    /// </summary>
    public bool autoJoinRoom = true;

    /// <summary>
    /// The area range a room created by this client accepts. Both ends are clamped to 1..MaxArea in
    /// ConnectToServer.
    /// </summary>
    public int minArea;
    public int maxArea;
    /// <summary>
    /// This player's own area. It is used in the lobby filter and decides which robot parameters
    /// AddVirtualPlayer uses.
    /// </summary>
    public int curArea;

    public string terrainName;
    public int gameVersion;
    private PhotonView view;
    public bool isOfflineMode = false;
    /// <summary>
    /// Appended to every room name and passed as the Photon app version. Rooms made under another
    /// identity or mode therefore stay apart, and GetRoomList keeps only names ending with it.
    /// </summary>
    public string roomSuffix;

    /// <summary>
    /// Fetched lazily because the view is only needed once RPCs start. It is also registered to
    /// observe this component on first use.
    /// </summary>
    private PhotonView View {
        get {
            if (view == null) {
                view = gameObject.GetComponent<PhotonView>();
                view.observed = this;
            }
            return view;
        }
    }

    /// <summary>
    /// Counts ReadyToFight reports on the master. It is reset to 0 whenever the roster changes so
    /// that a stale count can never start the game.
    /// </summary>
    private int allReady = 0;

    /// <summary>
    /// Shared start timestamp in GetNowTime units, received through the Fight RPC.
    /// </summary>
    private double gameStartTime;
    /// <summary>
    /// Guard that lets the master process one join request at a time. A request that arrives while
    /// it is set is refused.
    /// </summary>
    private bool queueToJoinRoom = false;

    /// <summary>
    /// Returns false with no real players, so an empty roster never counts as all ready. For
    /// example, 2 humans and allReady 2 gives true.
    /// </summary>
    public bool AllReady {
        get {
            int realPlayerCount = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRealyPlayerCount();
            return realPlayerCount == 0 ? false : allReady == realPlayerCount;
        }
    }

    /// <summary>
    /// A saved address in PlayerPrefs always wins. Otherwise the region with the lowest ping is
    /// used, and a negative index (no ping result) falls back to region 0.
    /// </summary>
    public string ServerAddress {
        get {
            string chosen = PlayerPrefs.GetString("PhotonAddress");
            if (!string.IsNullOrEmpty(chosen)) {
                return chosen;
            }
            int index = MyPingManager.GetMinPingIndex();
            index = index < 0 ? 0 : index;
            return ServerSettings.FindServerAddressForRegion(index);
        }
        set {
            PlayerPrefs.SetString("PhotonAddress", value);
        }
    }

    /// <summary>
    /// Survives scene loads because matching continues while the game switches to the battle level.
    /// </summary>
    private void Awake() {
        DontDestroyOnLoad(gameObject);
        PhotonNetwork.sendRate = 1000;
        PhotonNetwork.sendRateOnSerialize = 1000;
        // Player objects are kept when their owner leaves, and the lobby is joined by hand only in
        // the manual flow.
        PhotonNetwork.autoCleanUpPlayerObjects = false;
        PhotonNetwork.autoJoinLobby = false;

        // Photon's callback messages such as OnJoinedRoom are delivered only to this object.
        HashSet<GameObject> targets = new HashSet<GameObject>();
        targets.Add(gameObject);
        PhotonNetwork.SendMonoMessageTargets = targets;

        // Custom Photon events are routed to OnEventHandler. OnDestroy removes the handler again.
        PhotonNetwork.OnEventCall += OnEventHandler;

        queueToJoinRoom = false;
    }

    /// <summary>
    /// Pausing the app while matching, with no PvP controller yet and while online, drops the
    /// connection so the player does not hold a seat while backgrounded.
    /// </summary>
    private void OnApplicationPause(bool isPause) {
        if (isPause) {
            RoomStatus status = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus();
            if (status == RoomStatus.Matching && !PvpController.Exist && !isOfflineMode) {
                PhotonNetwork.Disconnect();
            }
        }
    }

    /// <summary>
    /// Only event code 11 is handled. It shows a warning dialog and ignores the event content.
    /// </summary>
    private void OnEventHandler(byte eventCode, object content, int senderId) {
        Debug.Log("OnEventHandler : " + eventCode + " " + content);
        Dictionary<byte, object> eventData;
        switch (eventCode) {
            case 11:
                eventData = (Dictionary<byte, object>)content;
                //let print error msg on the screen
                ConfirmDialogPage.Show("Warning", "CheatDetected", "Ok");
                break;
        }
    }

    /// <summary>
    /// Undoes the registrations made in Awake so that no callbacks reach a destroyed object.
    /// </summary>
    private void OnDestroy() {
        PhotonNetwork.SendMonoMessageTargets.Remove(gameObject);
        PhotonNetwork.OnEventCall -= OnEventHandler;
    }

    [ContextMenu("Disconnect")]
    public void Disconnect() {
        PhotonNetwork.Disconnect();
        Reset();
        StopAllCoroutines();
        CancelInvoke();
    }

    /// <summary>
    /// Same cleanup as Disconnect but stays connected to the master. KickOutBySever uses it.
    /// </summary>
    public void LeftRoom() {
        PhotonNetwork.LeaveRoom();
        Reset();
        StopAllCoroutines();
        CancelInvoke();
    }

    /// <summary>
    /// True only in PvP mode with a live controller that asks for delay. LocalNetWorkUnblock
    /// returns the opposite in PvP mode and true outside it.
    /// </summary>
    public bool DelayFlyControl() {
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode && PvpController.Inst != null && PvpController.Inst.IsNeedDelay()) {
            return true;
        }
        return false;
    }

    public bool LocalNetWorkUnblock() {
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode)
        {
            if (PvpController.Inst.IsNeedDelay())
            {
                return false;
            }
            return true;
        }

        return true;
    }

    /// <summary>
    /// Must run before any matching. It fixes the version, area and room suffix that the later
    /// lobby filters and room properties depend on, and it sets the local custom properties before
    /// the connection opens.
    /// </summary>
    public bool ConnectToServer(bool autoJoinRoom = true) {
        string identity = DataMgrSingleton<LuaScriptMgr>.Inst.FuncMgr.GetPhotonIdentity();

        // The identity's second dash-separated field is the version. Fewer than two fields or a
        // non-numeric value makes this throw before any connection is tried.
        string[] data = identity.Split('-');
        gameVersion = int.Parse(data[1]);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetUpMyPlayerInfo();
        this.autoJoinRoom = autoJoinRoom;

        // The medal score picks the robot parameter row: the season score, or the overall score
        // while the season score is negative.
        OnlineRobotPara orp = DataMgrSingleton<OnlineRobotParaMgr>.Inst.GetOnlineRobotParaWithMedal(UserProfile.inst.SeasonVSPoint < 0 ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint);

        curArea = orp.area;
        minArea = orp.lowArea;
        maxArea = orp.highArea;

        minArea = Mathf.Clamp(minArea, 1, DataMgrSingleton<OnlineRobotParaMgr>.Inst.MaxArea);
        maxArea = Mathf.Clamp(maxArea, 1, DataMgrSingleton<OnlineRobotParaMgr>.Inst.MaxArea);

        isOfflineMode = false;

        // Auto-match gets its own suffix and a version one higher. For an identity version of 7,
        // manual rooms use C3 = 7 and auto rooms use C3 = 8, so the two flows never match each
        // other.
        if (!autoJoinRoom) {
            roomSuffix = identity;
        }
        else {
            roomSuffix = identity + "autoJoinRoom";
            gameVersion++;
        }

        Debug.Log("ConnectToServer : " + ServerAddress);
        PhotonPlayer local = PhotonNetwork.player;
        // These player properties carry the loadout and profile that other clients and the game
        // server read for this player.
        var props = new ExitGames.Client.Photon.Hashtable();
        props.Add("UserId", UserProfile.inst.id);
        props.Add("P1", Singleton<PlaneRecordMgr>.inst.Plane1);
        props.Add("P2", Singleton<PlaneRecordMgr>.inst.Plane2);
        props.Add("P3", Singleton<PlaneRecordMgr>.inst.Plane3);
        props.Add("C", CannonRecordMgr.Inst.GetActiveWeapon());
        props.Add("M", MissileRecordMgr.Inst.GetActiveWeapon());
        props.Add("T", TechnologyRecordMgr.Inst.jsonStr);
        props.Add("P", Json.Serialize(PremiumRecordMgr.Inst.jsonStr));
        props.Add("Url",  MonoSingleton < GameConfigManager >.inst.Config.CurrentConfig.URL.Replace("index", "Photon"));

        local.SetCustomProperties(props);
        return PhotonNetwork.ConnectToMaster(ServerAddress, 5055, "YOUR_PHOTON_APP_ID", roomSuffix);
    }

    /// <summary>
    /// Clears local roster state first, because a failed create loops back here.
    /// </summary>
    public void JoinRandomRoom() {
        Reset();
        Debug.Log("JoinRandomRoom");
        //C0 gameMode
        //C1 lowArea
        //C2 heightArea
        //C3 gameVersion
        TypedLobby lobby = new TypedLobby("myLobby", LobbyType.SqlLobby);
        // The room's C1..C2 range must contain this player's area, and the mode and version must
        // match exactly. For example, curArea 3 and version 8 give "C0 = m AND C1 <= 3 AND C2 >= 3
        // AND C3 = 8".
        string sqlLobbyFilter = string.Format("C0 = {0} AND C1 <= {1} AND C2 >= {1} AND C3 = {2}", (int)MonoSingleton<BeforeGameInfo>.inst.GameMode, curArea, gameVersion);
        Debug.Log(sqlLobbyFilter);
        PhotonNetwork.JoinRandomRoom(null, 0, MatchmakingMode.FillRoom, lobby, sqlLobbyFilter);
    }

    /// <summary>
    /// Called when a random join fails. It publishes this client's area range as the room's C1/C2
    /// so the join filter can match later players.
    /// </summary>
    public void CreateRoom() {
        Reset();
        GameModes gameMode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
        RoomOptions roomOptions = new RoomOptions() { isOpen = true, isVisible = true, maxPlayers = GetMaxPlayerCount(gameMode) };

        // Terrains HL and HG are never used for online rooms and are swapped to HY.
        TerrainNames terrain = VL.Utils.GenerateRandomTerrain();
		if(terrain == TerrainNames.HL || terrain == TerrainNames.HG)
		{
			terrain = TerrainNames.HY;
		}

        roomOptions.customRoomProperties = new ExitGames.Client.Photon.Hashtable() { 
            { "C0", (int)gameMode }, { "C1", minArea }, { "C2", maxArea }, { "C3", gameVersion }, { "terrain", terrain.ToString() } , 
            { "alias", UserProfile.inst.UserAlias }, { "avatar", UserProfile.inst.UserAvatar }, { "level", UserProfile.inst.Level.ToString() } };

        // Terrain is left out of the lobby properties. Joiners read it from the full room
        // properties in OnJoinedRoom.
        roomOptions.customRoomPropertiesForLobby = new[] { "C0", "C1", "C2", "C3", "alias", "avatar", "level" };

        TypedLobby lobby = new TypedLobby("myLobby", LobbyType.SqlLobby);
        // The seed comes from the current millisecond, 0 to 999, before the room number is drawn.
        UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
        // The number comes before the dash and the suffix after it. This lets GetRoomList filter
        // by EndsWith and RoomNameToShorName take the first four characters.
        string roomName = UnityEngine.Random.Range(1000, 999999999) + "-" + roomSuffix;
        Debug.Log("CreateRoom : " + roomName + "\n" + roomOptions.customRoomProperties.ToStringFull());
        PhotonNetwork.CreateRoom(roomName, roomOptions, lobby);
    }

    public void JoinRoom(string roomName) {
        Reset();
        Debug.Log("JoinRoom :" + roomName);
        PhotonNetwork.JoinRoom(roomName);
    }

    /// <summary>
    /// Runs only on the master while the room is waiting. It adds robots at randomly chosen
    /// seconds, then one more every 5 seconds after the last scheduled time until the room fills or
    /// leaves Waiting.
    /// </summary>
    IEnumerator Wait() {
        int waitTime = 0;
        int robotTime1 = -1;
        int robotTime2 = -1;
        int robotTime3 = -1;

        // For 1v1, a pair index of 0, 1 or 2 is doubled to 0, 2 or 4, so the delay falls in 5-9,
        // 15-19 or 25-29 seconds. The integer Range excludes its upper bound.
        if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1) {
            int[] possibleDelay = { 5, 10, 15, 20, 25, 30 };
            int randIdx = UnityEngine.Random.Range(0, 3);
            randIdx *= 2;
            int delaySeconds = UnityEngine.Random.Range(possibleDelay[randIdx], possibleDelay[randIdx + 1]);
            robotTime1 = delaySeconds;
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_2V2) {
            // For 2v2, the first robot comes after 5-9 or 11-14 seconds, and each later robot
            // follows the previous one by 1-4 or 6-9 seconds.
            int[] firstRobotPossibleTime = { 5, 10, 11, 15 };
            int[] nextRobotPossibleTime = { 1, 5, 6, 10 };

            int randIdx = UnityEngine.Random.Range(0, 2);
            randIdx *= 2;
            int delaySeconds = UnityEngine.Random.Range(firstRobotPossibleTime[randIdx], firstRobotPossibleTime[randIdx + 1]);
            
            robotTime1 = delaySeconds;

            
            randIdx = UnityEngine.Random.Range(0, 2);
            randIdx *= 2;
            delaySeconds = UnityEngine.Random.Range(nextRobotPossibleTime[randIdx], nextRobotPossibleTime[randIdx + 1]);
            // Delays add up. With a first robot at 7 s and gaps of 3 and 8, robots join at 7, 10
            // and 18 s.
            robotTime2 = robotTime1 + delaySeconds;
            
            randIdx = UnityEngine.Random.Range(0, 2);
            randIdx *= 2;
            delaySeconds = UnityEngine.Random.Range(nextRobotPossibleTime[randIdx], nextRobotPossibleTime[randIdx + 1]);
            robotTime3 = robotTime2 + delaySeconds;
        }

        Debug.Log(string.Format("Will add robot after {0}, {1},{2} seconds", robotTime1, robotTime2, robotTime3));
        // A robots-only setting overrides the random schedule with robots at 1, 2 and 3 seconds.
        if (DataMgrSingleton<EtcParam>.Inst.pvpRobotOnly) {
            robotTime1 = 1;
            robotTime2 = 2;
            robotTime3 = 3;
        }
        // Losing master status, or any change out of Waiting, ends the loop. A new master restarts
        // it in OnMasterClientSwitched.
        while (PhotonNetwork.isMasterClient && MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Waiting) {
            yield return new WaitForSeconds(1);
            waitTime++;

            if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1) {
                if (waitTime == robotTime1) {
                    AddVirtualPlayer();
                }
                else if (waitTime > robotTime1) {
                    int gap = waitTime - robotTime1;
                    // The gap test fires at 5, 10, 15 s and so on after the last scheduled robot.
                    // A gap below 5 gives gap/5 = 0 and is skipped.
                    if (gap / 5 > 0 && gap % 5 == 0) {
                        AddVirtualPlayer();
                    }
                }
            }
            else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_2V2) {
                // Robots beyond the room's capacity are not added, because AddVirtualPlayer
                // returns early when the room is full.
                if (waitTime == robotTime1 || waitTime == robotTime2 || waitTime == robotTime3) {
                    AddVirtualPlayer();
                }
                else if (waitTime > robotTime3) {
                    int gap = waitTime - robotTime3;
                    if (gap / 5 > 0 && gap % 5 == 0) {
                        AddVirtualPlayer();
                    }
                }
            }
        }
    }

    /// <summary>
    /// A join is accepted only while waiting and with at least one free seat.
    /// </summary>
    private bool JudgeCanJoin()
    {
        bool canJoin = false;
        if (MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Waiting)
        {
            canJoin = !IsRoomFull();
        }
        else
        {
            canJoin = false;
        }
        return canJoin;
    }

    /// <summary>
    /// Sends a start time 6 seconds ahead to every camp member. The flush pushes the RPC out at
    /// once instead of waiting for the next send tick.
    /// </summary>
    public void StartGame() {
        double starttime = GetNowTime() + COUNT_DOWN_TIME;
        RPCToAll("Fight", starttime);
        PhotonNetwork.SendOutgoingCommands();
    }

    /// <summary>
    /// Polls about every 33 ms until the shared start time. A zero clock reading, or losing the
    /// connection while online, broadcasts LoadGameError instead of loading.
    /// </summary>
    IEnumerator LoadLevel() {
        double nowtime = GetNowTime();
        bool isLoadErr = false;
        Debug.Log("nowtime:" + nowtime + "   gameStartTime:" + gameStartTime);

        while (nowtime < gameStartTime) {
            // A time of exactly zero means no usable clock, so it is treated as a load failure.
            if (System.Math.Abs(nowtime - 0) <= double.Epsilon) {
                isLoadErr = true;
                break;
            }
            yield return new WaitForSeconds(0.033f);
            nowtime = GetNowTime();

            if (!isOfflineMode && !PhotonNetwork.connected) {
                isLoadErr = true;
                break;
            }
        }

        if (isLoadErr) {
            Messenger.Broadcast("LoadGameError");
        }
        else {
            VL.Utils.LoadLevel("Level4");
        }
    }

    /// <summary>
    /// Offline matches have no server clock, so local real time since startup is used. Online,
    /// Photon's synchronized server time keeps all clients starting together.
    /// </summary>
    double GetNowTime() {
        return isOfflineMode ? Time.realtimeSinceStartup : PhotonNetwork.time;
    }

    /// <summary>
    /// The robot id is drawn from 90000000 to 99999998, because the integer Range excludes
    /// 99999999, and then encoded.
    /// </summary>
    public string GetRobotTag() {
        int robotId = UnityEngine.Random.Range(90000000, 99999999);
        return PlayerTagManager.Encode(robotId);
    }

    /// <summary>
    /// Builds a robot player at this player's area and feeds it through OnRequestJoinRoom, so
    /// robots get camps and roster broadcasts through the same path as humans.
    /// </summary>
    public void AddVirtualPlayer() {
        if (IsRoomFull()) return;

        Debug.Log("minArea,maxArea[" + minArea + "," + maxArea + "] current Area :" + curArea);
        int robotArea = curArea;

        // Three planes are picked using the row's plane and probability lists, so infolist is
        // expected to hold at least three entries.
        OnlineRobotPara orp = DataMgrSingleton<OnlineRobotParaMgr>.Inst.GetOnlineRobotPara(robotArea);
        List<PlaneEtcInfo> infolist = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfoList(orp.planeList, orp.probList, 3);

        // The +1 makes the upper bounds inclusive. Both missile kinds draw their levels from the
        // same missile range.
        int cannon = UnityEngine.Random.Range(orp.lowCannon, orp.highCannon + 1);
        int missile = UnityEngine.Random.Range(orp.lowMissile, orp.highMissile + 1);
        int missileGr = UnityEngine.Random.Range(orp.lowMissile, orp.highMissile + 1);

        WeaponAttr cw = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(WeaponType.Cannon, cannon);
        WeaponAttr mw = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(WeaponType.Missile, missile);
        WeaponAttr grw = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(WeaponType.MissileGr, missileGr);

        // The id is based on level time, so it differs for robots added in different frames.
        string robotId = "Robot_" + Time.timeSinceLevelLoad;
        PlayerInfo virtualPlayInfo = new PlayerInfo(robotId, robotId,
                                                    DataMgrSingleton<OnlineRobotParaMgr>.Inst.GetRandomRobotName(), GetRobotTag(), string.Empty, string.Empty, DataMgrSingleton<OnlineRobotParaMgr>.Inst.GetRandomRobotAvatar(),
                                                        infolist[0].Name, infolist[1].Name, infolist[2].Name, cw.Code, mw.Code, grw.Code, UnityEngine.Random.Range(orp.lowExp, orp.highExp + 1), UnityEngine.Random.Range(orp.lowRobotMedal, orp.highRobotMedal + 1),
                                                    robotArea, null, null, null);

        // Robots get a view id allocated under owner 0 instead of the local player.
        virtualPlayInfo.viewID = AllocateViewID(true);
        Debug.Log(virtualPlayInfo.photonId);
        // A null PhotonPlayer is allowed because isRobot skips the player-list check.
        OnRequestJoinRoom(null, virtualPlayInfo.ToString(), true);
    }

    /// <summary>
    /// The RPC goes to every other client with the id. Only the client whose player ID matches
    /// leaves, in KickOutBySever.
    /// </summary>
    public void ServerKickOutPlayer(int kickPlayerId) {
        View.RPC("KickOutBySever", PhotonTargets.Others, kickPlayerId);
    }

    public int AllocateViewID(bool isVirtualPlayer) {
        if (isVirtualPlayer)
            return PhotonNetwork.AllocateViewID(0);
        else
            return PhotonNetwork.AllocateViewID();
    }

    /// <summary>
    /// Returns to a blank waiting state. It clears camps, real, virtual and disconnected player
    /// lists, the ready count and the join guard, and turns offline mode off.
    /// </summary>
    public void Reset() {
        Debug.Log("Reset");
        PhotonNetwork.offlineMode = false;
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRoomStatus(RoomStatus.Waiting);
        queueToJoinRoom = false;
        allReady = 0;

        MonoBehaviourSingleton<PhotonDataMgr>.inst.ClearAllCamps();
        MonoBehaviourSingleton<PhotonDataMgr>.inst.ClearRealyPlayerInfos();
        MonoBehaviourSingleton<PhotonDataMgr>.inst.ClearVirtualPlayInfos();
        MonoBehaviourSingleton<PhotonDataMgr>.inst.ClearAllDisconnectedPlayer();
    }

    /// <summary>
    /// Offline mode checks for exact equality with the mode's capacity. Online mode compares
    /// against the room's maxPlayers and returns false when there is no room.
    /// </summary>
    bool IsRoomFull() {
        int allPalyerCount = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCampsCount();
        if (PhotonNetwork.offlineMode) {
            int maxPlayerCount = GetMaxPlayerCount(MonoSingleton<BeforeGameInfo>.inst.GameMode);
            if (allPalyerCount == maxPlayerCount) return true;
        }
        else {
            if (PhotonNetwork.room != null && allPalyerCount >= PhotonNetwork.room.maxPlayers)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Only the master may change room flags. Open and visible always move together, so a closed
    /// room also vanishes from the lobby.
    /// </summary>
    void SetRoom(bool open) {
        if (PhotonNetwork.isMasterClient && PhotonNetwork.room != null) {
            Debug.Log("SetRoom:" + open);
            PhotonNetwork.room.open = open;
            PhotonNetwork.room.visible = open;
        }
    }

    /// <summary>
    /// Removing a robot while waiting frees a seat, so the ready count is cleared and the room is
    /// reopened before the new roster is broadcast.
    /// </summary>
    public void KickOutVirtualPlayer(string id) {
        if (MonoBehaviourSingleton<PhotonDataMgr>.inst.IsVirtualPlayer(id)) {
            if (MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Waiting) {
                allReady = 0;
                SetRoom(true);
            }
            MonoBehaviourSingleton<PhotonDataMgr>.inst.RemoveVirtualPlayer(id);
            MonoBehaviourSingleton<PhotonDataMgr>.inst.RemoveFromCamps(id);

            RPCToAll("OnVirtualPlayerChanged", MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllVirtualPlayerInfoJsonString(), MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCampsJsonString());
        }
        else
            Debug.LogError("id not exit in virtualPlayInfos");
    }

    /// <summary>
    /// Lobby listing for the manual flow. It keeps open, visible rooms that carry C0 and level and
    /// whose name ends with this client's suffix.
    /// </summary>
    public List<RoomInfo> GetRoomList() {
        List<RoomInfo> list = new List<RoomInfo>();
        RoomInfo[] rooms = PhotonNetwork.GetRoomList();
        list.Clear();

        foreach (var room in rooms) {
            if (room.open && room.visible) {
                var roomHt = room.customProperties;
                if (roomHt.ContainsKey("C0") && roomHt.ContainsKey("level") && room.name.EndsWith(roomSuffix)) {
                    list.Add(room);
                }
            }
        }
        return list;
    }

    public override void Release() {
    }

    /// <summary>
    /// Takes the leading four characters, the start of the random number part of the room name.
    /// Shorter names are returned whole and null gives an empty string.
    /// </summary>
    public static string RoomNameToShorName(string roomName) {
        string shortName = string.Empty;
        if (roomName != null) {
            shortName = roomName.Length >= 4 ? roomName.Substring(0, 4) : roomName;
        }
        return shortName;
    }

    /// <summary>
    /// Any mode other than the two PvP modes counts as a one-seat room.
    /// </summary>
    public static int GetMaxPlayerCount(GameModes gameMode) {
        if (gameMode == GameModes.PHOTON_VER_1V1)
            return 2;
        else if (gameMode == GameModes.PHOTON_VER_2V2)
            return 4;
        else
            return 1;
    }

    /// <summary>
    /// Clears the join guard here too, since a reconnect can arrive mid-request. In offline mode
    /// the join is driven directly by the failure handlers instead.
    /// </summary>
    private void OnConnectedToMaster() {
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetUpMyPlayerInfo();

        queueToJoinRoom = false;
        if (PhotonNetwork.offlineMode) return;

        Debug.Log("OnConnectedToMaster");
        // Auto mode starts the random join, create, random join retry chain. Manual mode joins the
        // SQL lobby so the room list updates arrive.
        if (autoJoinRoom) {
            MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRoomStatus(RoomStatus.Waiting);
            JoinRandomRoom();
        }
        else {
            TypedLobby lobby = new TypedLobby("myLobby", LobbyType.SqlLobby);
            PhotonNetwork.JoinLobby(lobby);
        }
    }

    /// <summary>
    /// A dropped connection while still waiting in auto mode switches to Photon offline mode and
    /// replays OnJoinedRoom, so the match continues locally against robots.
    /// </summary>
    private void OnConnectionFail(DisconnectCause cause) {
        Debug.Log("OnConnectionFail" + cause);

        if (MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Waiting && autoJoinRoom) {
            if (!PhotonNetwork.offlineMode) {
                PhotonNetwork.offlineMode = true;
                OnJoinedRoom();
            }
        }
    }

    /// <summary>
    /// Unlike OnConnectionFail, this also sets isOfflineMode, so GetNowTime uses local time and
    /// LoadLevel ignores the missing connection.
    /// </summary>
    private void OnFailedToConnectToPhoton(DisconnectCause cause) {
        isOfflineMode = true;
        Debug.Log("OnFailedToConnectToPhoton: " + cause.ToString());

        if (MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Waiting && autoJoinRoom) {
            if (!PhotonNetwork.offlineMode) {
                PhotonNetwork.offlineMode = true;
                Debug.Log("PhotonNetwork.offlineMode:" + PhotonNetwork.offlineMode);
                OnJoinedRoom();
            }
        }
    }

    /// <summary>
    /// With auto matching, no matching room leads to creating one.
    /// </summary>
    private void OnPhotonRandomJoinFailed() {
        Debug.Log("OnPhotonRandomJoinFailed");
        if (autoJoinRoom) {
            CreateRoom();
        }
    }

    /// <summary>
    /// A create failure loops back to the random join.
    /// </summary>
    private void OnPhotonCreateRoomFailed() {
        Debug.Log("OnPhotonCreateRoomFailed");
        if (autoJoinRoom) {
            JoinRandomRoom();
        }
    }

    /// <summary>
    /// Opens the room to joiners as soon as this client owns it.
    /// </summary>
    private void OnCreatedRoom() {
        SetRoom(true);
    }

    /// <summary>
    /// Runs after a real join or as the offline fallback. Either way it sends this player's join
    /// request to the master and, on the master, starts the robot timer.
    /// </summary>
    private void OnJoinedRoom() {
        Debug.Log("OnJoinedRoom");

        if (!PhotonNetwork.offlineMode) {
            PhotonNetwork.player.name = UserProfile.inst.UserAlias;
            MonoBehaviourSingleton<PhotonDataMgr>.inst.SetMyPlayerPhotonID(PhotonNetwork.player.ID.ToString());
            MonoBehaviourSingleton<PhotonDataMgr>.inst.SetMyPlayerViewID(AllocateViewID(false));
        }

        if (PhotonNetwork.offlineMode) {
            OnRequestJoinRoom(PhotonNetwork.player, MonoBehaviourSingleton<PhotonDataMgr>.inst.GetMyPlayerInfoString(), false);
        }
        else {
            if (PhotonNetwork.room != null) {
                Debug.Log(PhotonNetwork.room.name);
                // Mode and terrain come from the room, so a joiner plays whatever the creator
                // chose. C0 "5" means 1v1 and any other value means 2v2.
                MonoSingleton<BeforeGameInfo>.inst.GameMode = PhotonNetwork.room.customProperties["C0"].ToString() == "5" ? GameModes.PHOTON_VER_1V1 : GameModes.PHOTON_VER_2V2;
                terrainName = PhotonNetwork.room.customProperties["terrain"].ToString();
                Debug.Log("terrainName:" + terrainName);
                MonoSingleton<BeforeGameInfo>.inst.TerrainName = (TerrainNames)Enum.Parse(typeof(TerrainNames), terrainName);
            }
            // The request goes to the master client, which validates it and assigns a camp.
            // Offline, the call above is made directly because there is no master to message.
            View.RPC("OnRequestJoinRoom", PhotonTargets.MasterClient, PhotonNetwork.player, MonoBehaviourSingleton<PhotonDataMgr>.inst.GetMyPlayerInfoString(), false);
        }

        Debug.Log(PhotonNetwork.isMasterClient + "<<<<isMasterClient");
        if (PhotonNetwork.isMasterClient && autoJoinRoom) {
            // A master switch may have started it already; only one robot timer runs.
            StopCoroutine("Wait");
            StartCoroutine("Wait");
        }
    }

    /// <summary>
    /// Removes the leaver's camp first. For a real player during matching, the id is remembered as
    /// disconnected before the roster entry is dropped.
    /// </summary>
    private void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) {
        Debug.Log("OnPhotonPlayerDisconnected : " + otherPlayer);
        if (otherPlayer == null) {
            Debug.LogError("OnPhotonPlayerDisconnected  photonPlayer is null, Something must wrong");
            return;
        }

        MonoBehaviourSingleton<PhotonDataMgr>.inst.RemoveFromCamps(otherPlayer.ID.ToString());

        if (MonoBehaviourSingleton<PhotonDataMgr>.inst.IsRealyPlayer(otherPlayer.ID.ToString())) {
            PlayerInfo playerInfo = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRealyPlayerInfo(otherPlayer.ID.ToString());

            if (MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Matching) {
                MonoBehaviourSingleton<PhotonDataMgr>.inst.AddDisconnectedPlayer(playerInfo.id);
            }

            Messenger<string>.Broadcast("RemotePlayerDisconnect", playerInfo.id);

            MonoBehaviourSingleton<PhotonDataMgr>.inst.RemoveRealyPlayer(otherPlayer.ID.ToString());

            // While waiting, the freed seat reopens the room and invalidates any ready reports.
            if (MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Waiting) {
                allReady = 0;
                SetRoom(true);
            }
        }
        else {
            Debug.Log("玩家并没有实际加入房间");
        }

        // During matching, when no opponent remains, the running PvP ends as a remote disconnect.
        if (MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus() == RoomStatus.Matching) {
            if (!MonoBehaviourSingleton<PhotonDataMgr>.inst.HasOpponent()) {
                if (PvpController.Exist) {
                    PvpController.Inst.FinishPvpWithRemoteDisconnect(PvpResult.None);

                }
            }
        }
        else {
            Messenger.Broadcast("PlayerInfoUpdate");
        }
    }

    /// <summary>
    /// A new master inherits the room. It rewrites the area range and profile shown in the lobby
    /// with its own values, and then takes over the robot timer.
    /// </summary>
    private void OnMasterClientSwitched(PhotonPlayer newMasterClient) {
        RoomStatus status = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus();
        if (newMasterClient == PhotonNetwork.player && status == RoomStatus.Waiting) {
            allReady = 0;
            //set room level
            var hash = PhotonNetwork.room.customProperties;
            hash["C1"] = minArea;
            hash["C2"] = maxArea;
            hash["alias"] = UserProfile.inst.UserAlias;
            hash["avatar"] = UserProfile.inst.UserAvatar;
            hash["level"] = UserProfile.inst.Level.ToString();

            PhotonNetwork.room.SetCustomProperties(hash);
            if (autoJoinRoom) {
                StartCoroutine("Wait");
            }
        }
        // While waiting, a client missing from the real-player list re-sends its join request to
        // the new master by replaying OnJoinedRoom.
        if (status == RoomStatus.Waiting) {
            if (MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRealyPlayerInfo(PhotonNetwork.player.ID.ToString()) == null) {
                OnJoinedRoom();
            }
        }
        else if (status == RoomStatus.Matching && newMasterClient == PhotonNetwork.player) {
            //let master deal last message;
            Messenger.Broadcast("BecameMaster");
        }
    }

    /// <summary>
    /// Losing the connection during matching ends the fight. It is reported as "escape" when the
    /// device IP changed, and with an empty reason otherwise. Without a controller, the reputation
    /// record is posted instead.
    /// </summary>
    private void OnDisconnectedFromPhoton() {
        Debug.Log("OnDisconnectedFromPhoton");
        RoomStatus status = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRoomStatus();
        if (status == RoomStatus.Matching)
        {
            if (PvpController.Exist)
            {
                if (PVPFightRecordMgr.Inst.MyDeviceIpChanged) {
                    Debug.Log("ip change!");
                    StartCoroutine(PvpController.Inst.FinishPvpWithLocalDisconnect("escape"));
                }
                else
                    StartCoroutine(PvpController.Inst.FinishPvpWithLocalDisconnect(string.Empty));
            }
            else {
                MonoSingleton<PVPReputationRecordManager>.inst.PostRecord();
            }
        }
    }

    /// <summary>
    /// Forwards Photon's lobby update to UI listeners, which then call GetRoomList.
    /// </summary>
    public void OnReceivedRoomListUpdate() {
        Messenger.Broadcast("RoomListUpdated");
    }

    /// <summary>
    /// Online, the RPC is sent one by one to each player that holds a camp, including the sender.
    /// Players without a camp never receive roster or start messages.
    /// </summary>
    public void RPCToAll(string methodName, params object[] parameters) {
        if (!PhotonNetwork.offlineMode) {
            foreach (var player in PhotonNetwork.playerList) {
                if (MonoBehaviourSingleton<PhotonDataMgr>.inst.IsInCamp(player.ID.ToString()))
                    View.RPC(methodName, player, parameters);
            }
        }
        else {
            // Offline, the private instance method is found by name and called directly with the
            // same arguments, so every method routed here must be private and match the
            // parameters.
            var type = this.GetType();
            var methodInfo = type.GetMethod(methodName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Debug.Log("Invoke theMethod: " + methodInfo);
            methodInfo.Invoke(this, parameters);
        }
    }

    /// <summary>
    /// Counted only on the master. The game starts when every real player has reported and auto
    /// matching is on.
    /// </summary>
    [RPC]
    private void ReadyToFight(PhotonPlayer photonPlayer) {
        Debug.Log(string.Format("{0} ReadyToFight", photonPlayer));
        allReady++;
        if (allReady == MonoBehaviourSingleton<PhotonDataMgr>.inst.GetRealyPlayerCount() && autoJoinRoom) {
            StartGame();
        }
    }

    /// <summary>
    /// Replaces the whole local roster and camp data with the master's copy, then refreshes the UI.
    /// </summary>
    [RPC]
    private void OnPlayerChanged(string realyPlayInfos_json, string allCamp_json) {
        Debug.Log("OnPlayerChanged :" + realyPlayInfos_json + "\n" + allCamp_json);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetCampFromJson(allCamp_json);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRealyPlayerInfos(realyPlayInfos_json);
        Messenger.Broadcast("PlayerInfoUpdate");
    }

    /// <summary>
    /// A robot roster change invalidates earlier ready reports.
    /// </summary>
    [RPC]
    private void OnVirtualPlayerChanged(string virtualPlayInfos_json, string allCamp_json) {
        Debug.Log("OnVirtualPlayerChanged :" + virtualPlayInfos_json + "\n" + allCamp_json);
        allReady = 0;
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetCampFromJson(allCamp_json);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetVirtualPlayerInfos(virtualPlayInfos_json);
        Messenger.Broadcast("PlayerInfoUpdate");
    }

    /// <summary>
    /// Sent to everyone when the room fills. Each client answers the master with its own player.
    /// </summary>
    [RPC]
    private void IsReadyToFight() {
        Debug.Log("IsReadyToFight");
        if (!PhotonNetwork.offlineMode)
            View.RPC("ReadyToFight", PhotonTargets.MasterClient, PhotonNetwork.player);
        else
            ReadyToFight(PhotonNetwork.player);
    }

    /// <summary>
    /// Unlike OnVirtualPlayerChanged, this leaves the ready count alone.
    /// </summary>
    [RPC]
    private void OnAllowVirtualPlayerJoinRoom(string virtualPlayInfos_json, string allCamp_json) {
        Debug.Log("OnAllowVirtualPlayerJoinRoom :" + virtualPlayInfos_json);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetCampFromJson(allCamp_json);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetVirtualPlayerInfos(virtualPlayInfos_json);
        Messenger.Broadcast("PlayerInfoUpdate");
    }

    /// <summary>
    /// Every client replaces its roster with the master's copy, and the newly admitted client also
    /// refreshes its own player info.
    /// </summary>
    [RPC]
    private void OnAllowPlayerJoinRoom(PhotonPlayer photonPlayer, string realyPlayInfos_json, string virtualPlayInfos_json, string allCamp_json) {
        if (photonPlayer == null) {
            Debug.LogError("OnAllowPlayerJoinRoom  photonPlayer is null, Something must wrong");
            return;
        }
        Debug.Log("OnAllowMeJoinRoom :" + photonPlayer.ID);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetCampFromJson(allCamp_json);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetVirtualPlayerInfos(virtualPlayInfos_json);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRealyPlayerInfos(realyPlayInfos_json);
        if (photonPlayer.ID == PhotonNetwork.player.ID) {
            MonoBehaviourSingleton<PhotonDataMgr>.inst.RefreshMyPlayerInfo();
        }
        Messenger.Broadcast("PlayerInfoUpdate");
    }


    /// <summary>
    /// Runs on the master, or locally offline. Humans must appear in the current player list;
    /// robots skip that check. Any refusal kicks out a human but silently drops a robot.
    /// </summary>
    [RPC]
    private void OnRequestJoinRoom(PhotonPlayer photonPlayer, string json, bool isRobot) {
        if (!isRobot) {
            if (photonPlayer == null) {
                UnityEngine.Debug.LogError("OnRequestJoinRoom PhotonPlay is Null");
                return;
            }
            bool found = false;
            // Rejects requests from players who already left the room.
            for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
                if (PhotonNetwork.playerList[i] == photonPlayer) {
                    found = true;
                    break;
                }
            }
            if (!found) {
                UnityEngine.Debug.LogError("OnRequestJoinRoom PhotonPlay not in  playerList");
                return;
            }
        }
        Debug.Log("OnRequestJoinRoom : " + json);

        //just add add one request 
        if (queueToJoinRoom) {
            if (!isRobot) {
                ServerKickOutPlayer(photonPlayer.ID);
            }
            return;
        }

        // The guard is cleared on every exit below, so a refused request never blocks later ones.
        queueToJoinRoom = true;
        if (!JudgeCanJoin()) {
            queueToJoinRoom = false;
            if (!isRobot) {
                ServerKickOutPlayer(photonPlayer.ID);
            }
            return;
        }

        PlayerInfo playerInfo = new PlayerInfo(json);
        // Camps.NULL means no camp could be assigned, and the request is refused.
        playerInfo.camp = MonoBehaviourSingleton<PhotonDataMgr>.inst.AllocateCamp(playerInfo.photonId);

        if (playerInfo.camp == Camps.NULL) {
            queueToJoinRoom = false;
            if (!isRobot) {
                ServerKickOutPlayer(photonPlayer.ID);
            }
            return;
        }

        if (!isRobot) {
            MonoBehaviourSingleton<PhotonDataMgr>.inst.AddRealyPlayerInfo(playerInfo);
            RPCToAll("OnAllowPlayerJoinRoom", photonPlayer, MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllRealyPlayerInfoJsonString(), MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllVirtualPlayerInfoJsonString(), MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCampsJsonString());
        }
        else {
            Debug.Log("OnVirtualRequestJoinRoom");
            MonoBehaviourSingleton<PhotonDataMgr>.inst.AddVirtualPlayerInfo(playerInfo);
            RPCToAll("OnAllowVirtualPlayerJoinRoom", MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllVirtualPlayerInfoJsonString(), MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllCampsJsonString());
        }

        queueToJoinRoom = false;
        // The last seat closes and hides the room and starts the ready round.
        if (IsRoomFull()) {
            Debug.Log("Room is Full");
            SetRoom(false);
            RPCToAll("IsReadyToFight");
        }
    }

    /// <summary>
    /// Every other client receives this. Only the one whose ID matches, and that is still in a
    /// room, leaves and tells listeners it was kicked.
    /// </summary>
    [RPC]
    private void KickOutBySever(int photonId) {
        Debug.Log("PhotonId:" + photonId + "  PhotonNetwork.player.ID:" + PhotonNetwork.player.ID);
        if (PhotonNetwork.inRoom && PhotonNetwork.player.ID == photonId) {
            Debug.Log("be kickout");

            Messenger.Broadcast("BeKickout");
            MonoSingleton<PhotonMatchingManager>.inst.LeftRoom();
        }
    }

    /// <summary>
    /// Runs on every camp member. The room closes and the status moves to Matching before the
    /// countdown to the shared start time begins.
    /// </summary>
    [RPC]
    private void Fight(double starttime) {
        Debug.Log("Fight");
        MonoSingleton<PVPReputationRecordManager>.inst.Record(-10);
        gameStartTime = starttime;
        SetRoom(false);
        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetRoomStatus(RoomStatus.Matching);
        StartCoroutine(LoadLevel());
    }
}
