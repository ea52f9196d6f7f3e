/*
 * Drives PvP matchmaking and battles through Photon against a loopback cloud and scripted loopback
 * peers. Pvp prepares the profile and mode and records the level-load and player-info messages.
 * Join and Battle wait for the granted room place and for the loaded battle. BobsRoom creates a
 * room whose custom properties the lobby filter matches against. The tests cover room creation and
 * robot filling, offline fallback, join requests, master-client handover, the battle's network
 * plane copies, the clock-ended draw, and region selection by ping.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
    const string AppId = "YOUR_PHOTON_APP_ID";
    /// <summary>
    /// Room names end with "-" plus this version, and the peers connect with it too.
    /// </summary>
    const string Version = "pvp-1autoJoinRoom";
    static readonly TypedLobby Lobby = new TypedLobby("myLobby", LobbyType.SqlLobby);

    string loaded;
    int infoUpdates;

    static LoopbackCloud Cloud()
    {
        // Starts the loopback cloud at the American region address on port 5055.
        return LoopbackCloud.Start(ServerSettings.FindServerAddressForRegion(CloudServerRegion.American), 5055, 40);
    }

    PhotonMatchingManager Pvp(GameModes mode)
    {
        UserProfile.inst.UserAlias = "Ace";
        // Both VS point totals are zeroed, so the matchmaking area values come from the same
        // starting score every time.
        UserProfile.inst.VSPoint = 0;
        UserProfile.inst.SeasonVSPoint = 0;
        UserProfile.inst.OwnerPlanes = "[\"F-16\"]";
        MonoSingleton<BeforeGameInfo>.inst.PvpMode = true;
        MonoSingleton<BeforeGameInfo>.inst.GameMode = mode;
        // loaded receives the level name when the match is about to load the battle; infoUpdates
        // counts broadcasts of the player list.
        Messenger<string>.AddListener("PreLoadLevel", level => loaded = level);
        Messenger.AddListener("PlayerInfoUpdate", () => infoUpdates++);
        return MonoSingleton<PhotonMatchingManager>.inst;
    }

    static PhotonDataMgr Data
    {
        get { return MonoBehaviourSingleton<PhotonDataMgr>.inst; }
    }

    /// <summary>Connects and waits until this player is granted a place in a room.</summary>
    void Join(PhotonMatchingManager matching)
    {
        Assert.True(matching.ConnectToServer(true));
        // Being in a room is not enough: the master client must also have accepted this player
        // into its list.
        Assert.True(Engine.RunUntil(() => PhotonNetwork.inRoom && Data.IsRealyPlayer(PhotonNetwork.player.ID.ToString()), 100));
    }

    static Room BobsRoom(LoopbackPeer bob, int mode, int lowArea, int highArea, int version)
    {
        // Two players per room. C0 is the mode, C1 and C2 are the low and high area, and C3 is the
        // version; these are listed for the lobby so the SQL filter can test them.
        RoomOptions options = new RoomOptions
        {
            maxPlayers = 2,
            customRoomProperties = new Hashtable { { "C0", mode }, { "C1", lowArea }, { "C2", highArea }, { "C3", version }, { "terrain", "HD" },
                { "alias", "Bob" }, { "avatar", "2" }, { "level", "9" } },
            customRoomPropertiesForLobby = new[] { "C0", "C1", "C2", "C3", "alias", "avatar", "level" }
        };
        // The "1-" prefix with the shared version gives a room name that the lobby search can
        // find.
        return bob.CreateRoom("1-" + Version, options, Lobby);
    }

    [Fact]
    public void MatchmakingCreatesARoomRobotsJoinAndTheFightLoadsTheBattle()
    {
        Cloud();
        PhotonMatchingManager matching = Pvp(GameModes.PHOTON_VER_1V1);

        Assert.True(matching.ConnectToServer(true));
        // With no other player present, the room fills with robots and reaches Matching.
        Assert.True(Engine.RunUntil(() => Data.GetRoomStatus() == RoomStatus.Matching, 1500));
        float fight = Time.time;
        Assert.True(Engine.RunUntil(() => loaded != null, 300));

        Room room = PhotonNetwork.room;
        Assert.EndsWith("-" + Version, room.name);
        // The room carries mode 5 in C0 and version 2 in C3, and it is closed once full.
        Assert.Equal(5, room.customProperties["C0"]);
        Assert.Equal(2, room.customProperties["C3"]);
        Assert.False(room.open);
        Assert.Single(Data.GetAllVirtualPlayerInfo());
        // The single robot belongs to the other camp from this player.
        Assert.NotEqual(Data.GetMyPlayerCamp(), Data.GetAllVirtualPlayerInfo()[0].camp);
        Assert.True(infoUpdates >= 2);
        Assert.Equal("Level4", loaded);
        // The battle loads 6 to 6.1 seconds after Matching starts.
        Assert.InRange(Time.time - fight, 6f, 6.1f);
    }

    [Fact]
    public void WithTheServerStoppedTheMatchIsPlayedOfflineAgainstRobots()
    {
        // No loopback cloud is started here, so the connection fails and the manager falls back to
        // offline play.
        PhotonMatchingManager matching = Pvp(GameModes.PHOTON_VER_2V2);

        Assert.True(matching.ConnectToServer(true));
        Assert.True(Engine.RunUntil(() => loaded != null, 2000));

        Assert.True(PhotonNetwork.offlineMode);
        Assert.True(matching.isOfflineMode);
        Assert.Null(PhotonNetwork.room);
        // A 2v2 match offline adds three robots, which makes four camp entries including this
        // player.
        Assert.Equal(3, Data.GetAllVirtualPlayerInfo().Count);
        Assert.Equal(4, Data.GetAllCampsCount());
        Assert.Equal("Level4", loaded);
    }

    [Fact]
    public void ServerEvent11ShowsTheCheatWarning()
    {
        LoopbackCloud cloud = Cloud();
        Join(Pvp(GameModes.PHOTON_VER_1V1));

        // Event code 11 arrives from the server with no parameters.
        cloud.RaiseEvent(11, new Dictionary<byte, object>());
        Frames(3);

        ConfirmDialogPage dialog = Object.FindObjectOfType<ConfirmDialogPage>();
        Assert.Equal(LanguageManager.inst.GetValue("CheatDetected"), dialog.Message);
    }

    [Theory]
    [InlineData(GameModes.PHOTON_VER_1V1, 1)]
    [InlineData(GameModes.PHOTON_VER_2V2, 3)]
    public void AFullRoomClosesAndStartsTheHandshake(GameModes mode, int robots)
    {
        Cloud();
        PhotonMatchingManager matching = Pvp(mode);
        Join(matching);

        // For 1v1 (one robot) the loop adds none; for 2v2 it adds two, so one place is still free
        // afterwards.
        for (int i = 1; i < robots; i++)
        {
            matching.AddVirtualPlayer();
            Frames(1);
        }
        Assert.True(PhotonNetwork.room.open);
        Assert.Equal(RoomStatus.Waiting, Data.GetRoomStatus());

        // The last free place is filled, which closes the room, hides it and starts Matching.
        matching.AddVirtualPlayer();

        Assert.False(PhotonNetwork.room.open);
        Assert.False(PhotonNetwork.room.visible);
        Assert.Equal(RoomStatus.Matching, Data.GetRoomStatus());
    }

    [Fact]
    public void AJoinRequestOfAPlayerOutsideThePlayerListIsRefused()
    {
        LoopbackCloud cloud = Cloud();
        PhotonMatchingManager matching = Pvp(GameModes.PHOTON_VER_1V1);
        Join(matching);
        PhotonView view = matching.GetComponent<PhotonView>();
        // Player id 7 was never in the room, so the master refuses the request and the room stays
        // open.
        string json = new PlayerInfo("7", "7", "Eve", "", "", "", "1", "F-16", "F-16", "F-16", "", "", "", 0, 0, 1, null, null, null).ToString();

        view.RPC("OnRequestJoinRoom", PhotonTargets.MasterClient, new PhotonPlayer(false, 7, "Eve"), json, false);

        Assert.Equal(1, Data.GetRealyPlayerCount());
        Assert.True(PhotonNetwork.room.open);

        // A real second peer joins, so its request passes the player-list check.
        LoopbackPeer bob = new LoopbackPeer(cloud, AppId, Version, "Bob");
        bob.JoinRoom(PhotonNetwork.room.name);
        Frames(3);
        json = new PlayerInfo("8", bob.player.ID.ToString(), "Bob", "", "", "", "1", "F-16", "F-16", "F-16", "", "", "", 0, 0, 1, null, null, null).ToString();
        view.RPC("OnRequestJoinRoom", PhotonTargets.MasterClient, bob.player, json, false);

        // The second real player fills the 1v1 room, which closes it.
        Assert.Equal(2, Data.GetRealyPlayerCount());
        Assert.False(PhotonNetwork.room.open);
    }

    [Fact]
    public void TheNewMasterClientRepublishesTheRoom()
    {
        LoopbackCloud cloud = Cloud();
        LoopbackPeer bob = new LoopbackPeer(cloud, AppId, Version, "Bob");
        // The other peer's room has mode 5, area 1–3 and version 2, and this client joins it as a
        // non-master.
        Room room = BobsRoom(bob, 5, 1, 3, 2);
        PhotonMatchingManager matching = Pvp(GameModes.PHOTON_VER_1V1);
        Assert.True(matching.ConnectToServer(true));
        Assert.True(Engine.RunUntil(() => PhotonNetwork.inRoom, 100));
        Assert.False(PhotonNetwork.isMasterClient);

        bob.LeaveRoom();
        // After the owner leaves, this client becomes master and accepts itself into the player
        // list.
        Assert.True(Engine.RunUntil(() => Data.IsRealyPlayer(PhotonNetwork.player.ID.ToString()), 100));

        Assert.True(PhotonNetwork.isMasterClient);
        RoomInfo listed = cloud.Rooms(AppId, Version, Lobby)[0];
        Assert.Equal(room.name, listed.name);
        // The room is republished with this player's alias and this player's own high area of 2,
        // replacing the 3.
        Assert.Equal("Ace", listed.customProperties["alias"]);
        Assert.Equal(2, listed.customProperties["C2"]);
    }

    [Theory]
    [InlineData(5, 1, 2, 2, true)]
    [InlineData(5, 2, 3, 2, false)]
    [InlineData(5, 1, 2, 1, false)]
    [InlineData(6, 1, 2, 2, false)]
    public void TheLobbyFilterMatchesOnlyRoomsOfTheModeAreaAndVersion(int mode, int lowArea, int highArea, int version, bool joins)
    {
        LoopbackPeer bob = new LoopbackPeer(Cloud(), AppId, Version, "Bob");
        Room room = BobsRoom(bob, mode, lowArea, highArea, version);
        Assert.True(Pvp(GameModes.PHOTON_VER_1V1).ConnectToServer(true));

        Assert.True(Engine.RunUntil(() => PhotonNetwork.inRoom, 100));

        Assert.Equal(joins, PhotonNetwork.room == room);
    }

    /// <summary>Waits until the match's Fight has loaded the battle: its PvP controller, this player's plane, the loading scene gone.</summary>
    static PvpController Battle()
    {
        // Level3 appears only while the battle is loading, so its absence marks the load as
        // finished.
        Assert.True(Engine.RunUntil(() => PvpController.Exist && MonoBehaviourSingleton<GameInfo>.inst.Player != null && !Object.FindObjectOfType<Level3>(), 2000));
        return PvpController.Inst;
    }

    [Fact]
    public void TheBattleBuildsEachPlayersPlaneAndEndsWonWhenTheOnlyOpponentLeaves()
    {
        LoopbackCloud cloud = Cloud();
        PhotonMatchingManager matching = Pvp(GameModes.PHOTON_VER_1V1);
        Join(matching);
        LoopbackPeer bob = new LoopbackPeer(cloud, AppId, Version, "Bob");
        bob.JoinRoom(PhotonNetwork.room.name);
        Frames(3);
        PhotonView view = matching.GetComponent<PhotonView>();
        PlayerInfo bobInfo = new PlayerInfo("8", bob.player.ID.ToString(), "Bob", "", "", "", "1", "Su-27", "F-16", "F-16", "AGUN", "STDM", "STGM", 0, 0, 1, null, null, null);
        // The peer's first view id is its player id times MAX_VIEW_IDS plus 1.
        bobInfo.viewID = bob.player.ID * PhotonNetwork.MAX_VIEW_IDS + 1;
        view.RPC("OnRequestJoinRoom", PhotonTargets.MasterClient, bob.player, bobInfo.ToString(), false);
        // ReadyToFight from the only other player starts the fight.
        view.RPC("ReadyToFight", PhotonTargets.MasterClient, bob.player);
        PvpController pvp = Battle();

        // The copy of the remote plane is named after that player's info id and tagged Enemy, and
        // it uses the view id that was sent.
        GameObject copy = GameObject.Find("8");
        Assert.Equal(bob.player.ID.ToString(), copy.GetComponent<SynPlaneAction>().realityPhotonID);
        Assert.Equal(bobInfo.viewID, copy.GetComponent<PhotonView>().viewID);
        Assert.Equal("Enemy", copy.tag);
        Assert.True(MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<PhotonView>().isMine);

        bob.LeaveRoom();
        Frames(5);

        // When the only opponent leaves, the fight ends as a win, the win is recorded, and the
        // copy is destroyed.
        Assert.False(pvp.IsFighting);
        Assert.Equal(PvpResult.Win, pvp.Result);
        Assert.True(PVPFightRecordMgr.Inst.GetRecord().isWin);
        Assert.True(copy == null);
    }

    [Theory]
    [InlineData(GameModes.PHOTON_VER_1V1, 150)]
    [InlineData(GameModes.PHOTON_VER_2V2, 180)]
    public void OfflineAPauseRecordsAForfeitAndTheClockEndsTheFightAtTheModesLength(GameModes mode, int seconds)
    {
        Input.acceleration = new Vector3(0f, 0f, -1f);
        Assert.True(Pvp(mode).ConnectToServer(true));
        PvpController pvp = Battle();
        // Offline, the robots fill the mode's full player count, one unit each.
        Assert.Equal(PhotonMatchingManager.GetMaxPlayerCount(mode), Object.FindObjectsOfType<UnitManager>().Length);
        // Disabling the AI stops every kill, so only the clock can end the fight.
        foreach (AIControl ai in Object.FindObjectsOfType<AIControl>()) ai.enabled = false;

        Engine.Pause(true);
        // Pausing mid-fight is recorded as an escape before play resumes.
        Assert.True(PVPFightRecordMgr.Inst.GetRecord().isEscape);
        Engine.Pause(false);

        // The fight outlasts its length minus 2 seconds and ends within 4 seconds more, as a draw
        // (Planish) at exactly the mode's length.
        Assert.False(Engine.RunUntil(() => !pvp.IsFighting, (seconds - 2) * 30));
        Assert.True(Engine.RunUntil(() => !pvp.IsFighting, 4 * 30));
        Assert.Equal(PvpResult.Planish, pvp.Result);
        Assert.Equal(seconds, FightTimeMgr.Inst.GameTime, 0);
    }

    static int Spawned(string pool)
    {
        return MonoSingleton<PoolManager>.inst.Pools[pool].SpawnedCount;
    }

    [Fact]
    public void TheCopyOfAPlaneOnTheOtherPeerActsOnItsRpcsAndSendsItsHitsBack()
    {
        LoopbackCloud cloud = Cloud();
        PhotonNetwork.ConnectToMaster(cloud.address, 5055, AppId, Version);
        Assert.True(Engine.RunUntil(() => PhotonNetwork.connectionState == ConnectionState.Connected, 30));
        // This client hosts a two-player room named "duel", and the second peer joins it.
        PhotonNetwork.CreateRoom("duel", new RoomOptions { maxPlayers = 2 }, null);
        Assert.True(Engine.RunUntil(() => PhotonNetwork.inRoom, 30));
        LoopbackPeer bob = new LoopbackPeer(cloud, AppId, Version, "Bob");
        bob.JoinRoom("duel");
        Input.acceleration = new Vector3(0f, 0f, -1f);
        Engine.LoadScene("Level4");
        GameObject player = MonoBehaviourSingleton<GameInfo>.inst.Player;
        PlayerPlaneAction action = player.GetComponent<PlayerPlaneAction>();
        int viewId = PhotonNetwork.AllocateViewID();
        // This player's plane and its copy on the other peer share one view id, so RPCs from the
        // plane reach the copy.
        player.AddComponent<PhotonView>().viewID = viewId;
        // This player's plane as Bob's peer shows it.
        PlayerInfo info = new PlayerInfo("F-16", player.transform.position + new Vector3(0f, 0f, -600f), Quaternion.identity)
            { id = "AceOnBob", photonId = PhotonNetwork.player.ID.ToString(), camp = Camps.Red, HP = 300.05f, OriginalHP = 300.05f };
        GameObject copy = GameObjectCreator.CreatePlayerPlane(ref info, false);
        copy.AddComponent<PhotonView>().viewID = viewId;
        bob.Hold(copy);
        SynPlaneAction syn = copy.GetComponent<SynPlaneAction>();
        UnitPos pos = new UnitPos { specificType = SpecificType.Planes, planeAttrType = NpcPlaneAttrType.Normal, grade = 1, isTarget = true, camp = Camps.Red,
            position = player.transform.position + new Vector3(0f, 0f, 1000f), rotation = player.transform.rotation };
        GameObject enemy = GameObjectCreator.CreateUnit(pos);
        enemy.GetComponent<AIControl>().enabled = false;
        // Counts the bullets fired by the copy, identified by its name.
        System.Func<int> copyShells = () => Object.FindObjectsOfType<BulletMove>().Count(b => b.damageName == copy.name);
        Frames(1);

        Messenger<bool>.Broadcast("CannonPress", true);
        Assert.True(Engine.RunUntil(() => copyShells() > 0, 10));
        Messenger<bool>.Broadcast("CannonPress", false);
        // Forty-five frames after release, the copy's shells are gone.
        Frames(45);
        Assert.Equal(0, copyShells());

        Assert.True(Engine.RunUntil(() => action.LockedTarget == enemy.transform, 65));
        Messenger.Broadcast("MissileFire1");
        Frames(3);
        Assert.Equal(1, Spawned("MissilePool"));
        // The missile spawns locally and then again through the copy, which makes 2 in the pool.
        Assert.True(Engine.RunUntil(() => Spawned("MissilePool") == 2, 5));

        Messenger.Broadcast("FlameTracer");
        Assert.True(Engine.RunUntil(() => Spawned("FlameTracerPool") == 2, 5));

        action.ApplyDamage("Bob", 50f, DamageSource.Missile);
        // 300.05 − 50 = 250.05 must reach the copy.
        Assert.True(Engine.RunUntil(() => syn.planeProperty.HP < 251f, 5));
        syn.ApplyDamage("Bob", 30f, DamageSource.Cannon);
        // A hit on the copy is sent back to the plane, and 250.05 − 30 = 220.05 then shows on
        // both.
        Assert.True(Engine.RunUntil(() => action.planeProperty.HP < 221f && syn.planeProperty.HP < 221f, 10));
        Assert.Equal(220.05f, action.planeProperty.HP, 2);

        action.planeProperty.armorRecoverPerSec = 10f;
        // With armor recovering 10 per second, the copy rises above 225 within 90 frames.
        Assert.True(Engine.RunUntil(() => syn.planeProperty.HP > 225f, 90));

        action.ApplyDamage("Bob", 1000f, DamageSource.Missile);
        // Damage of 1000 destroys the plane, and its copy is destroyed with it.
        Assert.True(Engine.RunUntil(() => copy == null, 10));
    }

    [Fact]
    public void TheRegionPageSortsRegionsByPingAndPickingOneChangesTheServer()
    {
        string american = ServerSettings.FindServerAddressForRegion(CloudServerRegion.American);
        LoopbackCloud.Start(american, 5055, 150);
        // China is given the lower of the two values, so it sorts ahead of America.
        LoopbackCloud.Start(ServerSettings.FindServerAddressForRegion(CloudServerRegion.China), 5055, 40);
        PhotonServerPageLogic page = (PhotonServerPageLogic)MonoSingleton<PageController>.inst.ShowPopPage("PhotonServerPage", null);
        PhotonServerModel model = (PhotonServerModel)page.View.GetContext();

        // The page waits until pinging has finished and the first entry is selected.
        Assert.True(Engine.RunUntil(() => !MyPingManager.Running() && model.Table.GetItem(0).Selected, 100));
        Assert.Equal("China", model.Table.GetItem(0).ItemName);
        Assert.Equal("America", model.Table.GetItem(1).ItemName);

        model.Table.GetItem(1).Click();
        ConfirmDialogPage dialog = Object.FindObjectOfType<ConfirmDialogPage>();
        // Picking the region with the higher ping asks for confirmation first.
        Assert.Equal(LanguageManager.inst.GetValue("PhotonBadPingWarnning"), dialog.Message);
        dialog.OnTapOk();

        // Confirming changes the matching server, and later connections use that address.
        Assert.Equal(american, MonoSingleton<PhotonMatchingManager>.inst.ServerAddress);
        Assert.True(model.Table.GetItem(1).Selected);
        Assert.True(Pvp(GameModes.PHOTON_VER_1V1).ConnectToServer(true));
        Assert.True(Engine.RunUntil(() => PhotonNetwork.inRoom, 100));
        Assert.Equal(american, PhotonNetwork.ServerAddress);
    }
}
