using UnityEngine;

public class RobotSpecialMoveState : SpecialMoveState {
    private static RobotSpecialMoveState single;
    
    public float beFiringDistance = Mathf.Pow (1000, 2);

    public float judgeRotateTargetDistance = Mathf.Pow (1500, 2);

    private RobotSpecialMoveState() {

    }
    
    public static RobotSpecialMoveState Instance() {
        if (single == null) {
            single = new RobotSpecialMoveState ();
        }
        return single;
    }

    public override void AIEnter(AIEntity entity){
    }
    
    public override bool AIExcute(ref AIEntity entity){

        if ( entity.doSpecial){
            #if DEBUG_GAME
            Debug.Log("execute RobotSpecialMoveState");
            #endif
            EnemyAIUtil.debugInfo("execute RobotSpecialMoveState");

            if (EnemyAIUtil.isInCannonCondition(ref entity) ){      
                
                cannonFireRotate (ref entity);
                
                cannonFire (ref entity);
            }

            doSpecialMove (ref entity);

            return true;
 			
		} else {

            if (judgeCannonFire(ref entity)){
                return false;
            }

            if (judgeMissileFire2(ref entity)){
                return false;
            }

		}

        // 到达技能攻击距离
		return false;
    }
    
    public override void AIExit(AIEntity entity){
    }


    private bool judgeCannonFire(ref AIEntity entity){
        
        if (!entity.isCannonFireFirst && entity.cannonFireFirstTime + 2f < Time.time) {
            
            EnemyAIUtil.beCannonFireReset (ref entity);
        }

        if (entity.aiPlaneAction.isBeCannonFired) {
            
            if (entity.isCannonFireFirst) {
                entity.isCannonFireFirst = false;
                
                entity.cannonFireFirstTime = Time.time;

            }
            
            entity.cannonFireCount ++;
            
            if (entity.cannonFireCount >= 5 && Time.time - entity.cannonFireFirstTime < 1f) {

                Transform t = entity.AIObj.transform;
                Transform targetT = entity.targetTransform;
                if (targetT == null) {
                    return false;
                }

                //当子弹射过来的时候玩家在飞机前，减慢行为
                float dot = Vector3.Dot (t.forward, targetT.forward);
               
                if (dot < -0.7f) {
                    EnemyAIUtil.beCannonFireReset (ref entity);
                } else {                  
                    startSpecial (ref entity, AIBehaviourType.back);
                    return true;
                }

            }
        }
        
        return false;
    }


    private bool judgeMissileFire(ref AIEntity entity){


		if (EnemyAIUtil.BeLocked(ref entity) && entity.beFiringDistanceSqrm != 0 && !entity.isBeLocked) {
			entity.isBeLocked = true;
			entity.specailAwareTime = Time.time;

			if (entity.beFiringDistanceSqrm < beFiringDistance) {
				entity.specailAwareIntervalTime = 0.2f;
			} else {
				entity.specailAwareIntervalTime = 0.5f;
			}

		}

		if (entity.isBeLocked) {
            
			cannonFireRotate(ref entity);
			
			if (entity.specailAwareTime + entity.specailAwareIntervalTime < Time.time && entity.beFiringDistanceSqrm < entity.beFiringAwareDistance) {
			    
                startSpecialMove(ref entity);
			}
			
			return true;

		}else {
			return false;
		}

    }

    private bool judgeMissileFire2(ref AIEntity entity){
        
        if (entity.beFiringMissileTF == null) {
            return false;
        }

        if (EnemyAIUtil.BeLocked(ref entity) && entity.beFiringDistanceSqrm != 0 && !entity.isBeLocked) {
            entity.isBeLocked = true;
            entity.specailAwareTime = Time.time;
            
            entity.specailAwareIntervalTime = 0.1f;

            entity.isFiringRotateTarget = isRotateTarget (ref entity);
        }
        
        if (entity.isBeLocked) {
            
            Transform t = entity.AIObj.transform;
            
            if (entity.specailAwareTime + entity.specailAwareIntervalTime < Time.time && entity.beFiringDistanceSqrm < entity.beFiringAwareDistance) {           

                if (t.InverseTransformPoint(entity.beFiringMissileTF.position).z > 0) {
                       startSpecialMove (ref entity);
                }
            }
            
            return true;
        }else {
            return false;
        }

    }


    private bool isRotateTarget(ref AIEntity entity) {

		bool isRotate = true;

		Transform t = entity.AIObj.transform;
		Transform msTF = entity.beFiringMissileTF;
		if (msTF == null) {
			return true;
		}

		if (entity.beFiringDistanceSqrm < judgeRotateTargetDistance) {
		
			Vector3 msDir = t.position - msTF.position;
			Vector3 srcDir = t.forward;

			float dot = Vector3.Dot (msDir.normalized, srcDir.normalized);
	
			if (dot > 0 && dot < 0.4f) {

				isRotate = false;
			}
		}

		return isRotate;
    }


    private void setBeFireRotation(ref AIEntity entity){

		Transform t = entity.AIObj.transform;
		Transform msTF = entity.beFiringMissileTF;

		if (msTF == null) {
			return;
		}

		Quaternion TargetRotation = Quaternion.identity;

		if (entity.isFiringRotateTarget) {
			TargetRotation = Quaternion.LookRotation (msTF.position - t.position);
		}else{			
			TargetRotation = Quaternion.LookRotation (t.position - msTF.position);
		}

		EnemyAIUtil.setRotateDirection_new2(ref entity, TargetRotation, 60f);

	}


	private void startSpecialMove(ref AIEntity entity){

        #if DEBUG_GAME      
		Debug.Log ("startSpecialMove specialProp: " + entity);
        #endif

		Transform t = entity.AIObj.transform;
		Transform targetT = entity.targetTransform;
		Transform msTF = entity.beFiringMissileTF;

		if (targetT == null || msTF == null) {
			return;
		}		
       
        Vector3 targetPos = msTF.position - t.position;
		Vector3 srcRight = t.right;

		float dot = Vector3.Dot (targetPos, srcRight);

		if (dot > 0) {
			startSpecial (ref entity, AIBehaviourType.left);
		}else{
			startSpecial (ref entity, AIBehaviourType.right);
		}
	}


	public bool judgeSpecialMove(float specialProp) {
		
		float r = UnityEngine.Random.value;
		
		if (r > 1f - specialProp) {
			return true;
		}
		
		return false;
	}

	private void doSpecialMove(ref AIEntity entity) {
		
		//执行命令
		doCommand (ref entity, entity.currentSpecialBehaviour.command);
	}

	private void doCommand(ref AIEntity entity,AIBehaviourType command) {
		
		if (command ==  AIBehaviourType.left) {
			EnemyAIUtil.DoLeft (ref entity);
		} else if (command ==  AIBehaviourType.right) {
			EnemyAIUtil.DoRight (ref entity);
		} else if (command ==  AIBehaviourType.back) {
			EnemyAIUtil.DoBack (ref entity);
		} else if (command ==  AIBehaviourType.rapidBack) {
            EnemyAIUtil.DoRapidBack(ref entity);
        } else {
			EnemyAIUtil.DoTop (ref entity);
		}
	}

    public void cannonFire(ref AIEntity entity){


    }

    public void cannonFireRotate(ref AIEntity entity){

   		EnemyAIUtil.setRotateDirection_predict(ref entity, entity.searchRotateSpeed);

    }
}
