/*
 * Runs a near-range escape in one of two modes, chosen at entry from nearBehaviourList. A
 * leftCircle or rightCircle behaviour builds six waypoints in entity.nearCirclePoints and loops
 * the entity around them for 8 s. It then draws a left or right horizon-out heading and holds it
 * for 8 s more. Any other behaviour skips the loop and holds its own heading for 8 s from entry.
 * In both modes EnemyAIUtil.ChangeStateByDistance then picks the next state, unless the search
 * timer first switches to SearchTargetState.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunAwayPlayerFollowNearState : State
{
    private const float STEP_ONE_SUSTAIN=8.0f;
    private const float STEP_TWO_SUSTAIN=8.0f;
    /// <summary>
    /// Stored squared so it can be compared with sqrMagnitude without a square root: 150 units
    /// becomes 22500.
    /// </summary>
    private readonly float pickNextWaypointDistance=Mathf.Pow(150.0f,2);
    /// <summary>
    /// Seconds between heading refreshes while looping the waypoints.
    /// </summary>
    private readonly float changeRotateTime=0.3f;

    // ** BEGIN singleton elements
    private static RunAwayPlayerFollowNearState single;

    private RunAwayPlayerFollowNearState()
    {

    }
    public static RunAwayPlayerFollowNearState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowNearState();
        }

        return single;
    }
    // ** END singleton elements

    public void AIEnter(AIEntity entity)
    {
        cannonEnter(ref entity);
        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowNearState");
    }
	
	public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowNearState");
        
		return cannonExecute(ref entity);
    }
	
	public void AIExit(AIEntity entity)
    {
		entity.lastRandomSignal=Vector3.zero;
    }
	
	private void cannonEnter(ref AIEntity entity)
	{
		entity.lastEnterStateTime=Time.time;
		entity.lastEnterBehaviourTime=Time.time;
		// Set so that the circle mode draws its phase-two heading once, on the first tick after
		// the loop.
		entity.isStepTwoStart=true;
		
		// AIBehaviourList
		AIBehaviour currentBehaviour=EnemyAIUtil.ChooseBehaviour(entity.nearBehaviourList);
		if(currentBehaviour.command == AIBehaviourType.leftCircle || currentBehaviour.command==AIBehaviourType.rightCircle)
		{
			entity.inNearCircle=true;
			
			// The side is chosen before the points are built, because getCirclePoints turns by -60
			// or +60 degrees depending on it.
			getDirection(ref entity);
			getCirclePoints(ref entity);
			// Index 0 is the entity's own position, so the first waypoint sought is point 1.
			entity.currentNearIndex=0;
			entity.currentAIBehaviour=currentBehaviour;
		}
		else
		{
			entity.inNearCircle=false;

			// In this mode, phase two starts at entry and the 8 s loop is skipped.
			entity.stepTwoStartTime=Time.time;
			entity.stepTwoStartChangeTime=Time.time;
		
			entity.currentAIBehaviour=currentBehaviour;
		
			entity.lastRunAwayQuaternion = EnemyAIUtil.GetRotationByBehaviourType(entity.currentAIBehaviour, ref entity);
			
		}
	}
	
	private bool cannonExecute(ref AIEntity entity)
	{
		if(EnemyAIUtil.canSearchTime(ref entity))
		{
			entity.sm.ChangeState(SearchTargetState.Instance());
			return false;
		}
		
		if(!entity.inNearCircle)
		{
			if(!IsStepTwoOver(ref entity))
			{
				doStepTwo(ref entity);
				return true;
			}
			
		
			EnemyAIUtil.ChangeStateByDistance(entity);
			return false;
		}
		
		if(!IsStepOneOver(ref entity))
		{
			doStepOne(ref entity);
			return true;
		}
		
		// This block runs only once per entry, because the flag is cleared inside it.
		if(entity.isStepTwoStart)
		{
			entity.isStepTwoStart=false;
			entity.stepTwoStartTime=Time.time;
			entity.stepTwoStartChangeTime=Time.time;
			entity.lastEnterBehaviourTime=Time.time;
			
			entity.currentAIBehaviour=getCurrentAIBehaviour();

			entity.lastRunAwayQuaternion = EnemyAIUtil.GetRotationByBehaviourType(entity.currentAIBehaviour, ref entity);
		}
		
		if(!IsStepTwoOver(ref entity))
		{
			doStepTwo(ref entity);
			return true;
		}
		
		EnemyAIUtil.ChangeStateByDistance(entity);
		return true;
	}
	
	private bool IsStepOneOver(ref AIEntity entity)
	{
		if(entity.lastEnterStateTime+STEP_ONE_SUSTAIN<Time.time)
		{
			return true;
		}
		
		return false;
	}
	
	private bool IsStepTwoOver(ref AIEntity entity)
	{
		// In circle mode, with entry at t=0, the loop ends at t=8 and the heading is held until
		// t=16. Without the circle, the heading is held until t=8.
		if(entity.stepTwoStartTime+STEP_TWO_SUSTAIN<Time.time)
		{
			return true;
		}
		
		return false;
	}
	
	
	private void doStepOne(ref AIEntity entity)
	{
		Transform AIObjTransform = entity.AIObj.transform;
		Vector3 AIPosition=AIObjTransform.position;
		
		Vector3 destPosition=getDestPosition(ref entity);
		
		Vector3 directionToDest=destPosition-AIPosition;

		
		// For example, a waypoint 100 units away gives 10000, which is less than 22500, so the
		// index advances. The entity then aims at the next point and the refresh timer restarts.
		if(directionToDest.sqrMagnitude<pickNextWaypointDistance)
		{
			updateIndex(ref entity);
			destPosition=getDestPosition(ref entity);
			
			entity.lastRunAwayQuaternion=Quaternion.LookRotation(destPosition-AIPosition,Vector3.up);
			
			entity.lastRotateTime=Time.time;
		}
		
		float rotateSpeed=entity.otherRotateSpeed;
		// This steers with the heading as it stood before the timed refresh below, so a refresh
		// takes effect on the next tick.
		EnemyAIUtil.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, rotateSpeed);
		
		if(entity.lastRotateTime+changeRotateTime<Time.time)
		{
			entity.lastRunAwayQuaternion=Quaternion.LookRotation(destPosition-AIPosition,Vector3.up);
			entity.lastRotateTime=Time.time;
		}
	}

	private void doStepTwo(ref AIEntity entity)
	{
		// Only the change timestamp is refreshed here. The heading itself stays
		// lastRunAwayQuaternion for the whole phase.
		if(entity.stepTwoStartChangeTime+entity.nearStepTwoChangeTime<Time.time)
		{
			entity.stepTwoStartChangeTime=Time.time;
		}

		float rotateSpeed=entity.otherRotateSpeed;
		EnemyAIUtil.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, rotateSpeed);

	}

	private AIBehaviour getCurrentAIBehaviour()
    {
        AIBehaviour currentAIBehaviour=new AIBehaviour();
		// IsStepTwoOver uses STEP_TWO_SUSTAIN for this phase, not this 5 s time.
		currentAIBehaviour.time=5.0f;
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
	
	private void getDirection(ref AIEntity entity)
	{
		float rand=Random.value;
		
		if(rand>0.5)
		{
			entity.nearDirectionLeft=true;
		}
		else
		{
			entity.nearDirectionLeft=false;
		}
	}
	
	private void getCirclePoints(ref AIEntity entity)
	{
		// nearCirclePoints must already hold at least six entries, because the indexer writes
		// below do not grow the list. With a null target, the points from the previous build are
		// kept.
		Transform AIObjTransform = entity.AIObj.transform;
		Transform target= entity.targetTransform;
		List<Vector3> nearCirclePoints=entity.nearCirclePoints;
		
        if(target==null)
		{
			return;
		}

		// update 0 index
		Vector3 preDirection=AIObjTransform.position-target.position;
		preDirection.y=0;
		
		float centerHeight=(AIObjTransform.position.y+target.position.y)/2;
		
		nearCirclePoints[0]=new Vector3(AIObjTransform.position.x,centerHeight,AIObjTransform.position.z);
		
		// update other
		Quaternion preDestQauternion=Quaternion.LookRotation(preDirection,Vector3.up);
		
		int edgeValue=DataMgrSingleton<EtcParam>.Inst.aiRhombusEdge;
		// update edge center ,north
		Vector3 edgeCenter=AIObjTransform.position-(preDirection.normalized)*edgeValue;
		edgeCenter.y=centerHeight;
		
		float currentRotateAngle=60;
		
		if(entity.nearDirectionLeft)
		{
			currentRotateAngle = -60;
		}
		
		for(int i=1;i<6;i++)
		{
			// The rotation accumulates, so point i lies at i×60 degrees, or i×-60 degrees for
			// left, from the centre-to-entity direction.
			Quaternion currentDestQauternion=preDestQauternion*Quaternion.Euler(0,currentRotateAngle,0);
			
			Vector3 roomTangent=currentDestQauternion*Vector3.forward;
			
			Vector3 thisPoint=edgeCenter+(roomTangent.normalized)*edgeValue;
			
			nearCirclePoints[i]=thisPoint;
		    
			preDestQauternion=currentDestQauternion;
 		}
	
	}
	
	private Vector3 getDestPosition(ref AIEntity entity)
	{
		Vector3 destPosition=Vector3.zero;
		
		// Waypoint 5 wraps back to point 0, closing the loop.
		if(entity.currentNearIndex==5)
		{
			destPosition=entity.nearCirclePoints[0];
		}
		else
		{
			destPosition=entity.nearCirclePoints[entity.currentNearIndex+1];
		}
		
		return destPosition;
	}
	
	private void updateIndex(ref AIEntity entity)
	{
		if(entity.currentNearIndex==5)
		{
			entity.currentNearIndex=0;
		}
		else
		{
			entity.currentNearIndex++;
		}
	}
	
	private void drawCircleLine(ref AIEntity entity)
	{
		List<Vector3> nearCirclePoints=entity.nearCirclePoints;
		// Draws the six hexagon edges in red in the Scene view, with the last edge joining point 5
		// back to point 0.
		for(int i=0;i<6;i++)
		{
			if(i==5)
			{
				Debug.DrawLine(nearCirclePoints[i],nearCirclePoints[0],Color.red);
				break;
			}
			Debug.DrawLine(nearCirclePoints[i],nearCirclePoints[i+1],Color.red);
		}
	}

} // end class
