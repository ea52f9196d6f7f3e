using System.Collections.Generic;
using UnityEngine;

public class RunAwayPlayerFollowMidDisHighState : State {

	private static RunAwayPlayerFollowMidDisHighState single = null;

	private static List<float> behaviourTimeList = new List<float>();

	private RunAwayPlayerFollowMidDisHighState() {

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
	public static RunAwayPlayerFollowMidDisHighState Instance(){

		if (single == null) {
			single = new RunAwayPlayerFollowMidDisHighState();
		}
		return single;
	}	
	
	/// <summary>
	/// 进入状态
	/// </summary>
	public void AIEnter(AIEntity entity){
		
        #if DEBUG_GAME
		Debug.Log("--------------enter RunAwayPlayerFollowHighState");
        #endif

        entity.lastEnterStateTime = Time.time;
        ResetBehaviour(entity);

		EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowHighState");
	}
	
	/// <summary>
	/// 执行AI行为
	/// </summary>
	public bool AIExcute(ref AIEntity entity){
		EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowHighState");

		//检测搜索目标状态		
		if (EnemyAIUtil.canSearchTime(ref entity)){
			entity.sm.ChangeState (SearchTargetState.Instance());
			return false;
		}

        
        if (entity.lastEnterStateTime + entity.startRunAwayFollowTimeInterval > Time.time) {
            
            entity.lastChangeDirectionTime = Time.time;
            changeBehaviourListRandom (ref entity);
            
            return true;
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
				
                ResetBehaviour (entity);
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
        entity.lastEnterBehaviourTime = Time.time;        
        entity.currentAIBehaviour = getCommandPara_new(ref entity);
        entity.currentAIBehaviour.time = getBehaviourTime();      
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

    private void changeBehaviourListRandom(ref AIEntity entity){
        
        float ra = UnityEngine.Random.value;
        
        if (ra > 0.5f) {
            entity.currentLeft = false;
        }else{
            entity.currentLeft = true;
        }
        
    }

    private void changeBehaviourList(ref AIEntity entity){
        
        if (entity.currentLeft) {
            entity.currentLeft = false;
        }else{
            entity.currentLeft = true;
        }
    }
}
