/*
 * Steers the entity toward a point 1500 units ahead of the target's horizontal facing for eight
 * seconds after entry, then lets EnemyAIUtil.ChangeStateByDistance choose the next state. AIEnter
 * records the entry time that IsStepOverTime reads on each tick. A due search check takes priority
 * over steering and switches to SearchTargetState. AIExit resets lastRandomSignal.
 */
using UnityEngine;

public class RunAwayPlayerFollowMidDisLowState : State
{
    private const float charSustain=8.0f;

    // ** BEGIN singleton elements
    private static RunAwayPlayerFollowMidDisLowState single;

    private RunAwayPlayerFollowMidDisLowState()
    {

    }
    public static RunAwayPlayerFollowMidDisLowState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowMidDisLowState();
        }

        return single;
    }
    // ** END singleton elements


    public void AIEnter(AIEntity entity)
    {
		missileEnter(ref entity);

        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowMidDisLowState");
    }

    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowMidDisLowState");
        return charExecute(ref entity);
    }

    public void AIExit(AIEntity entity)
    {
		entity.lastRandomSignal=Vector3.zero;
    }

        
	private void missileEnter(ref AIEntity entity)
	{
		entity.lastEnterStateTime=Time.time;
	}
	
	private bool charExecute(ref AIEntity entity)
	{
		// This is checked before the timer, so a due search ends the state even inside its eight
		// seconds.
		if(EnemyAIUtil.canSearchTime(ref entity))
		{
			entity.sm.ChangeState(SearchTargetState.Instance());
			return false;
		}
		
		if(!IsStepOverTime(ref entity))
		{
			doChar(ref entity);
			return true;
		}
		
		EnemyAIUtil.ChangeStateByDistance(entity);
		return false;
	}
	
	private bool IsStepOverTime(ref AIEntity entity)
	{
		// With entry at t=0, ticks up to t=8 keep steering, and the first tick after t=8 changes
		// state.
		if(entity.lastEnterStateTime+charSustain<Time.time)
		{
			return true;
		}
		
		return false;
	}
	
	private void doChar(ref AIEntity entity)
	{
		Transform AIObjTransform = entity.AIObj.transform;
		
        Transform target= entity.targetTransform;
		
		if(target==null)
		{
			return;
		}

		Vector3 targetForward=target.forward.normalized;
		Vector3 missileDestination=target.position+new Vector3(targetForward.x,0,targetForward.z)*1500.0f;
		
		// The look direction runs from the entity to the projected point and is recomputed every
		// tick, so it follows the target as it moves and turns.
		Quaternion currentDestQauternion=Quaternion.LookRotation(missileDestination-AIObjTransform.position,Vector3.up);
		
		EnemyAIUtil.setRotateDirection_new2(ref entity, currentDestQauternion, entity.otherRotateSpeed);
	}

} // end class
