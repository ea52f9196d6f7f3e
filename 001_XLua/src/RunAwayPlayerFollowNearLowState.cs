/*
 * Runs a two-phase near-range escape. For 5 s after entry the entity turns toward a point 1500
 * units ahead of the target's horizontal facing, veered 30 to 69 degrees to one side. For the next
 * 5 s it steers along a leftHorizonOut or rightHorizonOut heading that is recomputed every tick.
 * One coin drawn at entry sets both the behaviour and nearDirectionLeft, so the veer and the
 * phase-two turn go to the same side. Entry raises closeDistanceCoefficient to 3.0 and exit lowers
 * it to 1.8. After 10 s, EnemyAIUtil.ChangeStateByDistance picks the next state.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunAwayPlayerFollowNearLowState : State
{
    private const float stepOneSustain=5.0f;
    private const float stepTwoSustain=5.0f;

    // ** BEGIN singleton elements
    private static RunAwayPlayerFollowNearLowState single;

    private RunAwayPlayerFollowNearLowState()
    {
        behaviourTimeList.Clear();
        behaviourTimeList.Add(6.0f);
        behaviourTimeList.Add(8.0f);
        behaviourTimeList.Add(10.0f);
        behaviourTimeList.Add(12.0f);
        behaviourTimeList.Add(14.0f);
    }
	
	private static List<float> behaviourTimeList=new List<float>();
	
    public static RunAwayPlayerFollowNearLowState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowNearLowState();
        }

        return single;
    }
    // ** END singleton elements


    public void AIEnter(AIEntity entity)
    {
		missileEnter(ref entity);
		startUpSpeed(ref entity);

        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowNearLowState");
    }

    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowNearLowState");

		return cannonExecute(ref entity);
    }

    public void AIExit(AIEntity entity)
    {
		entity.lastRandomSignal = Vector3.zero;
		stopUpSpeed(ref entity);
    }
	
	private void missileEnter(ref AIEntity entity)
	{
		entity.currentAIBehaviour = getCurrentAIBehaviour();
		// Only leftHorizonOut sets the left flag; rightHorizonOut clears it.
		if(entity.currentAIBehaviour.command == AIBehaviourType.leftHorizonOut)
		{
			entity.nearDirectionLeft = true;
		}
		else
		{
			entity.nearDirectionLeft = false;
		}
		
		entity.lastEnterStateTime=Time.time;
		
		entity.lastEnterBehaviourTime=Time.time;
	}

	
	private bool cannonExecute(ref AIEntity entity)
	{
		if(EnemyAIUtil.canSearchTime(ref entity))
		{
			entity.sm.ChangeState(SearchTargetState.Instance());
			return false;
		}
		
		// A due search check above ends the state at any point in either phase.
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
		// Both phases count from entry. Entered at t=2, phase one lasts until t=7, phase two until
		// t=12, and the state changes after that.
		if(entity.lastEnterStateTime+stepTwoSustain+stepOneSustain<Time.time)
		{
			return true;
		}
		
		return false;
	}
	
	private void doStepOne(ref AIEntity entity)
	{
		Transform AIObjTransform = entity.AIObj.transform;
		
        Transform target= entity.targetTransform;
        
		if(target==null)
		{
			return;
		}

		Vector3 targetForward=target.forward.normalized;
		// The y of the facing is dropped without renormalising, so the aim point stays level with
		// the target, and a pitched target shortens the offset.
		Vector3 missileDestination=target.position+new Vector3(targetForward.x,0,targetForward.z)*1500.0f;
		
		Quaternion currentDestQauternion=Quaternion.LookRotation(missileDestination-AIObjTransform.position,Vector3.up);
		
		// The int overload returns 30 to 69 inclusive. A new angle is drawn on every tick, so the
		// target heading varies from tick to tick.
		float veerAngle=UnityEngine.Random.Range(30,70);
		if(entity.nearDirectionLeft)
		{
			// Post-multiplying applies the yaw in local space. A positive Y angle turns right in
			// Unity, so "left" adds a negative angle.
			currentDestQauternion*=Quaternion.Euler(0,-veerAngle,0);
		}
		else
		{
			currentDestQauternion*=Quaternion.Euler(0,veerAngle,0);
		}
		
		EnemyAIUtil.setRotateDirection_new2(ref entity, currentDestQauternion, entity.otherRotateSpeed);
		
		// Stamped on every phase-one tick, so after phase one it holds the time of its last tick.
		entity.stepTwoStartTime=Time.time;
	}
	
	private void doStepTwo(ref AIEntity entity)
	{
		// Recomputed on every tick, so the heading tracks the entity and target as they move.
		entity.lastRunAwayQuaternion = EnemyAIUtil.GetRotationByBehaviourType(entity.currentAIBehaviour, ref entity);
		
		float rotateSpeed=entity.otherRotateSpeed;
		EnemyAIUtil.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, rotateSpeed);

	}
	
	private AIBehaviour getCurrentAIBehaviour()
    {
        AIBehaviour currentAIBehaviour=new AIBehaviour();
		// The time field matches the 5 s phase-two length.
		currentAIBehaviour.time=stepTwoSustain;
        float nextRandomValue = UnityEngine.Random.value;

        if (nextRandomValue > 0.5f)
        {
            currentAIBehaviour.command = AIBehaviourType.leftHorizonOut;
        }
        else
        {
            currentAIBehaviour.command = AIBehaviourType.rightHorizonOut;
        }
		
        return currentAIBehaviour;
    }
	
	private void startUpSpeed(ref AIEntity entity)
	{
		entity.startSpeedUpTime = Time.time;
		entity.closeDistanceCoefficient = 3.0f;
	}
	
	private void stopUpSpeed(ref AIEntity entity)
	{
		entity.startSpeedUpTime = 0;
		entity.closeDistanceCoefficient = 1.8f;
	}
						

} // end class
