/*
 * Runs a two-phase near-range escape, which StateMachine substitutes for the near state when
 * intelligent is 5 or more. For 3 s after entry it calls the setRotateDirection_new2 overload that
 * takes no target rotation. For the next 5 s it steers toward lastRunAwayQuaternion, derived from
 * a leftHorizonIn or rightHorizonIn behaviour drawn at entry. Robots at or above
 * robotFixedRotateThreshold compute that heading only in phase one, so phase two holds the last
 * one. Other entities recompute it on every phase-two tick. Entry raises closeDistanceCoefficient
 * to 3.0 and exit sets it to 1.8.
 */
using UnityEngine;

public class RunAwayPlayerFollowNearHighState : State
{
    private const float stepOneSustain=3.0f;
    private const float stepTwoSustain=5.0f;

    // ** BEGIN singleton elements
    private static RunAwayPlayerFollowNearHighState single;

    private RunAwayPlayerFollowNearHighState()
    {

    }
    public static RunAwayPlayerFollowNearHighState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowNearHighState();
        }

        return single;
    }
    // ** END singleton elements


    public void AIEnter(AIEntity entity)
    {
		missileEnter(ref entity);
		
		startUpSpeed(ref entity);
		
        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowNearHighState");
    }

    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowNearHighState");
		
		return cannonExecute(ref entity);
    }

    public void AIExit(AIEntity entity)
    {
		entity.lastRandomSignal=Vector3.zero;
		
		stopUpSpeed(ref entity);
    }
	
	private void missileEnter(ref AIEntity entity)
	{
		entity.lastEnterStateTime=Time.time;
		entity.isStepTwoStart=true;
		// The behaviour and its side are drawn once per entry and reused for both phases.
		entity.currentAIBehaviour=getCurrentAIBehaviour();
		entity.lastEnterBehaviourTime=Time.time;
	}

	
	private bool cannonExecute(ref AIEntity entity)
	{
		if(EnemyAIUtil.canSearchTime(ref entity))
		{
			entity.sm.ChangeState(SearchTargetState.Instance());
			return false;
		}
		
		// Both phase checks measure from the entry time, so phase two only ever follows phase one.
		if(!IsStepOneOver(ref entity))
		{
			doStepOne(ref entity);
			return true;
		}
		
		if(!IsStepTwoOver(ref entity))
		{
			doStepTwo(ref entity);
			return true;
		}
		
		EnemyAIUtil.ChangeStateByDistance(entity);
		return false;
	}
	
	private bool IsStepOneOver(ref AIEntity entity)
	{
		if(entity.lastEnterStateTime+stepOneSustain<Time.time)
		{
			return true;
		}
		
		return false;
	}
	
	private bool IsStepTwoOver(ref AIEntity entity)
	{
		// The deadline is entry plus 8 s. Entered at t=0, phase one runs to t=3, phase two to t=8,
		// and ChangeStateByDistance runs after that.
		if(entity.lastEnterStateTime+stepTwoSustain+stepOneSustain<Time.time)
		{
			return true;
		}
		
		return false;
	}
	
	private void doStepOne(ref AIEntity entity)
	{
		float rotateSpeed=entity.otherRotateSpeed;
		EnemyAIUtil.setRotateDirection_new2(ref entity, rotateSpeed);
		
		// Refreshed on every phase-one tick, so a fixed-rotation robot starts phase two with the
		// heading from the final phase-one tick.
		if(UseFixedRotation(entity))
		{
			entity.lastRunAwayQuaternion = EnemyAIUtil.GetRotationByBehaviourType(entity.currentAIBehaviour, ref entity);
		}

	}
	
	private void doStepTwo(ref AIEntity entity)
	{
		if(!UseFixedRotation(entity))
		{
			entity.lastRunAwayQuaternion = EnemyAIUtil.GetRotationByBehaviourType(entity.currentAIBehaviour, ref entity);
		}
		
		float rotateSpeed=entity.otherRotateSpeed;
		EnemyAIUtil.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, rotateSpeed);

	}

	private AIBehaviour getCurrentAIBehaviour()
    {
        AIBehaviour currentAIBehaviour=new AIBehaviour();
		// The stored time equals the phase-two length, 5 s.
		currentAIBehaviour.time=stepTwoSustain;
        float nextRandomValue = UnityEngine.Random.value;

        if (nextRandomValue > 0.5f)
        {
            currentAIBehaviour.command = AIBehaviourType.leftHorizonIn;
        }
        else
        {
            currentAIBehaviour.command = AIBehaviourType.rightHorizonIn;
        }
		
        return currentAIBehaviour;
    }
	
	private bool UseFixedRotation(AIEntity entity)
	{
		bool useFixed=false;
		// A null entity, a non-robot or a robot below the threshold all take the recomputing path.
		if(entity != null && entity.isRobotAI && entity.intelligent >= DataMgrSingleton<EtcParam>.Inst.robotFixedRotateThreshold)
		{
			useFixed = true;
		}
		return useFixed;
	}
	
	private void startUpSpeed(ref AIEntity entity)
	{
		entity.startSpeedUpTime = Time.time;
		// Entry raises the coefficient and exit lowers it, so the raised value lasts exactly as
		// long as this state.
		entity.closeDistanceCoefficient = 3.0f;
	}
	
	private void stopUpSpeed(ref AIEntity entity)
	{
		entity.startSpeedUpTime = 0;
		entity.closeDistanceCoefficient = 1.8f;
	}

} // end class
