/*
 * Steers the entity toward a point 1500 units ahead of its target, along the target's horizontal
 * facing, for ten seconds after entry. After that it hands the choice of next state to
 * EnemyAIUtil.ChangeStateByDistance. AIEnter stamps lastEnterStateTime, and every AIExcute
 * compares that stamp with Time.time. A due search check runs first and switches to
 * SearchTargetState. AIExit clears lastRandomSignal.
 */
using UnityEngine;

public class RunAwayPlayerFollowMidDisHighState : State
{
    private const float charSustain=10.0f;

    // ** BEGIN singleton elements
    private static RunAwayPlayerFollowMidDisHighState single;

    private RunAwayPlayerFollowMidDisHighState()
    {

    }
    public static RunAwayPlayerFollowMidDisHighState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowMidDisHighState();
        }

        return single;
    }
    // ** END singleton elements


    public void AIEnter(AIEntity entity)
    {
		missileEnter(ref entity);
        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowMidDisHighState");
    }

    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowMidDisHighState");
        return charExecute_new(ref entity);
    }

    public void AIExit(AIEntity entity)
    {
		entity.lastRandomSignal=Vector3.zero;
    }

        
	private void missileEnter(ref AIEntity entity)
	{
		entity.lastEnterStateTime=Time.time;
	}
	
	private bool charExecute_new(ref AIEntity entity)
	{
		if(EnemyAIUtil.canSearchTime(ref entity))
		{
			entity.sm.ChangeState(SearchTargetState.Instance());
			return false;
		}
		
		if(!IsStepOverTime(ref entity))
		{
			doChar_new(ref entity);
			return true;
		}
		
		EnemyAIUtil.ChangeStateByDistance(entity);
		return false;
	}
	
	private bool IsStepOverTime(ref AIEntity entity)
	{
		// The comparison is strict. Entered at t=3, the state still steers at t=13 and is over
		// from about t=13.01.
		if(entity.lastEnterStateTime+charSustain<Time.time)
		{
			return true;
		}
		
		return false;
	}
	
	private void doChar_new(ref AIEntity entity)
	{
		Transform AIObjTransform = entity.AIObj.transform;
		
        Transform target= entity.targetTransform;
		
		if(target==null)
		{
			return;
		}

		Vector3 targetForward=target.forward.normalized;
		// Only x and z of the facing are kept, so the aim point stays at the target's height. The
		// vector is not renormalised after dropping y, so a steeply pitched target gives an offset
		// shorter than 1500.
		Vector3 missileDestination=target.position+new Vector3(targetForward.x,0,targetForward.z)*1500.0f;
		
		Quaternion currentDestQauternion=Quaternion.LookRotation(missileDestination-AIObjTransform.position,Vector3.up);
		
		EnemyAIUtil.setRotateDirection_new2(ref entity, currentDestQauternion, entity.otherRotateSpeed);
	}

} // end class
