using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
    const string AppId = "YOUR_PHOTON_APP_ID";
    const string Version = "pvp-1autoJoinRoom";
    static readonly TypedLobby Lobby = new TypedLobby("myLobby", LobbyType.SqlLobby);

    string loaded;
    int infoUpdates;

    static LoopbackCloud Cloud()
    {
        return LoopbackCloud.Start(ServerSettings.FindServerAddressForRegion(CloudServerRegion.American), 5055, 40);
    }

    PhotonMatchingManager Pvp(GameModes mode)
    {
        UserProfile.inst.UserAlias = "Ace";
        UserProfile.inst.VSPoint = 0;
        UserProfile.inst.SeasonVSPoint = 0;
        MonoSingleton<BeforeGameInfo>.inst.PvpMode = true;
        MonoSingleton<BeforeGameInfo>.inst.GameMode = mode;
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
        Assert.True(Engine.RunUntil(() => PhotonNetwork.inRoom && Data.IsRealyPlayer(PhotonNetwork.player.ID.ToString()), 100));
    }

    static Room BobsRoom(LoopbackPeer bob, int mode, int lowArea, int highArea, int version)
    {
        RoomOptions options = new RoomOptions
        {
            maxPlayers = 2,
            customRoomProperties = new Hashtable { { "C0", mode }, { "C1", lowArea }, { "C2", highArea }, { "C3", version }, { "terrain", "HD" },
                { "alias", "Bob" }, { "avatar", "2" }, { "level", "9" } },
            customRoomPropertiesForLobby = new[] { "C0", "C1", "C2", "C3", "alias", "avatar", "level" }
        };
        return bob.CreateRoom("1-" + Version, options, Lobby);
    }

    [Fact]
    public void MatchmakingCreatesARoomRobotsJoinAndTheFightLoadsTheBattle()
    {
        Cloud();
        PhotonMatchingManager matching = Pvp(GameModes.PHOTON_VER_1V1);

        Assert.True(matching.ConnectToServer(true));
        Assert.True(Engine.RunUntil(() => Data.GetRoomStatus() == RoomStatus.Matching, 1500));
        float fight = Time.time;
        Assert.True(Engine.RunUntil(() => loaded != null, 300));

        Room room = PhotonNetwork.room;
        Assert.EndsWith("-" + Version, room.name);
        Assert.Equal(5, room.customProperties["C0"]);
        Assert.Equal(2, room.customProperties["C3"]);
        Assert.False(room.open);
        Assert.Single(Data.GetAllVirtualPlayerInfo());
        Assert.NotEqual(Data.GetMyPlayerCamp(), Data.GetAllVirtualPlayerInfo()[0].camp);
        Assert.True(infoUpdates >= 2);
        Assert.Equal("Level4", loaded);
        Assert.InRange(Time.time - fight, 6f, 6.1f);
    }

    [Fact]
    public void WithTheServerStoppedTheMatchIsPlayedOfflineAgainstRobots()
    {
        PhotonMatchingManager matching = Pvp(GameModes.PHOTON_VER_2V2);

        Assert.True(matching.ConnectToServer(true));
        Assert.True(Engine.RunUntil(() => loaded != null, 2000));

        Assert.True(PhotonNetwork.offlineMode);
        Assert.True(matching.isOfflineMode);
        Assert.Null(PhotonNetwork.room);
        Assert.Equal(3, Data.GetAllVirtualPlayerInfo().Count);
        Assert.Equal(4, Data.GetAllCampsCount());
        Assert.Equal("Level4", loaded);
    }

    [Fact]
    public void ServerEvent11ShowsTheCheatWarning()
    {
        LoopbackCloud cloud = Cloud();
        Join(Pvp(GameModes.PHOTON_VER_1V1));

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

        for (int i = 1; i < robots; i++)
        {
            matching.AddVirtualPlayer();
            Frames(1);
        }
        Assert.True(PhotonNetwork.room.open);
        Assert.Equal(RoomStatus.Waiting, Data.GetRoomStatus());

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
        string json = new PlayerInfo("7", "7", "Eve", "", "", "", "1", "F-16", "F-16", "F-16", "", "", "", 0, 0, 1, null, null, null).ToString();

        view.RPC("OnRequestJoinRoom", PhotonTargets.MasterClient, new PhotonPlayer(false, 7, "Eve"), json, false);

        Assert.Equal(1, Data.GetRealyPlayerCount());
        Assert.True(PhotonNetwork.room.open);

        LoopbackPeer bob = new LoopbackPeer(cloud, AppId, Version, "Bob");
        bob.JoinRoom(PhotonNetwork.room.name);
        Frames(3);
        json = new PlayerInfo("8", bob.player.ID.ToString(), "Bob", "", "", "", "1", "F-16", "F-16", "F-16", "", "", "", 0, 0, 1, null, null, null).ToString();
        view.RPC("OnRequestJoinRoom", PhotonTargets.MasterClient, bob.player, json, false);

        Assert.Equal(2, Data.GetRealyPlayerCount());
        Assert.False(PhotonNetwork.room.open);
    }

    [Fact]
    public void TheNewMasterClientRepublishesTheRoom()
    {
        LoopbackCloud cloud = Cloud();
        LoopbackPeer bob = new LoopbackPeer(cloud, AppId, Version, "Bob");
        Room room = BobsRoom(bob, 5, 1, 3, 2);
        PhotonMatchingManager matching = Pvp(GameModes.PHOTON_VER_1V1);
        Assert.True(matching.ConnectToServer(true));
        Assert.True(Engine.RunUntil(() => PhotonNetwork.inRoom, 100));
        Assert.False(PhotonNetwork.isMasterClient);

        bob.LeaveRoom();
        Assert.True(Engine.RunUntil(() => Data.IsRealyPlayer(PhotonNetwork.player.ID.ToString()), 100));

        Assert.True(PhotonNetwork.isMasterClient);
        RoomInfo listed = cloud.Rooms(AppId, Version, Lobby)[0];
        Assert.Equal(room.name, listed.name);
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

    [Fact]
    public void TheFightEndsWonWhenTheOnlyOpponentLeaves()
    {
        LoopbackCloud cloud = Cloud();
        PhotonMatchingManager matching = Pvp(GameModes.PHOTON_VER_1V1);
        Join(matching);
        LoopbackPeer bob = new LoopbackPeer(cloud, AppId, Version, "Bob");
        bob.JoinRoom(PhotonNetwork.room.name);
        Frames(3);
        PhotonView view = matching.GetComponent<PhotonView>();
        string json = new PlayerInfo("8", bob.player.ID.ToString(), "Bob", "", "", "", "1", "F-16", "F-16", "F-16", "", "", "", 0, 0, 1, null, null, null).ToString();
        view.RPC("OnRequestJoinRoom", PhotonTargets.MasterClient, bob.player, json, false);
        view.RPC("ReadyToFight", PhotonTargets.MasterClient, bob.player);
        Assert.Equal(RoomStatus.Matching, Data.GetRoomStatus());
        PvpController pvp = new GameObject("PvpController").AddComponent<PvpController>();
        Frames(2);

        bob.LeaveRoom();
        Frames(5);

        Assert.False(pvp.IsFighting);
        Assert.Equal(PvpResult.Win, pvp.Result);
        Assert.True(PVPFightRecordMgr.Inst.GetRecord().isWin);
    }

    [Fact]
    public void PausingDuringTheFightRecordsAForfeit()
    {
        new GameObject("PvpController").AddComponent<PvpController>();
        new GameObject("EscapeMonitor").AddComponent<EscapeMonitor>();
        Frames(2);

        Engine.Pause(true);

        PVPFightRecord record = PVPFightRecordMgr.Inst.GetRecord();
        Assert.True(record.isEscape);
        Assert.False(record.isWin);
    }

    [Theory]
    [InlineData(GameModes.PHOTON_VER_1V1, 150)]
    [InlineData(GameModes.PHOTON_VER_2V2, 180)]
    public void TheFightClockEndsTheFightAtTheModesLength(GameModes mode, int seconds)
    {
        MonoSingleton<BeforeGameInfo>.inst.GameMode = mode;
        PvpController pvp = new GameObject("PvpController").AddComponent<PvpController>();

        Assert.False(Engine.RunUntil(() => !pvp.IsFighting, (seconds - 2) * 30));
        Assert.True(Engine.RunUntil(() => !pvp.IsFighting, 4 * 30));

        Assert.Equal(PvpResult.Planish, pvp.Result);
        Assert.Equal(seconds, FightTimeMgr.Inst.GameTime, 0);
    }
}
