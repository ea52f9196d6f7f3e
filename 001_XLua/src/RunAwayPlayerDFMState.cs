using System.Collections.Generic;
using UnityEngine;

public class RunAwayPlayerDFMState : State {

	private static RunAwayPlayerDFMState single = null;	

	private static List<float> behaviourTimeList = new List<float>();

	private RunAwayPlayerDFMState() {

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
	public static RunAwayPlayerDFMState Instance(){

		if (single == null) {
			single = new RunAwayPlayerDFMState();
		}
		return single;
	}	
	
	/// <summary>
	/// 进入状态
	/// </summary>
	public void AIEnter(AIEntity entity){
		
        #if DEBUG_GAME
		Debug.Log("--------------enter RunAwayPlayerDFMState");
        #endif

        entity.lastEnterStateTime = Time.time;
        ResetBehaviour(entity);

		EnemyAIUtil.debugInfo("enter RunAwayPlayerDFMState");
	}
	
	/// <summary>
	/// 执行AI行为
	/// </summary>
	public bool AIExcute(ref AIEntity entity){
		EnemyAIUtil.debugInfo("execute RunAwayPlayerDFMState");

        if (Time.time - entity.lastEnterStateTime > 15f) {
            entity.sm.ChangeState(RunAwayPlayerFollowFarState.Instance());
            return false;
        }
        
		if (entity.lastEnterStateTime + entity.startRunAwayFollowTimeInterval > Time.time) {
            
            entity.lastChangeDirectionTime = Time.time;
            changeBehaviourListRandom (ref entity);
			
			return true;
		}

		if (entity.lastEnterBehaviourTime + entity.currentAIBehaviour.time < Time.time) {	
			ResetBehaviour(entity);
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

        if (entity.behaviourList != null) {
            command = EnemyAIUtil.ChooseBehaviour(entity.behaviourList);        
        }
        
		return command;
	}

    private void changeBehaviourListRandom(ref AIEntity entity){

        float ra = UnityEngine.Random.value;
        
        if (ra > 0.5f) {
            entity.currentLeft = false;
            entity.behaviourList = entity.beDfmLeftBehaviourList;
        }else{
            entity.currentLeft = true;
            entity.behaviourList = entity.beDfmRightBehaviourList;
        }
    }

    private void changeBehaviourList(ref AIEntity entity){

        if (entity.currentLeft) {
            entity.currentLeft = false;
            entity.behaviourList = entity.beDfmLeftBehaviourList;
        }else{
            entity.currentLeft = true;
            entity.behaviourList = entity.beDfmRightBehaviourList;
        }
    }
}
