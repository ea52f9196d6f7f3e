/*
 * A generic move state that steers toward a fixed rotation. On entry it draws a hold time scaled
 * by intelligence and fixes the rotation once. Each frame it first hands off to the target search
 * when due, re-picks a move state after the hold time, and otherwise turns toward the stored
 * rotation. The state machine also uses it for unknown move types.
 */
using UnityEngine;

using MyDebug;

public class AIMoveStateGen : AIMoveStateBeta
{
    protected float sustainTime;

    public AIMoveStateGen() : base()
    {
    }

    #region 其他方法
    /// <summary>
    /// Returns 0 when no sustains are configured, so SwitchState fires on the first execute after
    /// entry.
    /// </summary>
    protected float GetRandomSustainTime()
    {
        float randomTime = 0;
        if (Param != null && Param.sustains != null && Param.sustains.Length > 0)
        {
            randomTime = Param.sustains[Random.Range(0, Param.sustains.Length)];
        }
        return randomTime;
    }
    #endregion

    #region AIMoveStateBeta虚函数实现
    public override void AIEnter(AIEntity entity)
    {
        base.AIEnter(entity);

        sustainTime = GetRandomSustainTime();
        sustainTime *= DataMgrSingleton<AIMoveStateParamMgr>.Inst.GetAiSustainScale(entity.intelligent);

        entity.lastEnterStateTime = Time.time;
        entity.lastRunAwayQuaternion = base.GetRotationByMoveStateType(ref entity);
    }

    public override bool AIExcute(ref AIEntity entity)
    {
        //搜索
        if (AIUtilities.canSearchTime(ref entity))
        {
            entity.sm.EnterSearchTargetState();
            return false;
        }

        //需要视情况改变状态
        if (Time.time > entity.lastEnterStateTime + sustainTime)
        {
            // If SwitchState replaces this state, this frame still rotates using whatever
            // lastRunAwayQuaternion the new state's AIEnter left in the entity.
            AIMoveStateBeta.SwitchState(entity);
        }

        float rotateSpeed = entity.otherRotateSpeed;

        AIUtilities.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, rotateSpeed);

        return true;
    }
    #endregion
}
