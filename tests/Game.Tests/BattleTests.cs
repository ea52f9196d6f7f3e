/*
 * Loads Level4 and checks the battle's units end to end. It covers what CreateUnit and the plane
 * creators build, how damage and falling below the terrain remove units, how the player's cannon,
 * missiles and lock-on behave, how combat stats are computed from config, and what the HUD target
 * frames and reticle show. Load must run before any test touches the player or action fields, and
 * Enemy then spawns red-camp planes in the player's frame. Messenger listeners record broadcasts,
 * pool SpawnedCount counts live shells and missiles, and many tests disable the enemies' AIControl
 * so targets stay where they were placed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The battle's units in the battle scene: spawning, HP and destruction, the player's weapons, shells and the HUD frames.</summary>
public class BattleTests : GameTest
{
    /// <summary>
    /// Both fields are set by Load, and action is the player's PlayerPlaneAction.
    /// </summary>
    GameObject player;
    PlayerPlaneAction action;

    void Load()
    {
        // The fixed seed and tilt input give every test the same start, and the closing frame lets
        // the scene's start-up run.
        Random.InitState(5);
        Input.acceleration = new Vector3(0f, 0f, -1f);
        Engine.LoadScene("Level4");
        player = MonoBehaviourSingleton<GameInfo>.inst.Player;
        action = player.GetComponent<PlayerPlaneAction>();
        Frames(1);
    }

    /// <summary>An ordinary enemy plane at the given distance ahead of the player, at the given yaw (180: facing the player).</summary>
    UnitManager Enemy(float ahead, float yaw = 0f, float side = 0f)
    {
        UnitPos pos = new UnitPos();
        pos.specificType = SpecificType.Planes;
        pos.planeAttrType = NpcPlaneAttrType.Normal;
        pos.grade = 1;
        pos.isTarget = true;
        pos.camp = Camps.Red;
        // ahead runs along the player's forward direction and side along its right. The yaw is
        // applied on top of the player's rotation, so 0 faces the same way as the player.
        pos.position = player.transform.position + player.transform.forward * ahead + player.transform.right * side;
        pos.rotation = player.transform.rotation * Quaternion.Euler(0f, yaw, 0f);
        return GameObjectCreator.CreateUnit(pos).GetComponent<UnitManager>();
    }

    /// <summary>
    /// Gives how many objects of the named pool are currently out.
    /// </summary>
    static int Spawned(string pool)
    {
        return MonoSingleton<PoolManager>.inst.Pools[pool].SpawnedCount;
    }

    [Fact]
    public void TheSceneSpawnsThePlayerAndCreateUnitMakesAIPlanesAndBatteries()
    {
        // The listener is registered before Load so that it catches the LocalPlaneBorn broadcast
        // made while the scene starts.
        Transform born = null;
        Messenger<Transform>.AddListener("LocalPlaneBorn", t => born = t);
        Load();

        Assert.Same(player.transform, born);
        Assert.Equal("Friend", player.tag);
        Assert.Contains(player.GetComponent<UnitManager>(), MonoBehaviourSingleton<GameInfo>.inst.friendUnitMangerList);
        Assert.NotNull(player.transform.Find("Fighter/FighterRotate/AeroRotate/LayerX/EccentricWheel/Model/CannonGun"));
        Assert.Same(action, player.GetComponent<ExecuteOrder>().playerPlaneAction);
        Assert.Equal(300.05f, action.planeProperty.HP, 2);

        UnitManager enemy = Enemy(800f);
        Assert.IsType<AIPlaneAction>(enemy.unitAction);
        Assert.Equal("Enemy", enemy.tag);
        // The enemy lands exactly 800 along +z, which shows that the player faces +z in this
        // scene.
        Assert.Equal(player.transform.position + new Vector3(0f, 0f, 800f), enemy.transform.position);
        Assert.Contains(enemy, MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList);
        Assert.Equal(TargetType.AIR, enemy.targetManager.targetType);

        UnitPos pos = new UnitPos { specificType = SpecificType.MissileBattery, camp = Camps.Red, grade = 1, position = new Vector3(500f, 0f, 500f) };
        UnitManager battery = GameObjectCreator.CreateUnit(pos).GetComponent<UnitManager>();
        Assert.IsType<MissileBatteryAction>(battery.unitAction);
        Assert.Equal(TargetType.GROUND, battery.targetManager.targetType);
        Assert.Equal(150f, battery.unitAction.unitProperty.HP);
        // CreateUnit does not build a Player unit and returns null.
        Assert.Null(GameObjectCreator.CreateUnit(new UnitPos { specificType = SpecificType.Player }));

        // An online robot flies with its own equipment, technology and premiums; a remote player's copy is synced.
        PlayerInfo robot = new PlayerInfo("bot", "2", "Bot", "", "", "", "", "F-16", "", "", "AGUN", "STDM", "STGM", 0, 0, 1,
            "[\"Armor1\"]", "{\"1\": 5}", "[\"Attack\"]") { camp = Camps.Red };
        UnitActionBase robotAction = GameObjectCreator.CreateVirtualPlayerPlane(ref robot).GetComponent<AIPlaneAction>();
        // The robot's stats are scaled by its equipment, technology and premiums: 300.05 × 1.1 ≈
        // 330.06 HP, and 8 × 1.1 × 1.1 = 9.68 cannon damage.
        Assert.Equal(300.05f * 1.1f, robotAction.unitProperty.OriginalHP, 2);
        Assert.Equal(8f * 1.1f * 1.1f, robotAction.cannonProperty.damage, 3);
        PlayerInfo remote = new PlayerInfo("F-16", new Vector3(0f, 1500f, 3000f), Quaternion.identity) { id = "remote", photonId = "3", camp = Camps.Red };
        // A remote player's plane gets a SynPlaneAction that carries the photon id from its
        // PlayerInfo.
        Assert.Equal("3", ((SynPlaneAction)GameObjectCreator.CreatePlayerPlane(ref remote, false).GetComponent<UnitManager>().unitAction).realityPhotonID);
    }

    [Fact]
    public void APlayerBelowTheTerrainIsDestroyed()
    {
        Load();
        int destroyed = 0;
        Messenger.AddListener("PlayerDestroy", () => destroyed++);
        // The plane is moved 300 below the origin, and two frames let the check run and the
        // destruction complete.
        player.transform.position = new Vector3(0f, -300f, 0f);
        Frames(2);

        Assert.Equal(1, destroyed);
        // Unity's overloaded == reports a destroyed object as null even though the C# reference
        // remains.
        Assert.True(player == null);
        // action still refers to the destroyed component, so its unitManager can be checked
        // against the list.
        Assert.DoesNotContain(action.unitManager, MonoBehaviourSingleton<GameInfo>.inst.friendUnitMangerList);
    }

    [Fact]
    public void DamageLowersHpAndTheBloodBarAndAtZeroTheUnitLeavesTheListsWithItsEventsInOrder()
    {
        Load();
        UnitManager enemy = Enemy(2000f);
        TargetRect rect = enemy.unitAction.targetRect;
        List<string> events = new List<string>();
        // The listener records only whether the value equals the enemy's name, so the expected
        // list does not depend on the generated name.
        Messenger<string, string>.AddListener("ApplyResult", (a, v) => events.Add("ApplyResult " + a + " " + (v == enemy.name)));
        Messenger<string, string>.AddListener("ApplyResultFinished", (a, v) => events.Add("ApplyResultFinished"));
        Messenger<string>.AddListener("PlaneDestroy", n => events.Add("PlaneDestroy"));
        Messenger<GameObject>.AddListener("AIDestroyForRadar", g => events.Add("AIDestroyForRadar"));
        Messenger<UnitManager>.AddListener("AIDestroyByMission", u => events.Add("AIDestroyByMission"));
        Messenger.AddListener("AIDestroy", () => events.Add("AIDestroy"));

        // The enemy starts at 150 HP. 50 damage leaves 100, a 2/3 blood bar, and no event fires
        // until death.
        enemy.ApplyDamage("Player", 50f, DamageSource.Cannon);
        Assert.Equal(100f, enemy.unitAction.unitProperty.HP);
        Assert.Equal(2f / 3f, rect.bloodBar.value, 3);
        Assert.Equal(2f / 3f, enemy.GetHpRate(), 3);
        Assert.Empty(events);

        // 120 more damage takes HP to -20. The later 10 from Wingman leaves HP at -20, so damage
        // to a dead unit is not applied, and the kill events fire once, credited to Player.
        enemy.ApplyDamage("Player", 120f, DamageSource.Missile);
        enemy.ApplyDamage("Wingman", 10f, DamageSource.Cannon);

        Assert.Equal(new[] { "ApplyResult Player True", "ApplyResultFinished", "PlaneDestroy", "AIDestroyForRadar", "AIDestroyByMission", "AIDestroy" }, events);
        Assert.Equal(-20f, enemy.unitAction.unitProperty.HP);
        Assert.True(enemy.IsDied);
        // GetHpRate reports 0 instead of the negative -20/150 after death.
        Assert.Equal(0f, enemy.GetHpRate());
        Assert.DoesNotContain(enemy, MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList);
        // The target frame is hidden at once, but the GameObject is destroyed only after the next
        // frame.
        Assert.False(rect.gameObject.activeSelf);
        Frames(1);
        Assert.True(enemy == null);
    }

    [Fact]
    public void HeldCannonFiresShellsThatHitTheEnemyAheadUntilHotThenResumesWhenCold()
    {
        Load();
        UnitManager enemy = Enemy(700f);
        // The AI is disabled so the enemy stays 700 ahead in the line of fire.
        enemy.GetComponent<AIControl>().enabled = false;
        int fired = 0, hits = 0;
        List<float> heat = new List<float>();
        Messenger<string>.AddListener("PlayerFireCannon", c => fired++);
        Messenger.AddListener("PlayerCannonHitTarget", () => hits++);
        Messenger<float>.AddListener("SetCannonHeat", h => heat.Add(h));
        Messenger<bool>.Broadcast("CannonPress", true);

        Assert.True(Engine.RunUntil(() => action.cannonProperty.isHot, 120));
        int firedHot = fired;
        // Before overheating, 20 to 30 shells fire, heat reaches 1, and hits take the enemy below
        // 70 of its 150 HP.
        Assert.InRange(firedHot, 20, 30);
        Assert.True(hits > 10);
        Assert.Equal(1f, heat.Max(), 1);
        Assert.True(enemy.unitAction.unitProperty.HP < 70f);

        // After 50 more frames the cannon is still hot and silent. Firing resumes within 30
        // further frames, and by then isHot is false.
        Frames(50);
        Assert.True(action.cannonProperty.isHot);
        Assert.Equal(firedHot, fired);
        Assert.True(Engine.RunUntil(() => fired > firedHot, 30));
        Assert.False(action.cannonProperty.isHot);
    }

    [Fact]
    public void APaidCannonThatRunsOutOfRoundsTurnsIntoTheFreeCannon()
    {
        // The weapon record makes BGUN active with only 3 rounds, and it is loaded before Load so
        // the plane is built with it.
        CannonRecordMgr.Inst.LoadWeapon("{\"Cannon\": {\"active\": \"BGUN\", \"amount\": {\"BGUN\": 3}}}");
        Load();
        List<string> switched = new List<string>();
        Messenger<string>.AddListener("SwitchCannonInGame", c => switched.Add(c));
        Assert.Equal("BGUN", action.cannonProperty.name);
        Assert.Equal(12f, action.cannonProperty.damage);
        Messenger<bool>.Broadcast("CannonPress", true);
        // 15 frames of held fire spend the 3 rounds. The cannon then becomes AGUN, broadcasts the
        // switch once, and the record's active weapon follows.
        Frames(15);

        Assert.Equal("AGUN", action.cannonProperty.name);
        Assert.Equal(new[] { "AGUN" }, switched);
        Assert.Equal(0, CannonRecordMgr.Inst.GetAmountLeftWithConsume("BGUN"));
        Assert.Equal("AGUN", CannonRecordMgr.Inst.GetActiveWeaponTrim());
    }

    [Fact]
    public void TheNearestLockableEnemyInRangeAndViewBecomesTheTargetAndIsLockedForMissiles()
    {
        Load();
        // far and outOfRange lie straight ahead, near is 1200 ahead and 150 to the right, and
        // behind is at -300. The disabled ground battery, 400 ahead and 100 below, is nearer than
        // every plane, yet near is the one chosen.
        UnitManager far = Enemy(1800f);
        UnitManager near = Enemy(1200f, 0f, 150f);
        UnitManager behind = Enemy(-300f);
        UnitManager outOfRange = Enemy(2500f);
        foreach (UnitManager u in new[] { far, near, behind, outOfRange }) u.GetComponent<AIControl>().enabled = false;
        UnitPos pos = new UnitPos { specificType = SpecificType.CannonBattery, camp = Camps.Red, grade = 1, position = player.transform.position + new Vector3(0f, -100f, 400f) };
        GameObjectCreator.CreateUnit(pos).GetComponent<CannonBatteryAction>().enabled = false;
        Frames(1);

        Assert.Same(near.transform, MonoBehaviourSingleton<GameInfo>.inst.GlobalTarget);
        // The target is chosen within one frame, but LockedTarget stays null until the lock
        // completes within the bound.
        Assert.Null(action.LockedTarget);
        Assert.True(Engine.RunUntil(() => action.LockedTarget == near.transform, 65));
        Assert.True(near.unitAction.targetRect.rectNormal.GetComponentInChildren<LockRectMove>(true).gameObject.activeSelf);

        // Killing near moves the global target to far and clears the lock, while outOfRange at
        // 2500 is still not chosen.
        near.ApplyDamage("Player", 1000f, DamageSource.Missile);
        Frames(2);
        Assert.Same(far.transform, MonoBehaviourSingleton<GameInfo>.inst.GlobalTarget);
        Assert.Null(action.LockedTarget);
    }

    [Fact]
    public void AMissileFiredAtTheLockedTargetFliesHitsAndAppliesItsDamage()
    {
        Load();
        UnitManager enemy = Enemy(1000f);
        enemy.GetComponent<AIControl>().enabled = false;
        List<string> fired = new List<string>();
        Messenger<string>.AddListener("PlayerFireMissile", m => fired.Add(m));
        // The lock is awaited before the missile is fired.
        Assert.True(Engine.RunUntil(() => action.LockedTarget == enemy.transform, 65));

        Messenger.Broadcast("MissileFire1");
        Assert.Equal(new[] { "STDM" }, fired);
        Assert.Equal(1, Spawned("MissilePool"));
        Assert.True(Engine.RunUntil(() => Spawned("MissilePool") == 0, 90));
        // HP ends at either 90 or 30, that is 150 less 60 or 120, so a hit deals one of those two
        // amounts.
        Assert.Contains(enemy.unitAction.unitProperty.HP, new[] { 150f - 60f, 150f - 120f });
        Assert.Equal(1, Spawned("MissileExplosionPoolShortPool"));
    }

    [Fact]
    public void AShellThatTimesOutReturnsToItsPoolWithoutAHit()
    {
        Load();
        // The enemy is 500 ahead and turned 90 degrees, so its shell flies across the player's
        // path.
        UnitManager enemy = Enemy(500f, 90f);
        enemy.GetComponent<AIControl>().enabled = false;
        int hits = 0;
        Messenger.AddListener("PlayerBeHitByCannon", () => hits++);
        enemy.unitAction.CannonFire();
        Assert.Equal(1, Spawned("CannonPool"));

        // The shell is still out after 24 frames and back in its pool by 27, and the player's HP
        // is unchanged.
        Frames(24);
        Assert.Equal(1, Spawned("CannonPool"));
        Frames(3);
        Assert.Equal(0, Spawned("CannonPool"));
        Assert.Equal(0, hits);
        Assert.Equal(300.05f, action.planeProperty.HP, 2);
    }

    [Fact]
    public void CombatStatsComeFromThePlaneWeaponEquipmentTechnologyAndPremiumTables()
    {
        PlaneProperty plane = null;
        MissileProperty air = null, ground = null;
        CannonProperty cannon = null;
        TechnologyParaWrapper tech = null;
        // Fills the five ref arguments from config for an F-16 with LRDM, STGM and BGUN, two
        // equipment items, two technology levels, and the attack and armor premiums.
        PropertyCfg.ConfigPlane(ref plane, ref air, ref ground, ref cannon, ref tech, "F-16", "LRDM", "STGM", "BGUN",
            new List<string> { "Armor1", "Battery1" }, new Dictionary<string, int> { { "1", 2 }, { "2", 1 } },
            new PremiumSnapshot { attack = true, armor = true });

        // Worked values: HP 300.05 × 1.13 ≈ 339.06, cannon damage 12 × 1.04 × 1.1 ≈ 13.73, and air
        // missile damage 90 × 1.1 = 99.
        Assert.Equal(300.05f * (1 + 0.1f + 0.03f), plane.OriginalHP, 2);
        Assert.Equal(50f, plane.rotateSpeed);
        Assert.Equal(210f, plane.normalSpeed);
        Assert.Equal(120f, plane.maxEnergy);
        Assert.Equal(0.1f, plane.armorRecoverPerSec, 3);
        Assert.Equal(12f * 1.04f * 1.1f, cannon.damage, 3);
        Assert.Equal(new[] { 3.5f, 2f, 0.1f, 1500f, 2200f }, new[] { cannon.hotTime, cannon.coldTime, cannon.sparkInterval, cannon.distance, cannon.speed });
        Assert.Equal(90f * 1.1f, air.damage, 3);
        Assert.Equal(new[] { 3000f, 40f, 4f, 700f, 70f }, new[] { air.lockDistance, air.limitRotateAngle1, air.reloadTime, air.speed, air.maxRotateAngle });
        Assert.Equal(TargetType.GROUND, ground.targetType);
        Assert.Equal(2500f, ground.lockDistance);
    }

    [Fact]
    public void TargetFramesShowTheUnitsKindBloodAndLockAndTheReticleFollowsTheNose()
    {
        Load();
        // BOSS mode is set before the units are created, and the alias text depends on the mode,
        // as the TUTORIAL unit below shows.
        MonoSingleton<BeforeGameInfo>.inst.GameMode = GameModes.BOSS;
        TargetRect normal = Enemy(1000f).unitAction.targetRect;
        UnitPos pos = new UnitPos { specificType = SpecificType.BossPlanes, camp = Camps.Red, grade = 1, isTarget = true, position = new Vector3(0f, 1500f, 3000f) };
        TargetRect boss = GameObjectCreator.CreateUnit(pos).GetComponent<UnitManager>().unitAction.targetRect;
        Frames(1);

        Assert.Equal(new[] { false, true, false, false }, new[] { normal.rectBoss.activeSelf, normal.rectNormal.activeSelf, normal.rectFriend.activeSelf, normal.rectBattery.activeSelf });
        Assert.Equal("", normal.aliasText.text);
        Assert.Equal("HP_oppo", normal.bloodForeSprite.spriteName);
        Assert.Equal(new[] { true, false, true }, new[] { boss.rectBoss.activeSelf, boss.rectNormal.activeSelf, boss.rankIcon.gameObject.activeSelf });
        Assert.Equal("Flanker", boss.aliasText.text);
        MonoSingleton<BeforeGameInfo>.inst.GameMode = GameModes.TUTORIAL;
        Assert.Equal("Enemy plane", GameObjectCreator.CreateUnit(pos).GetComponent<UnitManager>().unitAction.targetRect.aliasText.text);
        Assert.Equal(-68f, boss.bloodBar.transform.localPosition.y);
        Assert.Equal("HUDPanel", normal.transform.parent.name);
        Assert.NotEqual(new Vector3(0f, -200000f, 0f), normal.transform.position);

        ReticleSystem reticle = Object.FindObjectOfType<ReticleSystem>();
        Assert.Same(player, reticle.player);
        Assert.NotEqual(new Vector3(0f, 0f, -1000f), reticle.aimReticleCenterTrans.position);
        // Between two cameras (none current) the reticle waits for the next one.
        MonoBehaviourSingleton<CameraManager>.inst.ChangToCamera(null);
        Frames(1);
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
    }
}
