/*
 * Runs a mid-distance escape pattern. For the first startRunAwayFollowTimeInterval seconds after
 * entry it only picks a left or right behaviour list at random on each tick. After that it turns
 * the entity toward lastRunAwayQuaternion and rerolls the behaviour whenever its randomly drawn
 * duration runs out. When a behaviour ends, leaving aware distance switches to
 * RunAwayPlayerFollowFarState, and being near switches to RunAwayPlayerFollowNearState, both
 * before any reroll. Per-entity progress lives on the AIEntity; the singleton holds only the
 * shared duration list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunAwayPlayerFollowMidDisState : State
{
    // ** BEGIN singleton elements
    private static RunAwayPlayerFollowMidDisState single;

    private RunAwayPlayerFollowMidDisState()
    {
        // The list is static, so it is cleared before it is filled, which leaves exactly these
        // five durations.
        behaviourTimeList.Clear();
        behaviourTimeList.Add(6.0f);
        behaviourTimeList.Add(8.0f);
        behaviourTimeList.Add(10.0f);
        behaviourTimeList.Add(12.0f);
        behaviourTimeList.Add(14.0f);
    }
	
	private static List<float> behaviourTimeList=new List<float>();
	
    public static RunAwayPlayerFollowMidDisState Instance()
    {
        if (single == null)
        {
            single = new RunAwayPlayerFollowMidDisState();
        }

        return single;
    }
    // ** END singleton elements


    public void AIEnter(AIEntity entity)
    {

		entity.lastEnterStateTime=Time.time;
		
		ResetBehaviour(entity);
		
        EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowState");
    }

    public bool AIExcute(ref AIEntity entity)
    {
        EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowState");
		
		if(EnemyAIUtil.canSearchTime(ref entity))
		{
			entity.sm.ChangeState(SearchTargetState.Instance());
			return false;
		}
			
		// The behaviour timer starts at entry, so this window counts against the first behaviour.
		// With an interval of 3 s and a drawn duration of 6 s, the first reroll happens 6 s after
		// entry.
		if((entity.lastEnterStateTime+entity.startRunAwayFollowTimeInterval)>Time.time)
		{
			// Keeping this stamp current during the window delays any side flip in
			// getCommandPara_new until changeDirectionTime after the window ends.
			entity.lastChangeDirectionTime=Time.time;
			changeBehaviourListRandom(ref entity);
			return true;
		}
						
		// over time and distance 
		if(Time.time>(entity.lastEnterBehaviourTime+entity.currentAIBehaviour.time))
		{
			// over distance
			if(!EnemyAIUtil.IsInAwareDistance(ref entity))
			{
				entity.sm.ChangeState(RunAwayPlayerFollowFarState.Instance());
				return false;
			}
			
			// over distance near
			if(EnemyAIUtil.IsNearTarget(ref entity))
			{
				entity.sm.ChangeState(RunAwayPlayerFollowNearState.Instance());
				return false;
			}
			
			// The entity is still between the aware and near distances, so it stays in this state
			// and picks a new behaviour, duration and heading.
			ResetBehaviour(entity);
		}
		
		// do behaviour
		float rotateSpeed=entity.otherRotateSpeed;
		// The heading was fixed at the last reset, so the entity keeps turning toward the same
		// rotation until the next one.
		EnemyAIUtil.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, rotateSpeed);
      
		return true;
    }

    public void AIExit(AIEntity entity)
    {
		entity.lastRandomSignal=Vector3.zero;
    }
	
	private static float getBehaviourTime()
	{
		int maxCommandCount=behaviourTimeList.Count;
		
        // The int overload of Random.Range excludes its upper bound, so each of the five durations
        // is equally likely.
        int randomIndex = UnityEngine.Random.Range(0, maxCommandCount);
		
       return behaviourTimeList[randomIndex];
	}
	
	private void ResetBehaviour(AIEntity entity)
	{
		entity.currentAIBehaviour = getCommandPara_new(ref entity);
		// The drawn duration replaces whatever time ChooseBehaviour set on the behaviour.
		entity.currentAIBehaviour.time=getBehaviourTime();
		entity.lastEnterBehaviourTime=Time.time;
		
		entity.lastRunAwayQuaternion = EnemyAIUtil.GetRotationByBehaviourType(entity.currentAIBehaviour, ref entity);
	}
	
	private AIBehaviour getCommandPara_new(ref AIEntity entity)
    {
        AIBehaviour currentAIBehaviour=new AIBehaviour();
            
		// A side flip is considered at most once per changeDirectionTime. Even when the coin keeps
		// the side, the stamp is refreshed.
		if((entity.lastChangeDirectionTime+entity.changeDirectionTime)<Time.time)
		{
			float nextRandomValue = UnityEngine.Random.value;

			if(nextRandomValue>0.5f)
			{
				changeBehaviourList(ref entity);
			}
			
			entity.lastChangeDirectionTime=Time.time;
		}
			
		// With no list chosen yet, a default-constructed AIBehaviour is returned.
		if(entity.behaviourList!=null)
		{
			currentAIBehaviour = EnemyAIUtil.ChooseBehaviour(entity.behaviourList);
		}
		
        return currentAIBehaviour;
    }
	
	private void changeBehaviourListRandom(ref AIEntity entity)
	{
		float nextRandomValue = UnityEngine.Random.value;

		if(nextRandomValue>0.5f)
		{
			entity.currentLeft=false;
			entity.behaviourList=entity.rightBehaviourList;
		}
		else
		{
			entity.currentLeft=true;
			entity.behaviourList=entity.leftBehaviourList;
		}	
	}
    
	private void changeBehaviourList(ref AIEntity entity)
	{
		if(entity.currentLeft)
		{
			entity.currentLeft=false;
			entity.behaviourList=entity.rightBehaviourList;
		}
		else
		{
			entity.currentLeft=true;
			entity.behaviourList=entity.leftBehaviourList;
		}	
	}
	
	
} // end class
