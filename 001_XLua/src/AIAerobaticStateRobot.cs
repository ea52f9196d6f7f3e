using UnityEngine;

/// <summary>
/// Aerobatics of robot and boss planes: besides the rolls they may break a missile with a half loop, and they turn
/// the tables with a half loop when their target sits close behind them.
/// </summary>
public class AIAerobaticStateRobot : AIAerobaticStateGeneral
{
    /// <summary>Seconds after an aerobatic before an attacking half loop.</summary>
    const float AttackCooldown = 6f;

    protected override AIAerobaticCmd Judge(AIEntity entity)
    {
        AIAerobaticCmd cmd = base.Judge(entity);
        if (cmd != null || entity.aerobaticAwareTime != 0)
        {
            return cmd;
        }
        if (entity.targetTransform != null && !AIUtilities.IsFaceTarget(entity) && AIUtilities.IsNearTarget(entity)
            && Time.time > entity.lastAerobaticFinishTime + AttackCooldown && JudgeNow(entity)
            && Random.value < entity.enterAerobaticProb)
        {
            return new AIAerobaticCmd(AIBehaviourType.back, entity.enterAerobaticProb);
        }
        return null;
    }

    protected override AIBehaviourType EvadeCommand()
    {
        float r = Random.value;
        return r < 0.35f ? AIBehaviourType.left : r < 0.7f ? AIBehaviourType.right : AIBehaviourType.back;
    }

    protected override bool Fly(AIEntity entity, AIBehaviourType command)
    {
        return command == AIBehaviourType.back ? HalfLoop(entity) : base.Fly(entity, command);
    }

    /// <summary>
    /// Pulls up through 180 degrees (easing toward 270 so the pull stays firm), then rolls level onto the reversed
    /// heading at 120 degrees per second.
    /// </summary>
    static bool HalfLoop(AIEntity entity)
    {
        Transform me = entity.AIObj.transform;
        if (entity.specialRotated.x <= 180)
        {
            float xAngleNow = Mathf.SmoothDamp(entity.specialRotated.x, 270, ref entity.specialRotateVelocity.x, 1.0f);
            float xAngle = (xAngleNow >= 180 ? 180 : xAngleNow) - entity.specialRotated.x;
            entity.specialRotated.x = xAngleNow;
            me.Rotate(-xAngle, 0, 0, Space.Self);
            return false;
        }
        me.rotation = Quaternion.RotateTowards(me.rotation, entity.balanceRotateQua, Time.deltaTime * 120.0f);
        Vector3 model = entity.fighterTF.localEulerAngles;
        model.z = Mathf.SmoothDampAngle(model.z, 0, ref entity.autoAdjustVelocity.z, 0.3f);
        entity.fighterTF.localRotation = Quaternion.Euler(model);
        return Quaternion.Angle(me.rotation, entity.balanceRotateQua) < 0.5f;
    }
}
