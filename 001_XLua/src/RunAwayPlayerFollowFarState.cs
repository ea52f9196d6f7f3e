using System.Collections.Generic;
using UnityEngine;

public class RunAwayPlayerFollowFarState : State {
	
	private static RunAwayPlayerFollowFarState single = null;	

	private static List<float> behaviourTimeList = new List<float>();
	
	private RunAwayPlayerFollowFarState() {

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
	public static RunAwayPlayerFollowFarState Instance(){

		if (single == null) {
			single = new RunAwayPlayerFollowFarState();
		}
		return single;
	}	
	
	/// <summary>
	/// 进入状态
	/// </summary>
	public void AIEnter(AIEntity entity){
		
        #if DEBUG_GAME
		Debug.Log("--------------enter RunAwayPlayerFollowFarState");
        #endif

        entity.lastEnterStateTime = Time.time;
        entity.behaviourList = entity.farBehaviourList;
        ResetBehaviour(entity);

		EnemyAIUtil.debugInfo("enter RunAwayPlayerFollowFarState");
	}
	
	/// <summary>
	/// 执行AI行为
	/// </summary>
	public bool AIExcute(ref AIEntity entity){
		EnemyAIUtil.debugInfo("execute RunAwayPlayerFollowFarState");
		
		//检测搜索目标状态		
		if (EnemyAIUtil.canSearchTime(ref entity)){
			entity.sm.ChangeState (SearchTargetState.Instance());
			return false;
		}
		
		if (Time.time > entity.lastEnterBehaviourTime + entity.currentAIBehaviour.time) {

			if (EnemyAIUtil.IsInAwareDistance(ref entity)) {	
				entity.sm.ChangeState(RunAwayPlayerFollowMidDisState.Instance());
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
	

	/// <summary>
	/// 获取行为持续时间
	/// </summary>
	private static float getBehaviourTime(){
		
		int count = behaviourTimeList.Count;
		int nIndex = UnityEngine.Random.Range (0, count);		
		return behaviourTimeList [nIndex];		
	}


    private void ResetBehaviour(AIEntity entity) {
        entity.lastEnterBehaviourTime = Time.time;               
        entity.currentAIBehaviour = getCommandPara_new(ref entity);
        entity.currentAIBehaviour.time = getBehaviourTime();     
        entity.lastRunAwayQuaternion = EnemyAIUtil.GetRotationByBehaviourType(entity.currentAIBehaviour, ref entity);
    }
	
	private AIBehaviour getCommandPara_new(ref AIEntity entity){
        
        AIBehaviour command = new AIBehaviour();
        		
        if (entity.behaviourList != null) {
            command = EnemyAIUtil.ChooseBehaviour (entity.behaviourList);           
        }

		return command;
	}

}
