/*
 * Starts the game's scenes and startup components against a local game server. It checks what a
 * login, the server's answers and each level leave in the profile, records, screen settings and
 * log. The constructor clears the SDK and social-check flags, signs out of Play Games and drops
 * the user and device ids before fetching the account, so each test begins as a player who has
 * never logged in. LogIn sends the channel login straight through Client and waits for the profile
 * update it brings. Tests that seed account.Profile do so before calling it or loading Level1.
 */
using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>Each test has a game server stand-in of its own (on a free port, the game pointed at it by GAME_SERVER_URL)
/// and plays a new player there.</summary>
public class StartupTests : ServerTest
{
    /// <summary>
    /// Server-side record of the player; its Profile entries are what the game receives at login.
    /// </summary>
    readonly LocalGameServer.Account account;

    public StartupTests()
    {
        SDKInit.inited = false;
        SocialAccountChecker.isChecked = false;
        // Signing out keeps a Play Games session from an earlier test from counting as signed in.
        Prime31.PlayGameServices.signOut();
        Identifys.UserId = null;
        Identifys.DeviceId = null;
        account = server.GetAccount(Identifys.UserId);
    }

    void LogIn()
    {
        bool updated = false;
        Callback onUpdate = () => updated = true;
        // The listener goes on before the request so an early answer is not missed, and comes off
        // afterwards so it cannot fire in later steps.
        Messenger.AddListener("UserProfileUpdated", onUpdate);
        // Signs with the game's own public key; LoginWithAnotherSigningKeyIsRefused checks that
        // another key gets no profile.
        MonoSingleton<Client>.inst.RequestWithoutMask("LoginWithChannel", MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId(), "English", Signature.GetPublicKey());
        Assert.True(Engine.RunUntil(() => updated, 60));
        Messenger.RemoveListener("UserProfileUpdated", onUpdate);
    }

    [Fact]
    public void SdkInitSetsUpTheSocialServiceAndReportsInited()
    {
        Host.Scenes.Place<SDKInit>("SDKInit", null);
        // Two frames for SDKInit to set up the social manager and flag itself inited.
        Frames(2);

        Assert.True(SDKInit.inited);
        Assert.Contains("SDK Init", Logs);
        Assert.True(MonoSingleton<GooglePlaySocialManager>.Exist());
    }

    [Fact]
    public void Level1LogsInFillsTheProfileAndLoadsLevel2()
    {
        // Unlike NewPlayerIsSentToTheTutorialBattle, the tutorial stage is seeded here, so Level1
        // goes on to Level2. Exp 350 must come out as level 3, and the missile group gives STDM 20
        // shots.
        account.Profile["TutorialStage"] = "[0]";
        account.Profile["Exp"] = "350";
        account.Profile["MissileGr"] = "{\"Missile\": {\"active\": \"STDM\", \"amount\": {\"STDM\": 20}}}";
        Engine.LoadScene("Level1");

        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level2", 600));
        Assert.Equal(account.Profile["UserAlias"], UserProfile.inst.UserAlias);
        Assert.Equal(1000, UserProfile.inst.Gold);
        Assert.Equal(3, UserProfile.inst.Level);
        Assert.Equal(20, MissileRecordMgr.Inst.GetAmountLeft(MissileRecordMgr.Inst.GetActiveWeapon()));
        // Server time must have come from the login and lie within a minute of the wall clock.
        Assert.InRange(MonoBehaviourSingleton<TimeManager>.inst.ServerTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -60, 60);
    }

    [Fact]
    public void AnswerCallsRunInOrderAndTheProfileUpdateIsBroadcastOnce()
    {
        int updates = 0;
        Messenger.AddListener("UserProfileUpdated", () => updates++);

        // One batch, handled in order: the clock is set to 1000; a profile update sets Diamond to
        // -5, the alias and a field the profile lacks; then an rpc no handler knows.
        MonoSingleton<Server>.inst.Dispatch("Test", "[{\"rpc\": \"ResetServerTime\", \"data\": \"1000\"},"
            + "{\"rpc\": \"UpdateUserProfile\", \"data\": \"{\\\"Diamond\\\": \\\"-5\\\", \\\"UserAlias\\\": \\\"Ace\\\", \\\"NoSuchField\\\": \\\"1\\\"}\"},"
            + "{\"rpc\": \"NoSuchRpc\"}]");

        // One broadcast for the whole batch. Diamond -5 ends as 0, the unknown field doesn't stop
        // the alias being set, and the unknown rpc is only logged.
        Assert.Equal(1, updates);
        Assert.Equal(0, UserProfile.inst.Diamond);
        Assert.Equal("Ace", UserProfile.inst.UserAlias);
        // The upper bound of 1001 allows the clock to move on by a second after the reset.
        Assert.InRange(MonoBehaviourSingleton<TimeManager>.inst.ServerTime, 1000, 1001);
        Assert.Contains("Error: Unknown rpc NoSuchRpc", Logs);
    }

    [Fact]
    public void LoginWithAnotherSigningKeyIsRefused()
    {
        int updates = 0;
        Messenger.AddListener("UserProfileUpdated", () => updates++);

        // Signed with a key other than the game's own: the server answers with a refusal dialog
        // and sends no profile update.
        MonoSingleton<Client>.inst.RequestWithoutMask("LoginWithChannel", "GooglePlay", "English", "00ff");
        Assert.True(Engine.RunUntil(() => MonoSingleton<PageController>.inst.IsShown("DialogPage"), 60));

        Assert.Equal(0, updates);
        Assert.Equal(MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LoginRefused"), MonoSingleton<PageController>.inst.GetPage("DialogPage").GetComponent<DialogPage>().Message);
    }

    [Fact]
    public void NewPlayerIsSentToTheTutorialBattle()
    {
        bool level3 = false;
        // Level3 is swapped for a flag, so the load is seen without running that scene.
        Engine.Scenes["Level3"] = () => level3 = true;
        Engine.LoadScene("Level1");

        Assert.True(Engine.RunUntil(() => level3, 600));
        Assert.Contains("Warning: fresh user ,learn how to fight now!", Logs);
        Assert.True(TutorialMgr.Inst.IsWork);
        Assert.Equal(GameModes.TUTORIAL, MonoSingleton<BeforeGameInfo>.inst.GameMode);
        // After the tutorial battle the game goes on to Level4.
        Assert.Equal("Level4", VL.Utils.NextLevel);
    }

    [Fact]
    public void Level2ShowsTheMainPageJoinsVoiceChatAndPostsTheReputationRecord()
    {
        account.Profile["TutorialStage"] = "[0]";
        // An unreceived daily bonus on day 2 makes DailyBonusPage open over the main page.
        account.Profile["DailyBonus"] = "{\"days\": 2, \"received\": false}";
        LogIn();
        SocialAccountChecker.isChecked = true;
        // A -10 reputation record is kept before Level2 loads, and the test waits until Level2 has
        // posted it and reputation reads 90.
        MonoSingleton<PVPReputationRecordManager>.inst.Record(-10);

        Engine.LoadScene("Level2");
        Assert.True(Engine.RunUntil(() => ReputationManager.inst.ReputationValue == 90, 60));

        Assert.True(MonoSingleton<PageController>.inst.IsMainPageActive);
        Assert.True(MonoSingleton<PageController>.inst.IsShown("DailyBonusPage"));
        Assert.Contains("AVChat joined: World", Logs);
    }

    [Theory]
    [InlineData("Ace<>!!", "Ace")]
    [InlineData("gm_Falcon", "**_Falcon")]
    [InlineData("Viper", "Viper")]
    public void Level2FixesAnAliasTheFilterChanges(string alias, string expected)
    {
        // Each alias goes through the filter in Level2: "Ace<>!!" loses its symbols, the "gm"
        // prefix is masked, and "Viper" is kept. The fixed alias must also be written back to the
        // server account.
        account.Profile["TutorialStage"] = "[0]";
        account.Profile["UserAlias"] = alias;
        LogIn();
        SocialAccountChecker.isChecked = true;

        Engine.LoadScene("Level2");
        // 90 frames for the fix to reach the server.
        Frames(90);

        Assert.Equal(expected, UserProfile.inst.UserAlias);
        Assert.Equal(expected, account.Profile["UserAlias"]);
    }

    [Theory]
    [InlineData(599f, false)]
    [InlineData(601f, true)]
    public void Level2AsksForTheServerTimeAfterLongInTheBackground(float seconds, bool asked)
    {
        // Placed disabled so its own start-up doesn't run and send requests of its own.
        Host.Scenes.Place<Level2>("Level2", null).enabled = false;
        bool reset = false;
        Messenger.AddListener("ResetServerTime", () => reset = true);
        float interval = Engine.FrameInterval;
        try
        {
            // While paused, a single frame of the given length passes, so the pause lasts 599 or
            // 601 seconds. The request is expected only for the longer one.
            Engine.Pause(true);
            Engine.FrameInterval = seconds;
            Frames(1);
            Engine.FrameInterval = interval;
            Engine.Pause(false);
            // The RunUntil result is ignored because in the 599 case it is expected to time out.
            Engine.RunUntil(() => reset, 30);
        }
        finally
        {
            // Restores the frame interval even if a step throws, so later tests run at the normal
            // pace.
            Engine.FrameInterval = interval;
        }

        Assert.Equal(asked, reset);
    }

    [Theory]
    [InlineData(Platform.GooglePlay, false, true)]
    [InlineData(Platform.AppStore, false, true)]
    [InlineData(Platform.Amazon, true, false)]
    [InlineData(Platform.Huawei, false, false)]
    public void SocialAccountCheckAsksTheServerOnlyOnSocialPlatformsForAnotherId(Platform platform, bool sameId, bool asked)
    {
        // Play Games and the App Store without the stored id are asked. Amazon with the id already
        // stored is not. Huawei is not checked at all.
        MonoSingleton<GameConfigManager>.inst.Config.currentPlatform = platform;
        LogIn();
        Prime31.PlayGameServices.authenticate();
        // When sameId is true, every platform id in the profile already holds the signed-in id.
        string id = sameId ? SocialManager.inst.GetUserId() : "";
        UserProfile.inst.GooglePlayId = UserProfile.inst.GameCenterId = UserProfile.inst.AmazonId = id;
        int updates = 0;
        Messenger.AddListener("UserProfileUpdated", () => updates++);

        Host.Scenes.Place<SocialAccountChecker>("Checker", null).Check();
        Frames(30);

        // isChecked stays false only when the server was asked, and then the one profile update
        // carries the social user id.
        Assert.Equal(!asked, SocialAccountChecker.isChecked);
        Assert.Equal(asked ? 1 : 0, updates);
        if (asked) Assert.Equal(SocialManager.inst.GetUserId(), UserProfile.inst.SocialUserId);
    }

    [Fact]
    public void SettingsAreKeptPerUserAndMusicSwitchIsBroadcast()
    {
        bool? music = null;
        Messenger<bool>.AddListener("SwitchMusic", on => music = on);
        LocalSettingManager settings = MonoSingleton<LocalSettingManager>.inst;

        // Turning music off broadcasts SwitchMusic with false.
        settings.MusicOn = false;
        Assert.Equal("English", settings.Language);
        string userId = Identifys.UserId;
        PlayerPrefs.Save();
        // Saving before Engine.Reset lets the settings be read back from PlayerPrefs under the
        // user id followed by _MusicOn, _SoundOn or _Language.
        Engine.Reset();

        Assert.False(music.Value);
        Assert.Equal(userId, PlayerPrefs.GetString("UserId"));
        // The defaults passed are the opposite of the expected values, so a missing key fails the
        // check.
        Assert.Equal(0, PlayerPrefs.GetInt(userId + "_MusicOn", 1));
        Assert.Equal(1, PlayerPrefs.GetInt(userId + "_SoundOn", 0));
        Assert.Equal("English", PlayerPrefs.GetString(userId + "_Language"));

        // The language the player chose moves along to the account the device becomes.
        settings = MonoSingleton<LocalSettingManager>.inst;
        settings.Language = "Chinese";
        settings.ChangeUserId("other");
        Assert.Equal("Chinese", PlayerPrefs.GetString("other_Language"));
        Assert.False(PlayerPrefs.HasKey(userId + "_Language"));
    }

    [Fact]
    public void Level3TakesTheGameToTheBattleAndBackToTheMenu()
    {
        MonoSingleton<BeforeGameInfo>.inst.TerrainName = TerrainNames.HD;
        // While Level4 loads, the Photon message queue must be paused and sleep disabled; once
        // Level4 is fully ready no Level3 object may remain.
        VL.Utils.LoadLevel("Level4");
        Assert.True(Engine.RunUntil(() => MonoSingleton<Level4>.Exist(), 120));
        Assert.False(PhotonNetwork.isMessageQueueRunning);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(Engine.RunUntil(() => MonoSingleton<Level4>.inst.LevelFullReady, 300));
        GameObject mainPart = GameObject.Find("HD").transform.Find("MainPart").gameObject;
        Assert.True(mainPart.activeSelf);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Level3>());

        VL.Utils.LoadLevel("Level2");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Level2", 300));
        // Going back to Level2 switches off the HD terrain's MainPart, frees the rotation and sets
        // 30 frames per second.
        Assert.False(mainPart.activeSelf);
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void Level4IsReadyOnceLevel3HasLoadedIt()
    {
        // Loaded directly, Level4 waits: five frames on it is still not ready, and only after
        // LevelFullLoaded is set does it become ready and record itself as the current level.
        Engine.LoadScene("Level4");
        Frames(1);
        Level4 level4 = MonoSingleton<Level4>.inst;
        Frames(5);
        Assert.False(level4.LevelFullReady);

        level4.LevelFullLoaded = true;
        Frames(3);

        Assert.True(level4.LevelFullReady);
        Assert.Equal("Level4", LevelManager.CurrentLevel);
    }

    [Theory]
    [InlineData(GameModes.PHOTON_VER_1V1, Camps.Red)]
    [InlineData(GameModes.PHOTON_VER_2V2, Camps.Red)]
    [InlineData(GameModes.BOSS, Camps.ALLIANCE)]
    public void GameInfoTakesThePlayersCampFromPhotonInOnlineModes(GameModes mode, Camps camp)
    {
        // The mode is set before the player info and camp are allocated. GameInfo then ends with
        // Red in both PVP modes and ALLIANCE in boss mode.
        MonoSingleton<BeforeGameInfo>.inst.GameMode = mode;
        PhotonDataMgr photon = MonoBehaviourSingleton<PhotonDataMgr>.inst;
        photon.SetUpMyPlayerInfo();
        photon.AllocateCamp(photon.MyPlayerInfo.photonId);

        Assert.Equal(camp, MonoBehaviourSingleton<GameInfo>.inst.camp);
    }

    [Fact]
    public void AppSettingKeepsTheGameAwakeAndRunningAtItsFrameRate()
    {
        // Starting from the system setting shows that AppSetting itself turns sleep off. The frame
        // value of 45 set in the placing callback is checked at once, with no frame stepped.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        Host.Scenes.Place<AppSetting>("AppSetting", a => a.frame = 45);

        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(Application.runInBackground);
        Assert.Equal(45, Application.targetFrameRate);
    }
}
