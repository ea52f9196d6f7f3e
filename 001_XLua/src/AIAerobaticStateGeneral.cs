using UnityEngine;

/// <summary>
/// Global state: when a missile closes in on the plane (within beFiringAwareDistance), after its reaction delay it
/// tries every aerobaticAwareIntervalTime seconds, with chance enterAerobaticProb, to break away with a barrel roll
/// to a random side; it holds the frame until the manoeuvre is flown.
/// </summary>
public class AIAerobaticStateGeneral : State
{
    private float lastJudgeTime;

    public void AIEnter(AIEntity entity)
    {
    }

    public bool AIExcute(ref AIEntity entity)
    {
        if (entity.isInAerobatic)
        {
            if (Fly(entity, entity.currentSpecialBehaviour.command))
            {
                Finish(entity);
            }
            return true;
        }
        AIAerobaticCmd cmd = Judge(entity);
        if (cmd == null)
        {
            return false;
        }
        Begin(entity, cmd);
        return true;
    }

    public void AIExit(AIEntity entity)
    {
    }

    /// <summary>The manoeuvre to begin now, or null.</summary>
    protected virtual AIAerobaticCmd Judge(AIEntity entity)
    {
        if (!IsThreatened(entity))
        {
            entity.aerobaticAwareTime = 0;
            return null;
        }
        if (entity.aerobaticAwareTime == 0)
        {
            entity.aerobaticAwareTime = Time.time;
        }
        if (!JudgeNow(entity) || Time.time < entity.aerobaticAwareTime + entity.aerobaticReactDelay)
        {
            return null;
        }
        return Random.value < entity.enterAerobaticProb ? new AIAerobaticCmd(EvadeCommand(), entity.enterAerobaticProb) : null;
    }

    protected virtual AIBehaviourType EvadeCommand()
    {
        return Random.value < 0.5f ? AIBehaviourType.left : AIBehaviourType.right;
    }

    /// <summary>True at most once every aerobaticAwareIntervalTime seconds.</summary>
    protected bool JudgeNow(AIEntity entity)
    {
        if (Time.time - lastJudgeTime < entity.aerobaticAwareIntervalTime)
        {
            return false;
        }
        lastJudgeTime = Time.time;
        return true;
    }

    /// <summary>A missile chasing the plane is alive and within its aware distance; a gone missile clears the alarm.</summary>
    protected static bool IsThreatened(AIEntity entity)
    {
        if (entity.beFiringMissileTF == null || !entity.beFiringMissileTF.gameObject.activeInHierarchy)
        {
            entity.isBeFiring = false;
            return false;
        }
        return entity.isBeFiring && entity.beFiringDistanceSqrm < entity.beFiringAwareDistance;
    }

    void Begin(AIEntity entity, AIAerobaticCmd cmd)
    {
        entity.isInAerobatic = true;
        entity.currentSpecialBehaviour = cmd;
        entity.specialRotated = Vector3.zero;
        entity.specialRotateVelocity = Vector3.zero;
        // The level attitude of the reversed heading, to return to after a half loop.
        Transform t = entity.AIObj.transform;
        entity.balanceRotate = (t.rotation * Quaternion.Euler(180f, 0f, 0f)).eulerAngles + new Vector3(0, 0, 180f);
        entity.balanceRotateQua = Quaternion.Euler(entity.balanceRotate);
    }

    void Finish(AIEntity entity)
    {
        entity.isInAerobatic = false;
        entity.currentSpecialBehaviour = null;
        entity.lastAerobaticFinishTime = Time.time;
        entity.specialRotated = Vector3.zero;
        entity.specialRotateVelocity = Vector3.zero;
        entity.autoAdjustVelocity = Vector3.zero;
        entity.horizSpeed = 0;
        entity.aerobaticAwareTime = 0;
        entity.isBeLocked = false;
        entity.isBeFiring = false;
        entity.beFiringDistanceSqrm = 0;
    }

    /// <summary>Flies one frame of the command; true when it is over.</summary>
    protected virtual bool Fly(AIEntity entity, AIBehaviourType command)
    {
        return Roll(entity, command == AIBehaviourType.left ? 1 : -1);
    }

    /// <summary>
    /// Two full rolls of the model while sliding sideways: the roll eases toward 810 degrees so it stays quick near
    /// the 720 where it stops; the slide runs at up to 200 for the first roll and eases off in the second.
    /// </summary>
    protected static bool Roll(AIEntity entity, float side)
    {
        if (entity.specialRotated.z > 720)
        {
            return true;
        }
        float zAngleNow = Mathf.SmoothDamp(entity.specialRotated.z, 810, ref entity.specialRotateVelocity.z, 1.0f);
        float zAngle = (zAngleNow >= 720 ? 720 : zAngleNow) - entity.specialRotated.z;
        entity.specialRotated.z = zAngleNow;
        entity.fighterTF.Rotate(0, 0, side * zAngle);
        float slide = entity.specialRotated.z <= 360 ? 200.0f : 0.0f;
        entity.horizSpeed = Mathf.SmoothDamp(entity.horizSpeed, slide, ref entity.specialRotateVelocity.y, 0.5f);
        entity.AIObj.transform.Translate(-side * entity.horizSpeed * Time.deltaTime, 0, 0, Space.Self);
        return false;
    }
}
