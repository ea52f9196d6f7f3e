/*
 * Spawns AI enemy planes in a loaded level and checks their behaviour through their state-machine
 * states, their positions, the missile pool and the player's HP. Each test calls Spawn first.
 * Spawn seeds Unity's random generator, loads the scene, stores the player in the shared field and
 * places one red-camp target unit relative to the player, so that field is valid only after Spawn.
 * Progress is measured either with Frames, which advances a fixed count, or with Engine.RunUntil,
 * whose result says whether a condition came true within the given bound. The manoeuvre test edits
 * loaded config and restores it in a finally block.
 */
using UnityEngine;
using Xunit;

/// <summary>AI planes in the battle scene: their state machine, manoeuvres and attacks on the player.</summary>
public class AITests : GameTest
{
    /// <summary>
    /// Set by Spawn from GameInfo's Player and read by every test after spawning.
    /// </summary>
    GameObject player;

    AIControl Spawn(SpecificType type, float ahead, float yaw)
    {
        // The fixed seed and the downward tilt input are set before the scene loads, so each run
        // starts from the same state.
        Random.InitState(3);
        Input.acceleration = new Vector3(0f, 0f, -1f);
        Engine.LoadScene("Level4");
        player = MonoBehaviourSingleton<GameInfo>.inst.Player;
        UnitPos pos = new UnitPos();
        pos.specificType = type;
        pos.grade = 1;
        pos.isTarget = true;
        pos.camp = Camps.Red;
        // The unit is placed `ahead` along the player's forward direction, but its yaw is absolute
        // and is not added to the player's rotation.
        pos.position = player.transform.position + player.transform.forward * ahead;
        pos.rotation = Quaternion.Euler(0f, yaw, 0f);
        AIControl ai = GameObjectCreator.CreateUnit(pos).GetComponent<AIControl>();
        // One frame lets the new unit's components start before the caller inspects it.
        Frames(1);
        return ai;
    }

    /// <summary>
    /// Gives an angle in degrees, from 0 to 180, between the AI's heading and the line to the
    /// target. 0 means the target is dead ahead.
    /// </summary>
    static float OffNose(AIControl ai, GameObject target)
    {
        return Vector3.Angle(ai.transform.forward, target.transform.position - ai.transform.position);
    }

    [Fact]
    public void AnAIPlaneFliesTurnsTowardThePlayerAndHitsItWithItsCannon()
    {
        // At 1200 ahead with a yaw of 220, the player starts 35 to 45 degrees off the AI's nose.
        AIControl ai = Spawn(SpecificType.Planes, 1200f, 220f);
        Vector3 start = ai.transform.position;
        float hp = player.GetComponent<UnitManager>().unitAction.unitProperty.HP;
        Assert.Same(player.transform, ai.Entity.targetTransform);
        Assert.InRange(OffNose(ai, player), 35f, 45f);

        // The AI must reach CannonFireState within the bound. By then it must point within 15
        // degrees of the player and have moved more than 100 from its start. Its shells must then
        // lower the player's HP.
        Assert.True(Engine.RunUntil(() => ai.Entity.sm.getCurrentState() is CannonFireState, 60));
        Assert.True(OffNose(ai, player) < 15f);
        Assert.True(Vector3.Distance(start, ai.transform.position) > 100f);
        Assert.True(Engine.RunUntil(() => player.GetComponent<UnitManager>().unitAction.unitProperty.HP < hp, 90));
    }

    [Fact]
    public void ARobotLocksOnFiresAMissileThePlayerIsWarnedAndAFlareDrawsItOff()
    {
        AIControl ai = Spawn(SpecificType.RobotPlanes, 1500f, 180f);
        // The missile state is entered directly rather than waiting for the AI to choose it.
        ai.Entity.sm.EnterFireMissileState();
        Assert.IsType<RobotFireState>(ai.Entity.sm.getCurrentState());

        // No missile exists after 55 frames, and one must appear within the next 10, so the launch
        // falls in that window.
        Frames(55);
        Assert.Equal(0, MonoSingleton<PoolManager>.inst.Pools["MissilePool"].SpawnedCount);
        Assert.True(Engine.RunUntil(() => MonoSingleton<PoolManager>.inst.Pools["MissilePool"].SpawnedCount == 1, 10));
        MissileManager missile = Object.FindObjectOfType<MissileManager>();
        Assert.Same(player.transform, missile.Target);
        Frames(2);
        Assert.True(MonoSingleton<TextManager>.inst.MissileWarningShown);

        // A flare draws the missile off the player.
        Messenger.Broadcast("FlameTracer");
        // The flare broadcast must leave 2 flares and move the missile's target onto the
        // FlameTracer object.
        Assert.Equal(2, player.GetComponent<PlayerPlaneAction>().planeProperty.flameTracerAmount);
        Assert.Same(Object.FindObjectOfType<FlameTracer>().transform, missile.Target);
    }

    [Fact]
    public void AManoeuvreHoldsUntilItsSustainTimeIsUpThenTheTablePicksTheNext()
    {
        AIControl ai = Spawn(SpecificType.Planes, 3500f, 0f);
        AIEntity entity = ai.Entity;
        entity.canSearchTime = 1000f;
        entity.sm.ChangeMoveToState(AIMoveStateType.mid_leftHoriz);
        float entered = entity.lastEnterStateTime;
        State state = entity.sm.getCurrentState();
        Assert.IsType<AIMs_mid>(state);

        // After 100 frames the same state object and entry time must still be in place, so the
        // manoeuvre has not ended early.
        Frames(100);
        Assert.Same(state, entity.sm.getCurrentState());
        Assert.Equal(entered, entity.lastEnterStateTime);
        // Sustains of 3, 4 or 5 s at level 2 (scale 1.2): 3.6 to 6 s.
        Assert.True(Engine.RunUntil(() => entity.lastEnterStateTime != entered, 85));
        // The upper bound allows 0.05 s beyond the 6 s maximum for the frame in which the change
        // is seen.
        Assert.InRange(entity.lastEnterStateTime - entered, 3.6f, 6.05f);
        Assert.IsType<AIMs_far>(entity.sm.getCurrentState());

        // A row without sustain times holds for no time: the next frame picks the next state.
        ((AIMoveStateBeta)state).Param.sustains = new float[0];
        try
        {
            // Re-entering the same state records a new entry time, which must change again one
            // frame later.
            entity.sm.ChangeState(state);
            entered = entity.lastEnterStateTime;
            Frames(1);
            Assert.NotEqual(entered, entity.lastEnterStateTime);
        }
        finally
        {
            ConfigDataHelper.ReloadAllConfig();
        }
    }
}
