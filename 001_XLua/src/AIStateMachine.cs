/*
 * Runs one entity's AI as a single current state under an ordered list of global states.
 * machineExcute tries the global states in insertion order. The first one returning true ends the
 * frame, and if that winner is a TargetNullState the search state is entered. Otherwise the
 * current state executes. Move states are created on first use, cached per type and reused. The
 * search, cannon and missile states are each created once per machine. ChangeState always exits
 * the old state before entering the new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MyDebug;

public class AIStateMachine
{
    private State previousState;
    private State currentState;

    private List<State> globalStateList = new List<State>();

    private AIEntity ownerEntity;    //用以传参到state

    /// <summary>
    /// Cached states keep their fields between visits, so each state's AIEnter must reset whatever
    /// it relies on.
    /// </summary>
    private Dictionary<AIMoveStateType, AIMoveStateBeta> moveStateDic 
        = new Dictionary<AIMoveStateType, AIMoveStateBeta>();
    //特殊类型的ai状态
    private SearchTargetState searchTargetState;
    private CannonFireState fireCannonState;
    private FireState fireMissileState;

    public AIStateMachine(AIEntity ownerEntity)
    {
        this.ownerEntity = ownerEntity;

        moveStateDic.Clear();
    }

    /// <summary>
    /// 改变机动状态
    /// </summary>
    /// <param name="moveStateType"></param>
    public void ChangeMoveToState(AIMoveStateType moveStateType)
    {
        AIMoveStateType realStateType = ModifyStateType(moveStateType);
        // Caching uses the type after modification, so the symmetric type gets its own instance.
        AIMoveStateBeta moveState = GetOrCreateMoveState(realStateType);
        ChangeState(moveState);
    }

    /// <summary>
    /// 获取或者创建新的机动状态
    /// </summary>
    /// <param name="moveStateType"></param>
    /// <returns></returns>
    private AIMoveStateBeta GetOrCreateMoveState(AIMoveStateType moveStateType)
    {
        AIMoveStateBeta moveState = null;

        if (!moveStateDic.TryGetValue(moveStateType, out moveState))
        {
            moveState = CreateMoveState(moveStateType);
            moveStateDic[moveStateType] = moveState;
        }

        return moveState;
    }

    /// <summary>
    /// 根据不同机动状态，实例化具体机动状态
    /// </summary>
    /// <param name="moveStateType"></param>
    /// <returns></returns>
    private AIMoveStateBeta CreateMoveState(AIMoveStateType moveStateType)
    {
        AIMoveStateBeta moveState = null;

        switch (moveStateType)
        {
            case AIMoveStateType.far_top:
            case AIMoveStateType.far_topLeft:
            case AIMoveStateType.far_topRight:
            case AIMoveStateType.far_down:
            case AIMoveStateType.far_downLeft:
            case AIMoveStateType.far_downRight:
            case AIMoveStateType.far_leftHoriz:
            case AIMoveStateType.far_leftHorizIn:
            case AIMoveStateType.far_leftHorizOut:
            case AIMoveStateType.far_rightHoriz:
            case AIMoveStateType.far_rightHorizIn:
            case AIMoveStateType.far_rightHorizOut:
                // All far types share one class. InitMoveState tells them apart by the stored type
                // and its table row.
                moveState = new AIMs_far();
                break;
            case AIMoveStateType.mid_leftHoriz:
            case AIMoveStateType.mid_leftHorizIn:
            case AIMoveStateType.mid_leftHorizOut:
            case AIMoveStateType.mid_leftTop:
            case AIMoveStateType.mid_leftTopIn:
            case AIMoveStateType.mid_leftTopOut:
            case AIMoveStateType.mid_leftDown:
            case AIMoveStateType.mid_leftDownIn:
            case AIMoveStateType.mid_leftDownOut:
            case AIMoveStateType.mid_rightHoriz:
            case AIMoveStateType.mid_rightHorizIn:
            case AIMoveStateType.mid_rightHorizOut:
            case AIMoveStateType.mid_rightTop:
            case AIMoveStateType.mid_rightTopIn:
            case AIMoveStateType.mid_rightTopOut:
            case AIMoveStateType.mid_rightDown:
            case AIMoveStateType.mid_rightDownIn:
            case AIMoveStateType.mid_rightDownOut:
            case AIMoveStateType.mid_top:
            case AIMoveStateType.mid_topIn:
            case AIMoveStateType.mid_topOut:
            case AIMoveStateType.mid_down:
            case AIMoveStateType.mid_downIn:
            case AIMoveStateType.mid_downOut:
                moveState = new AIMs_mid();
                break;
            case AIMoveStateType.near_leftCircle:
                moveState = new AIMs_near_leftCircle();
                break;
            case AIMoveStateType.near_leftSpiral:
                moveState = new AIMs_near_leftSpiral();
                break;
            case AIMoveStateType.near_leftFlee:
                moveState = new AIMs_near_leftFlee();
                break;
            case AIMoveStateType.near_rightCircle:
                moveState = new AIMs_near_rightCircle();
                break;
            case AIMoveStateType.near_rightSpiral:
                moveState = new AIMs_near_rightSpiral();
                break;
            case AIMoveStateType.near_rightFlee:
                moveState = new AIMs_near_rightFlee();
                break;
            case AIMoveStateType.etc_leftCross:
                moveState = new AIMs_etc_leftCross();
                break;
            case AIMoveStateType.etc_rightCross:
                moveState = new AIMs_etc_rightCross();
                break;
            default:
                MyDebug.Debug.LogError("invalid state: " + moveStateType);
                // The fallback state is initialised as far_leftHorizIn but is cached under the
                // originally requested key, so that key keeps mapping to it.
                moveStateType = AIMoveStateType.far_leftHorizIn;
                moveState = new AIMoveStateGen();
                break;
        }

        moveState.InitMoveState(moveStateType);

        return moveState;
    }

    /// <summary>
    /// 修改下一机动状态类型（保持趋向，相互切换的状态-趋向）
    /// </summary>
    /// <param name="originStateType"></param>
    /// <returns></returns>
    private AIMoveStateType ModifyStateType(AIMoveStateType originStateType)
    {
        AIMoveStateType modifyStateType = originStateType;
        Transform trgetTrans = ownerEntity.targetTransform;
        if (trgetTrans == null)
        {
            return modifyStateType;
        }

        AIMoveStateParam param = DataMgrSingleton<AIMoveStateParamMgr>.Inst.GetParam(originStateType);
        
        if (param == null || !param.keepTrend || param.symStateType == AIMoveStateType.Null)
        {
            return modifyStateType;
        }

        int dirToTarget = 0;
        Vector3 curForward = ownerEntity.AIObj.transform.forward;
        Vector3 targetRight = trgetTrans.right;
        // dirToTarget is 2 when this plane's forward has a positive component along the target's
        // right axis, and 1 otherwise.
        if (Vector3.Dot(curForward, targetRight) > 0)
        {
            dirToTarget = 2;
        }
        else
        {
            dirToTarget = 1;
        }

        float prob = DataMgrSingleton<AIMoveStateParamMgr>.Inst.GetAiKeepDirProb(ownerEntity.intelligent);
        int flagDir = param.dirFlag;
        AIMoveStateType stayedDirState = (flagDir == dirToTarget) ? param.msType : param.symStateType;
        AIMoveStateType switchedDirState = (flagDir == dirToTarget) ? param.symStateType : param.msType;
        // Keeps the state matching the current direction with probability prob. Example: prob 0.8,
        // dirFlag 1, dirToTarget 2 gives the symmetric type 80% of the time and the original 20%.
        modifyStateType = UnityEngine.Random.Range(0f, 1f) < prob ? stayedDirState : switchedDirState;

        return modifyStateType;
    }

    public void EnterSearchTargetState()
    {
        if (searchTargetState == null)
        {
            searchTargetState = new SearchTargetState();
        }
        ChangeState(searchTargetState);
    }

    public void EnterFireCannonState()
    {
        if (fireCannonState == null)
        {
            fireCannonState = new CannonFireState();
        }

        ChangeState(fireCannonState);
    }

    public void EnterFireMissileState()
    {
        if (fireMissileState == null)
        {
            // The robot-or-not choice is made only on first creation. A later change to isRobotAI
            // has no effect on the cached state.
            if (ownerEntity.isRobotAI)
            {
                fireMissileState = new RobotFireState();
            }
            else
            {
                fireMissileState = new AIFireState();
            }
        }

        ChangeState(fireMissileState);
    }

    public void ChangeState(State state)
    {
        // Passing the state that is already current still runs its AIExit and AIEnter, and it is
        // recorded as previousState.
        if (currentState != null)//第一次还不存在currentstate
        {
            previousState = currentState;
            currentState.AIExit(ownerEntity);//对旧状态的收尾工作
        }

        SetCurrentState(state);

        currentState.AIEnter(ownerEntity);//对新状态的初始化操作
    }

    public void machineExcute()
    {
        //执行所有全局状态的AiExecute 有一个为true就立即return
        if (globalStateList.Count != 0)
        {
            foreach (State globalState in globalStateList)
            {
                // Null entries are skipped rather than stopping the loop.
                if (globalState == null) { continue; }

                if (globalState.AIExcute(ref ownerEntity))
                {
                    if (globalState is TargetNullState)
                    {
                        // A target-null state that reports true switches the machine into target
                        // search before returning.
                        EnterSearchTargetState();
                    }
                    return;
                }

            }
        }

        if (currentState != null)
        {
            // The current state's return value is not used here.
            currentState.AIExcute(ref ownerEntity);
        }
    }

    public void AddGlobalState(State globalState)
    {
        globalStateList.Add(globalState);
    }

    public void SetCurrentState(State state)
    {
        currentState = state;
    }

    public State getCurrentState()
    {
        return currentState;
    }

    //只执行一次，进入的时候执行，优先级相对currentState
    public void EnterAllGlobalState()
    {
        // Enters every state registered so far. A state added after this call is not entered, and
        // calling this again re-enters all of them.
        for (int i = 0; i < globalStateList.Count; i++)
        {
            globalStateList[i].AIEnter(ownerEntity);
        }
    }

}
