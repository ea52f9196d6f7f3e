using System.Collections.Generic;
using UnityEngine;

public class RunAwayPlayerFollowMidDisLowState : State {
		
	private static RunAwayPlayerFollowMidDisLowState single = null;

	public static List<float> behaviourTimeList = new List<float>();

	private RunAwayPlayerFollowMidDisLowState() {

        behaviourTimeList.Clear();
        behaviourTimeList.Add(6f);
        behaviourTimeList.Add(8f);
        behaviourTimeList.Add(10f);
        behaviourTimeList.Add(12f);
        behaviourTimeList.Add(14f);

	}

		
	/// <summary>
	/// 获取AI状态单件
	/// </summary>
	public static RunAwayPlayerFollowMidDisLowState Instance(){

		if (single == null) {
			single = new RunAwayPlayerFollowMidDisLowState();
		}
		return single;
	}	
	
	/// <summary>
	/// 进入状态
	/// </summary>
	public void AIEnter(AIEntity entity){
		
        #if DEBUG_GAME
		Debug.Log("--------------enter RunAwayPlayerFollowLowState");
        #endif

        entity.lastEnterStateTime = Time.time;
        ResetBehaviour(entity);

		EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowLowState");
	}
	
	/// <summary>
	/// 执行AI行为
	/// </summary>
	public bool AIExcute(ref AIEntity entity){
		EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowLowState");
		
		//检测搜索目标状态		
		if (EnemyAIUtil.canSearchTime(ref entity)){
			entity.sm.ChangeState (SearchTargetState.Instance());
			return false;
		}
		
		if (Time.time > entity.lastEnterBehaviourTime + entity.currentAIBehaviour.time) {
			
			if (!EnemyAIUtil.IsInAwareDistance(ref entity)) {	
				
				entity.sm.ChangeState(RunAwayPlayerFollowFarState.Instance());
				return false;
			}
			
			if (EnemyAIUtil.IsNearTarget(ref entity)) {				
				entity.sm.ChangeState(RunAwayPlayerFollowNearState.Instance());
				return false;
			}else {	
				
				ResetBehaviour(entity);
			}
		}
		
		float rotateSpd = entity.otherRotateSpeed;
		EnemyAIUtil.setRotateDirection_new2(ref entity, entity.lastRunAwayQuaternion, rotateSpd);

		return true;		
	}
	
	/// <summary>
	/// 退出状态
	/// </summary>
	public void AIExit(AIEntity entity){
		entity.lastRandomSignal = Vector3.zero;		
	}
	
	
	private void ResetBehaviour(AIEntity entity) {
       
        entity.currentAIBehaviour = getCommandPara_new(ref entity);
        entity.currentAIBehaviour.time = getBehaviourTime();      
        entity.lastEnterBehaviourTime = Time.time;           
        entity.lastRunAwayQuaternion = EnemyAIUtil.GetRotationByBehaviourType(entity.currentAIBehaviour, ref entity);
    }

	/// <summary>
	/// 获取行为持续时间
	/// </summary>
	private static float getBehaviourTime(){
		
		int count = behaviourTimeList.Count;
		int nIndex = (int)(UnityEngine.Random.Range (0, count - 0.01f));		
		return behaviourTimeList [nIndex];
		
	}	

	
	private AIBehaviour getCommandPara_new(ref AIEntity entity){
        
        AIBehaviour command = new AIBehaviour();

        if (entity.lastChangeDirectionTime + entity.changeDirectionTime < Time.time) {

            float ra = UnityEngine.Random.value;
            
            if (ra > 0.5f) {
                //命令取反
                changeBehaviourList(ref entity);        
            }

            entity.lastChangeDirectionTime = Time.time;
        }

        updateBehaviourListByDistance (ref entity);
        
        if (entity.behaviourList != null) {
            command = EnemyAIUtil.ChooseBehaviour (entity.behaviourList);       
        }   
        
		return command;
	}

    private void updateBehaviourListByDistance(ref AIEntity entity){
        
        if (entity.currentLeft) {
            entity.behaviourList = entity.leftBehaviourList;
        }else {
            entity.behaviourList = entity.rightBehaviourList;
        }
    }

    private void changeBehaviourList(ref AIEntity entity){

		entity.currentLeft = !entity.currentLeft;
    }
}
