/*
 * Runs each game mode's mission in the battle scene against small data tables that the test writes
 * into a private copy of the resources folder. Play sets up the menu choice and the player and
 * loads the scene. KillTargets destroys every target as the player's kill. AssertPostedOnce waits
 * for the logged battle result, then fires further ending events to prove the result is posted
 * only once. Rewards, stars and records are checked against sums traced from the tables. The last
 * tests cover the rewards profile, the gift window, the fight clock and timed weapon rentals that
 * check server time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The missions as the battle scene starts them (BattleManager picks the mode's controller), on small tables
/// written for each test; the test destroys the targets as the player would.
/// </summary>
public class MissionTests : GameTest
{
    /// <summary>
    /// Zeroes every wave and result-screen delay, so missions proceed without idle waiting inside
    /// the frame budgets.
    /// </summary>
    const string NoWaits = "{\"FirstWaveWaitTime\":0,\"WaveFixedWaitTime\":0,\"WaveStartDelayTime\":0,\"ShowGameModeDelay\":0,"
        + "\"TimeInfoFadein\":0,\"TimeInfoSustain\":0,\"TimeInfoFadeout\":0,\"TimeRewardFadein\":0,\"TimeRewardSustain\":0,\"TimeRewardFadeout\":0}";
    /// <summary>
    /// This is a format string: {0} is the mode, {1} the second subtask's type and {2} its
    /// argument. The subtasks pay gold 100/200/300 and exp 10/20/30.
    /// </summary>
    const string Career = "<c><stage id=\"1\" needStar=\"0\"/>"
        + "<task stage=\"1\" mode=\"{0}\" id=\"1\" needStar=\"0\" difficulty=\"1\"><subtask type=\"Victory\" arg=\"0\" gold=\"100\" exp=\"10\" crystal=\"1\"/>"
        + "<subtask type=\"{1}\" arg=\"{2}\" gold=\"200\" exp=\"20\" crystal=\"1\"/><subtask type=\"KillNum\" arg=\"0\" gold=\"300\" exp=\"30\" crystal=\"1\"/></task></c>";
    /// <summary>A naval mission of one subtask: {0} its type, {1} its time, {2} its warships at the coordinates {3}.</summary>
    const string Naval = "<n><warship id=\"1\" prefab=\"Destroyer\" code=\"DD01\"/><mission id=\"1\"><level planeCategory=\"Air\">"
        + "<subtask taskType=\"{0}\" taskArg=\"{1}\" playerCoord=\"1\" enemyPlaneCoord=\"2\" warships=\"{2}\" warshipCoords=\"{3}\" enemyPlaneModel=\"Su-27\" "
        + "enemyPlaneAmt=\"1\" enemyPlaneLev=\"1\" cannonBatteryLev=\"1\" missileBatteryLev=\"1\"><reward type=\"gold\" amount=\"100\" npcPlaneExp=\"20\" "
        + "npcPlaneGold=\"10\" cannonBatteryExp=\"15\" cannonBatteryGold=\"8\" missileBatteryExp=\"16\" missileBatteryGold=\"9\"/></subtask></level></mission></n>";

    readonly string originalResources = Engine.ResourcesPath;
    /// <summary>
    /// Each test instance gets its own folder, so tables written by one test never reach another
    /// test or the real resources.
    /// </summary>
    readonly string resources = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Collects result lines and any line containing "already", so a repeated result or a repeated
    /// end attempt shows up as a second entry.
    /// </summary>
    readonly List<string> posted = new List<string>();

    public MissionTests()
    {
        Copy(originalResources, resources);
        Engine.ResourcesPath = resources;
        Table("gameEtcCfg.json", NoWaits);
        // The log hook is attached last, after the folder copy and the NoWaits table, so setup
        // logging cannot add entries.
        Application.logMessageReceived += OnResult;
    }

    public override void Dispose()
    {
        // Unhooks before base.Dispose, so log lines written during teardown are not collected.
        Application.logMessageReceived -= OnResult;
        base.Dispose();
        // The original path is restored before reloading, so the reload reads the real tables
        // again, and only after that is the temporary folder deleted.
        Engine.ResourcesPath = originalResources;
        ConfigDataHelper.ReloadAllConfig();
        Directory.Delete(resources, true);
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        // Recurses into each subfolder, so the whole tree under the resources folder is copied.
        foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    void OnResult(string text, string stack, LogType type)
    {
        if (text.StartsWith("[battle] result") || text.Contains("already")) posted.Add(text);
    }

    void Table(string file, string content)
    {
        // Overwrites one table in the copied Config folder, and then reloads every config so the
        // new content takes effect.
        File.WriteAllText(Path.Combine(resources, "Config", file), content);
        ConfigDataHelper.ReloadAllConfig();
    }

    /// <summary>The menu's choice, a player below the crystal level, then the battle scene.</summary>
    FightStatusDataMgr Play(GameModes mode, LevelRaceType race = LevelRaceType.A)
    {
        // A fixed seed keeps spawns and random picks the same on every run.
        UnityEngine.Random.InitState(3);
        // Sets a neutral device tilt for the flight input.
        Input.acceleration = new Vector3(0f, 0f, -1f);
        Host.Mission.Choose(mode, 1, race);
        UserProfile.inst.Level = 1;
        // An empty career record means no stars are earned yet before the battle.
        CareerRecordMgr.Inst.LoadRecord(mode, "{}");
        Engine.LoadScene("Level4");
        // Two frames let BattleManager create the mode's controller and FightStatusDataMgr before
        // the status object is returned.
        Frames(2);
        return MonoSingleton<FightStatusDataMgr>.inst;
    }

    /// <summary>Runs until a target is up, then destroys every target as the player's kill.</summary>
    void KillTargets()
    {
        // Waits up to 600 frames for at least one enemy marked as a target.
        Assert.True(Engine.RunUntil(() => MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList.Exists(u => u.unitAction.isTarget), 600));
        string player = MonoBehaviourSingleton<GameInfo>.inst.Player.name;
        // Iterates over a snapshot, because a destroyed unit may be removed from
        // enemyUnitMangerList during the loop.
        foreach (UnitManager unit in MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList.ToArray())
        {
            // The damage of 1e6 is far above any unit's hit points, so one cannon hit always
            // destroys the target.
            if (unit.unitAction.isTarget) unit.ApplyDamage(player, 1e6f, DamageSource.Cannon);
        }
    }

    void AssertPostedOnce(string result)
    {
        Assert.True(Engine.RunUntil(() => posted.Count > 0, 600));
        // Player death and surrender after the result would try to end the battle again; either
        // one would add a second entry to posted.
        Messenger.Broadcast("PlayerDestroy");
        Messenger.Broadcast("Surrender");
        Frames(10);
        Assert.Single(posted);
        Assert.StartsWith("[battle] result " + result, posted[0]);
    }

    [Fact]
    public void BossWavesEndWithTheBossAndStarsAreRecorded()
    {
        Table("bossWaveData.xml", "<b><kill grade=\"1\" exp=\"20\" gold=\"10\"/><mission id=\"1\" bossPlaneID=\"2\" bossExp=\"200\" bossGold=\"100\">"
            + "<wave level=\"1\" amount=\"1\"/><wave level=\"1\" amount=\"1\"/></mission></b>");
        Table("careerTask.xml", string.Format(Career, "BOSS", "HpLimit", 50));
        FightStatusDataMgr status = Play(GameModes.BOSS);

        KillTargets();
        Assert.True(Engine.RunUntil(() => MonoSingleton<HUDPageLogic>.inst.Wave == 2, 300));
        Assert.True(Engine.RunUntil(() => MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList.Count == 2, 300));
        Assert.True(MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList.Exists(u => u.unitAction.specificType == SpecificType.BossPlanes));
        KillTargets();

        AssertPostedOnce("Complete");
        Assert.Equal(20 + 20 + 200 + 60, status.RewardExp);
        // Gold comes to 10 per wave kill × 2, plus the boss gold of 100, plus the subtasks
        // 100+200+300 = 600; exp works out the same way as 20+20+200+60.
        Assert.Equal(10 + 10 + 100 + 600, status.RewardGold);
        // Meeting all three subtasks records 3 stars for task 1.
        Assert.Equal("{\"1\":3}", CareerRecordMgr.Inst.ParseRecorToJson(GameModes.BOSS));
    }

    [Fact]
    public void CannonOnlyCountsTheHitRateAndPaysEachWave()
    {
        Table("coWaveData.xml", "<c><kill grade=\"1\" exp=\"15\" gold=\"10\"/><mission id=\"1\"><wave exp=\"50\" gold=\"30\"><npc level=\"1\" amount=\"2\"/></wave></mission></c>");
        FightStatusDataMgr status = Play(GameModes.CANNON_ONLY);

        // Two shots and one hit give a hit rate of 1/2 = 0.5.
        Messenger<string>.Broadcast("PlayerFireCannon", "AGUN");
        Messenger<string>.Broadcast("PlayerFireCannon", "AGUN");
        Messenger.Broadcast("PlayerCannonHitTarget");
        KillTargets();

        AssertPostedOnce("Complete");
        Assert.Equal(0.5f, CannonOnlyController.HitRate);
        // Subtask rewards are subtracted, which leaves two kills at 15 exp each plus the wave's
        // 50.
        Assert.Equal(15 + 15 + 50, status.RewardExp - SubtaskStatusMgr.Inst.GetRewardExp());
    }

    [Fact]
    public void CrystalRewardsStopAtTheModesLimit()
    {
        Table("coWaveData.xml", "<c><kill grade=\"1\" exp=\"15\" gold=\"10\"/><mission id=\"1\"><wave exp=\"0\" gold=\"0\"><npc level=\"1\" amount=\"3\"/></wave></mission></c>");
        // With probability 1 for every mode except survival, each kill always yields 2 fragments
        // and 1 shard.
        string always = "prob=\"1,1,1\" amount=\"2,1,1\" limit=\"5,9,9\"";
        Table("crystalRewardParam.xml", "<r><param><survival prob=\"0.25,1,1\" amount=\"2,1,1\" limit=\"5,9,9\"/><boss_ordinary " + always + "/><boss_boss " + always
            + "/><cannonOnly " + always + "/><duel " + always + "/><scuffle " + always + "/><pvp1 " + always + "/><pvp2 " + always + "/></param></r>");
        // The table's decimal point reads the same on a device whose culture writes a decimal comma.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        Assert.Equal(0.25f, DataMgrSingleton<CrystalRewardMgr>.Inst.SurvivalParam.Prob[0]);
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        FightStatusDataMgr status = Play(GameModes.CANNON_ONLY);
        // Level 4 is set after Play (which set level 1), so that rewards now apply.
        UserProfile.inst.Level = 4;

        KillTargets();

        AssertPostedOnce("Complete");
        // Three kills at 2 fragments each would make 6, but the limit of 5 caps the result at 5.
        Assert.Equal(5, status.RewardPowerFragment - SubtaskStatusMgr.Inst.GetRewardPowerFragment());
        // Shards come to 1 × 3 = 3, which stays under their limit of 9.
        Assert.Equal(3, status.RewardPowerShard - SubtaskStatusMgr.Inst.GetRewardPowerShard());
    }

    [Theory]
    [InlineData(1, "Complete")]
    [InlineData(0, "Failed")]
    public void DuelIsWonByDyingLessOftenAndATieIsALoss(int kills, string result)
    {
        // The duel lasts 6 seconds, after which the result is judged.
        Table("duelData.xml", "<d><d id=\"1\" npcPlane=\"F-16\" npcLev=\"1\" gameTime=\"6\" gold=\"100\" exp=\"50\"/></d>");
        int refreshed = 0;
        // RefreshKills has to carry the same kill count that the status holds.
        Messenger<int>.AddListener("RefreshKills", k => refreshed = k);
        FightStatusDataMgr status = Play(GameModes.DUEL);

        // With no kill, the player's and the opponent's deaths are equal at 0, and the test
        // expects that tie to be Failed.
        if (kills > 0) KillTargets();

        AssertPostedOnce(result);
        Assert.Equal(kills, status.KillEnemyNum);
        Assert.Equal(kills, refreshed);
    }

    [Fact]
    public void LevelRaceRefillsEnemiesUpToItsLimitAndWinsWhenAllAreDown()
    {
        // npcLimit="1" keeps one enemy on the field at a time, and planes="1,1" supplies two in
        // total.
        Table("levelRaceData.xml", "<l><race type=\"B\" level=\"1\" exp=\"30\" diamond=\"0\" gold=\"50\" powerFragment=\"0\" powerShard=\"0\" powerCrystal=\"0\" "
            + "repeatGold=\"20\" npcLimit=\"1\" time=\"300\" planes=\"1,1\"/></l>");
        FightStatusDataMgr status = Play(GameModes.LEVEL_RACE, LevelRaceType.B);

        KillTargets();
        // After the first kill, the race refills the field up to its limit of one.
        Assert.Equal(1, MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList.Count);
        KillTargets();

        AssertPostedOnce("Complete");
        Assert.Equal(1, LevelRaceController.Passed);
        Assert.Equal(60, status.RewardExp);
    }

    [Fact]
    public void ScoreRaceIsWonAtItsTargetScore()
    {
        // A targetScore of 2 means the race is won on the second kill; each kill scores 1.
        Table("levelRaceX2Data.xml", "<l><race type=\"S\"><level id=\"1\" time=\"300\" minSI=\"0\" maxSI=\"0\" scoreProb=\"0\" aiAmt=\"1\" aiLev=\"1\" "
            + "aiMaxScore=\"1\" aiExp=\"10\" targetScore=\"2\"/></race></l>");
        Play(GameModes.LEVEL_RACE_X2, LevelRaceType.S);

        KillTargets();
        Assert.Equal(1, LevelRaceX2Controller.Score);
        KillTargets();

        AssertPostedOnce("Complete");
        Assert.Equal(2, LevelRaceX2Controller.Score);
    }

    [Fact]
    public void NavalBattlePassesItsSubtaskAndPaysTheMajorRewardOnce()
    {
        // Builds subtask type A3 with argument 0, one warship (id 1) at coordinate 3; the mission
        // is expected to field three enemy units.
        Table("navalBattleData.xml", string.Format(Naval, "A3", 0, 1, 3));
        Table("navalBattleDramaTxt.xml", "<d/>");
        NavalBattleRecordMgr.Inst.LoadRecord("{}");
        FightStatusDataMgr status = Play(GameModes.LABS_NAVAL_BATTLE);

        Assert.True(Engine.RunUntil(() => MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList.Count == 3, 600));
        KillTargets();

        AssertPostedOnce("Complete");
        // Gold is the major reward of 100 plus one plane kill (10), one cannon battery (8) and one
        // missile battery (9); exp is 20 + 15 + 16.
        Assert.Equal(100 + 10 + 8 + 9, status.RewardGold);
        Assert.Equal(20 + 15 + 16, status.RewardExp);
    }

    [Fact]
    public void NavalBattleEndsWhenItsLastSurvivalSubtaskRunsOut()
    {
        // The enemy plane starts 20 km away and is still flying when the 2 s timer ends, which passes the subtask unrecorded.
        Table("navalBattleUnitCoord.xml", "<c><coord id=\"1\" position=\"0,1500,0\" rotation=\"0,0,0\"/><coord id=\"2\" position=\"0,1600,20000\" rotation=\"0,180,0\"/></c>");
        // Builds subtask type B1 with a 2-second argument and no warships, so only the enemy plane
        // is fielded.
        Table("navalBattleData.xml", string.Format(Naval, "B1", 2, "", ""));
        Table("navalBattleDramaTxt.xml", "<d/>");
        NavalBattleRecordMgr.Inst.LoadRecord("{}");
        Play(GameModes.LABS_NAVAL_BATTLE);

        AssertPostedOnce("Failed");
        // The single enemy plane is still alive when the mission ends.
        Assert.Single(MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList);
    }

    [Fact]
    public void SurvivalPaysANewBestWaveOnlyTheFirstTime()
    {
        Table("survivalWaveData.xml", "<s><kill grade=\"1\" exp=\"10\"/><wave exp=\"30\" gold=\"20\" diamond=\"0\" distance=\"2000\"><npc level=\"1\" amount=\"1\"/></wave>"
            + "<wave exp=\"40\" gold=\"25\" diamond=\"3\" distance=\"2000\"><npc level=\"1\" amount=\"1\"/></wave></s>");
        // Resets the best wave, so the first run sets a new best.
        UserProfile.inst.SurvivalMaxWave = 0;
        int[] crystals = new int[2];
        for (int run = 0; run < 2; run++)
        {
            // posted is cleared each run, because AssertPostedOnce counts all results seen since
            // the last clear.
            posted.Clear();
            FightStatusDataMgr status = Play(GameModes.SURVIVAL);
            KillTargets();
            Assert.True(Engine.RunUntil(() => MonoSingleton<HUDPageLogic>.inst.Wave == 2, 300));
            KillTargets();
            AssertPostedOnce("Complete");
            Assert.Equal(2, status.MaxWave);
            crystals[run] = status.RewardPowerCrystal;
        }

        // Wave 2 pays 3 crystals the first time it is reached; on the second run 2 is no longer a
        // new best, so it pays 0.
        Assert.Equal(new[] { 3, 0 }, crystals);
        Assert.Equal(2, UserProfile.inst.SurvivalMaxWave);
    }

    [Theory]
    [InlineData(true, 50, 3, 600)]
    [InlineData(true, 101, 1, 100)]
    [InlineData(false, 50, 0, 0)]
    public void CareerSubtasksCountInOrderUntilTheFirstMissed(bool victory, int hpLimit, int stars, int gold)
    {
        // The three rows are traced here. Victory with an hp limit of 50 meets all three subtasks:
        // 3 stars and gold 100+200+300 = 600. A limit of 101 misses the second subtask, so
        // counting stops there: 1 star and 100 gold. A loss meets none: 0 stars and 0 gold.
        Table("careerTask.xml", string.Format(Career, "BOSS", "HpLimit", hpLimit));
        Play(GameModes.BOSS);
        // The record is loaded after Play, so task 1 already holds 1 star before the subtasks are
        // evaluated.
        CareerRecordMgr.Inst.LoadRecord(GameModes.BOSS, "{\"1\":1}");

        SubtaskStatusMgr.Inst.CalSubtask_Boss(1, victory);

        Assert.Equal(gold, SubtaskStatusMgr.Inst.GetRewardGold());
        // Subtask 1 is new only when this run goes past the recorded star; subtask 0 was already
        // held.
        Assert.Equal(stars > 1, SubtaskStatusMgr.Inst.GetSubtaskStatus(1).IsNew);
        Assert.False(SubtaskStatusMgr.Inst.GetSubtaskStatus(0).IsNew);
        // Stars never drop below the recorded 1, so a loss still reads 1.
        Assert.Equal(Math.Max(stars, 1), CareerRecordMgr.Inst.GetStarNum(GameModes.BOSS, 1));
    }

    [Fact]
    public void RobotNamesAvoidTheLastPicks()
    {
        // With only two names, consecutive picks must alternate if the last pick is avoided.
        Table("antiWarshipRobotName.csv", "Falcon,Viper\n");
        UnityEngine.Random.InitState(1);
        AntiWarshipDataMgr names = DataMgrSingleton<AntiWarshipDataMgr>.Inst;
        Assert.NotEqual(names.GetRandomRobotName(), names.GetRandomRobotName());
    }

    [Fact]
    public void FightClockCountsDownWholeSecondsPausesInAMovieAndTimesOut()
    {
        // FightTimeMgr reads BattleManager's isInMovie flag to pause the count.
        BattleManager battle = Host.Scenes.Place<BattleManager>("BattleManager", null);
        FightTimeMgr clock = FightTimeMgr.Inst;
        clock.Timing(3);
        Assert.Equal(3f, clock.DisplayTime);

        Engine.RunUntil(() => Time.time >= 1.5f, 100);
        // At 1.5 s, 1.5 s remain, and the display rounds up to the whole second 2.
        Assert.Equal(2f, clock.DisplayTime);
        battle.isInMovie = true;
        Engine.RunUntil(() => Time.time >= 3.5f, 100);
        // Counting ran only from 0 to 1.5 s before the movie paused it, so GameTime stays at 1
        // through 3.5 s.
        Assert.Equal(1f, clock.GameTime);
        battle.isInMovie = false;
        Engine.RunUntil(() => Time.time >= 4.5f, 100);
        // Counting resumed at 3.5 s; at 4.5 s, 1.5 + 1 = 2.5 s of the 3 have counted, and at 5.5 s
        // the count reaches 3.5 ≥ 3, which times out.
        Assert.False(clock.IsTimeOut());
        Engine.RunUntil(() => Time.time >= 5.5f, 100);
        Assert.True(clock.IsTimeOut());
        Assert.Equal(0f, clock.DisplayTime);
    }
}

public class ProfileTests : GameTest
{
    [Fact]
    public void AShortfallIsPaidInDiamondsOnlyWhenAllowed()
    {
        UserProfile profile = UserProfile.inst;
        profile.Gold = 100;
        profile.Diamond = 5;
        Cost cost = new Cost(CostType.gold, 500);

        // A 500-gold cost against 100 gold fails unless diamonds may cover the shortfall.
        Assert.False(profile.IsMoneyEnough(cost, false));
        Assert.True(profile.IsMoneyEnough(cost, true));
        // The shortfall is 500 − 100 = 400 gold.
        Assert.Equal(400, profile.MissingCost(cost).CostValue);
        profile.ConsumeCost(cost);
        Assert.Equal(0, profile.Gold);
        // All the gold is spent, and 4 of the 5 diamonds cover the 400 shortfall, which leaves 1
        // (100 gold per diamond in this test).
        Assert.Equal(1, profile.Diamond);
        // The single remaining diamond cannot cover a 200-gold shortfall.
        Assert.False(profile.IsMoneyEnough(new Cost(CostType.gold, 200), true));
    }

    [Theory]
    [InlineData(150, 0, true)]
    [InlineData(150, 120, true)]
    [InlineData(150, 140, false)]
    [InlineData(250, 0, false)]
    public void GiftShowsInsideItsWindowUntilReceivedThere(double now, double received, bool visible)
    {
        GiftDataManager gifts = DataMgrSingleton<GiftDataManager>.Inst;
        // Gift A's window runs from 130 to 200; a zero start and end leave gift B without a
        // window.
        gifts.Init(MiniJSON.Json.Deserialize("{\"GiftAStartTime\":130,\"GiftAExpireTime\":200,\"GiftBStartTime\":0,\"GiftBExpireTime\":0}"));
        MonoBehaviourSingleton<TimeManager>.inst.ResetServerTime(now);
        UserProfile.inst.ReceiveGiftATime = received;
        // The gift shows at 150 when it was never received or was received at 120, which is before
        // the window. It is hidden when received at 140, inside the window, and hidden at 250,
        // which is after the window.
        Assert.Equal(visible, gifts.GiftAVisible);
    }
}

/// <summary>Timed weapon rentals, with a game server stand-in of its own for the purchase request.</summary>
public class WeaponRentalTests : ServerTest
{
    [Fact]
    public void ARentedCannonCountsDownIsRefundedAndGivesWayToTheFreeOneWhenItRunsOut()
    {
        TimeManager clock = MonoBehaviourSingleton<TimeManager>.inst;
        WeaponRecordMgr weapons = WeaponRecordMgr.Inst;
        clock.ResetServerTime(1000);
        // AGUN's stored 500 seconds are not reported as time left (0 below), while the active BGUN
        // reports its full 43200.
        weapons.LoadCannonTimeLeftRecord(new Dictionary<string, int> { { "BGUN", 43200 }, { "AGUN", 500 } });
        weapons.LoadMissileTimeLeftRecord(new Dictionary<string, int>());
        weapons.LoadActiveCannonRecord("BGUN:1000");
        weapons.LoadActiveMissileRecord("STDM:1000");

        Assert.Equal(43200, weapons.GetWeaponTimeLeft("BGUN"));
        Assert.Equal(0, weapons.GetWeaponTimeLeft("AGUN"));
        // BGUN, with 43200 seconds left, is refunded 10.
        Assert.Equal(10, weapons.GetRefund("BGUN").CostValue);

        // Moves server time to 5 seconds before BGUN's rental ends.
        clock.ResetServerTime(1000 + 43195);
        // BGUN stays active for 4 × 30 frames, then gives way to AGUN within 3 × 30 more.
        Assert.False(Engine.RunUntil(() => weapons.GetActiveCannon() != "BGUN", 4 * 30));
        Assert.True(Engine.RunUntil(() => weapons.GetActiveCannon() == "AGUN", 3 * 30));
        // An expired rental refunds nothing.
        Assert.Equal(0, weapons.GetRefund("BGUN").CostValue);
    }

    [Fact]
    public void BuyingAMissileAddsItsTimeSwitchesToItAndAsksTheServer()
    {
        // The server account holds 1000 gold, and the buy is expected to leave 500 once the server
        // answers.
        server.GetAccount(Identifys.UserId).Profile["Gold"] = "1000";
        MonoBehaviourSingleton<TimeManager>.inst.ResetServerTime(1000);
        WeaponRecordMgr weapons = WeaponRecordMgr.Inst;
        weapons.LoadMissileTimeLeftRecord(new Dictionary<string, int> { { "LRDM", 100 } });
        weapons.LoadActiveMissileRecord("STDM:1000");
        int bought = Statistics.inst.BuyMissileCount;

        weapons.PurchaseWeapon("LRDM", 0);

        Assert.Equal("LRDM", weapons.GetActiveMissile());
        // The purchase adds 3600 seconds to the 100 held, for 3700 in total.
        Assert.Equal(3700, weapons.GetWeaponTimeLeft("LRDM"), 0);
        Assert.Equal(bought + 1, Statistics.inst.BuyMissileCount);
        Assert.True(Engine.RunUntil(() => UserProfile.inst.Gold == 500, 60));
    }
}
