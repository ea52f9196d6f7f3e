/*
 * Forms the base for all AI move states. InitMoveState binds a state to its move type and table
 * parameters. AIEnter decides whether to speed up, and AIExit resets the speed. The static
 * SwitchState asks the parameter table for the next move type from distance, target sector,
 * height, facing and intelligence, then hands it to the state machine. GetRotationByMoveStateType
 * builds the heading a state steers toward. DetectTargetArea sorts the plane's position into one
 * of eight 45° sectors around the target.
 */
using UnityEngine;
using System.Collections.Generic;

using MyDebug;

public abstract class AIMoveStateBeta : State
{
    protected AIMoveStateType msType;
    protected float speedScale = 1;
    protected bool isSpeedUp = false;

    /// <summary>
    /// Can be null when the table has no row for the type. JudgeSpeedUp and the rotation method
    /// then fall back to no speed-up and an identity rotation.
    /// </summary>
    private AIMoveStateParam param;

    protected AIMoveStateBeta() : base()
    {
    }

    public AIMoveStateType MSType
    {
        get { return msType; }
    }

    public float SpeedScale
    {
        get { return speedScale; }
    }

    public AIMoveStateParam Param
    {
        get { return param; }
    }

    public bool IsSpeedUp
    {
        get { return isSpeedUp; }
    }

    #region State基类接口实现
    public virtual void AIEnter(AIEntity entity)
    {
        // Recomputes speedScale on every entry, overriding the value InitMoveState set.
        JudgeSpeedUp(entity);
    }

    public virtual bool AIExcute(ref AIEntity entity)
    {
        return true;
    }

    public virtual void AIExit(AIEntity entity)
    {
        // Clearing on exit matters because move states are cached and reused. The next AIEnter
        // recomputes both fields.
        isSpeedUp = false;
        speedScale = 1;
    }
    #endregion

    #region 初始化
    public void InitMoveState(AIMoveStateType moveStateType)
    {
        msType = moveStateType;

        param = DataMgrSingleton<AIMoveStateParamMgr>.Inst.GetParam(moveStateType);

        // Without a table row the scale stays 1.
        speedScale = param == null ? 1 : param.speedScale;
    }
    #endregion

    #region 其他功能
    protected  void JudgeSpeedUp(AIEntity entity)
    {
        if (param == null)
        {
            return;
        }

        isSpeedUp = false;

        // Cross states always speed up. Otherwise speed-up needs trend 1. With disFlag 1 it
        // applies at intelligence 2–4. With disFlag 2 both branches set it, so any level below 5
        // speeds up.
        if (MSType == AIMoveStateType.etc_leftCross || MSType == AIMoveStateType.etc_rightCross)
        {
            isSpeedUp = true;
        }
        else if (param.trend == 1)
        {
            int level = entity.intelligent;

            if (param.disFlag == 1)
            {
                if (level > 1 && level < 5)
                {
                    isSpeedUp = true;
                }
            }
            else if (param.disFlag == 2)
            {
                if (level <= 1)
                {
                    isSpeedUp = true;
                }
                else if (level < 5)
                {
                    isSpeedUp = true;
                }
            }
        }

        // Example: trend 1, disFlag 1, intelligence 3 gives param.speedScale. Intelligence 5 gives
        // 1.
        speedScale = isSpeedUp ? param.speedScale : 1;
    }

    //载机降低整个状态切换的频率
    /// <summary>
    /// 只对状态更改，相关变量修改放到方法调用之后！
    /// </summary>
    /// <param name="entity"></param>
    public static void SwitchState(AIEntity entity)
    {
        float sqrDistance = AIUtilities.GetSqrDisToTarget(entity);
        int targetArea = DetectTargetArea(entity);
        List<AIMoveStateType> noStateList = new List<AIMoveStateType>();
        // Cross states are ruled out when the plane is not facing its target, so they can only be
        // chosen while facing it.
        if (!AIUtilities.IsFaceTarget(entity))
        {
            noStateList.Add(AIMoveStateType.etc_leftCross);
            noStateList.Add(AIMoveStateType.etc_rightCross);
        }
        float height = AIUtilities.GetHeight(entity);
        AIMoveStateParam param = DataMgrSingleton<AIMoveStateParamMgr>.Inst.GetParamWithout(noStateList,
            entity.intelligent, sqrDistance, targetArea, height);
        // ChangeMoveToState may swap to the symmetric type. It runs the current state's AIExit and
        // the new AIEnter immediately, even while the caller's AIExcute is still running.
        entity.sm.ChangeMoveToState(param.msType);
    }

    /// <summary>
    /// 判定是否是目标的后方
    /// </summary>
    /// <param name="srcEntity"></param>
    /// <returns></returns>
    bool isBackOfTarget(ref AIEntity srcEntity)
    {
        return AIUtilities.isBackOfTarget(ref srcEntity);
    }

    protected Quaternion GetRotationByMoveStateType(ref AIEntity entity)
    {
        return GetRotationByMoveStateType(msType, ref entity);
    }

    /// <summary>
    /// Returns identity when there is no parameter row or no target.
    /// </summary>
    protected Quaternion GetRotationByMoveStateType(AIMoveStateType moveStateType, ref AIEntity entity)
    {
        if (param == null)
        {
            return Quaternion.identity;
        }

        Transform meTrans = entity.AIObj.transform;
        Transform targetTrans = entity.targetTransform;

        if (targetTrans == null)
        {
            return Quaternion.identity;
        }

        Quaternion quaRotate = Quaternion.identity;
        Vector3 eulerRotate = Vector3.zero;
        // With rotFlag 1 the base heading points away from the target. Otherwise it uses the
        // target's own orientation.
        if (param.rotFlag == 1)
        {
            Vector3 awayFromTarget = meTrans.position - targetTrans.position;
            quaRotate = Quaternion.LookRotation(awayFromTarget);
            eulerRotate = quaRotate.eulerAngles;
        }
        else
        {
            eulerRotate = targetTrans.eulerAngles;
        }

        // Only the base yaw is kept. The offset yaw is added, then the offset pitch is applied.
        // Example: base yaw 90 with offset (10, 30) gives yaw 120, pitch 10. relFlag 1 uses the
        // behind offset when the plane is behind the target.
        if (param.relFlag == 1)
        {
            if (isBackOfTarget(ref entity))
            {
                quaRotate = Quaternion.Euler(0, eulerRotate.y, 0) * Quaternion.Euler(0, param.rotAtBak.y, 0) * Quaternion.Euler(param.rotAtBak.x, 0, 0);
            }
            else
            {
                quaRotate = Quaternion.Euler(0, eulerRotate.y, 0) * Quaternion.Euler(0, param.rotAtFwd.y, 0) * Quaternion.Euler(param.rotAtFwd.x, 0, 0);
            }
        }
        else
        {
            quaRotate = Quaternion.Euler(0, eulerRotate.y, 0) * Quaternion.Euler(0, param.rotAtFwd.y, 0) * Quaternion.Euler(param.rotAtFwd.x, 0, 0);
        }
        return quaRotate;
    }

    /// <summary>
    /// 目标所在区域探测
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public static int DetectTargetArea(AIEntity entity)
    {
        return DetectTargetArea(entity.AIObj.transform, entity.targetTransform);
    }

    /// <summary>
    /// 依次判断是否在后方右方，右后，以目标为核心的八个方切区域
    /// </summary>
    /// <param name="meTrans"></param>
    /// <param name="targetTrans"></param>
    /// <returns></returns>
    public static int DetectTargetArea(Transform meTrans, Transform targetTrans)
    {
        // Stays 0 when either transform is null, a value no real sector uses.
        int area = 0;

        if (meTrans == null || targetTrans == null)
        {
            return area;
        }

        Vector3 selfPos = meTrans.position - targetTrans.position;
        Vector3 targetForward = targetTrans.forward;
        Vector3 targetRight = targetTrans.right;

        // Flattening the vectors makes the sector depend only on horizontal position, not on
        // altitude or target pitch.
        selfPos.y = targetForward.y = targetRight.y = 0;
        bool isTragetRight = Vector3.Dot(targetRight, selfPos) > 0;
        float fAngle = Vector3.Angle(targetForward, selfPos);

        // On the right side, sectors run 1–4 from front to back. On the left, they run 8–5 from
        // front to back, so numbers increase clockwise from front-right seen from above. A point
        // exactly on the forward line counts as left.
        if (isTragetRight)
        {
            if (fAngle < 45)
            {
                area = 1;
            }
            else if (fAngle < 90)
            {
                area = 2;
            }
            else if (fAngle < 135)
            {
                area = 3;
            }
            else
            {
                area = 4;
            }
        }
        else
        {
            if (fAngle < 45)
            {
                area = 8;
            }
            else if (fAngle < 90)
            {
                area = 7;
            }
            else if (fAngle < 135)
            {
                area = 6;
            }
            else
            {
                area = 5;
            }
        }
        return area;
    }
    #endregion
}
