/*
 * Steers the entity away from nearby colliders. At most once per detectTerrianIntervalTime it
 * casts rays from the entity's transform. A hit stores a new heading in currentDir and sets
 * isTouchTerrian. While that flag stays set, each AIExcute call turns the entity toward currentDir
 * at rotateSpeed and returns true.
 */
using UnityEngine;

/// <summary>
/// 避开地形状态
/// </summary>
public class AvoidTerrianState : State
{
	//单例实例
	private static AvoidTerrianState single = null;

	/// <summary>
	/// 围绕横滚转的速度
	/// </summary>
	private const float rotateSpeed = 45;

	/// <summary>
	/// 判断碰撞物的距离大约
	/// </summary>
	private const float hitActorDistance = 1000;

	private AvoidTerrianState()
	{		
	}
	
	
	/// <summary>
	/// 获取AI状态单件
	/// </summary>
	public static AvoidTerrianState Instance(){
		
		if (single == null) {		
			single = new AvoidTerrianState();
		}
		return single;
	}	
	
	
	public void AIEnter(AIEntity entity){
	}
	
	/// <summary>
	/// 执行AI行为
	/// 				
	/// </summary>
	public bool AIExcute(ref AIEntity entity){       


        // The raycasts are throttled, but the flag and heading from the last probe persist, so
        // turning continues on frames that skip them.
        if (entity.avoidTerrianStartTime + entity.detectTerrianIntervalTime < Time.time) {

            entity.avoidTerrianStartTime = Time.time;

            Vector3 dir = Vector3.zero;
            if (isInAvoidTerrianCondition(ref entity,ref dir)){

                entity.isTouchTerrian = true;

                //锁定这段时间内不再更新

                entity.currentGlobalLastRotateTime = Time.time;

                entity.currentDir = dir;
                
            }else{
                entity.isTouchTerrian = false;
            }
        }

		if (entity.isTouchTerrian){   

			doAvoidTerrian(ref entity);         

			EnemyAIUtil.debugInfo("execute AvoidTerrianState");
			return true;				        
		}
		return false;
	}			
	
	public void AIExit(AIEntity entity){
	}	
	

    /// <summary>
    /// GetAvoidDir returns forward unchanged only when no ray hits, so any difference from forward
    /// means terrain was found.
    /// </summary>
    private bool isInAvoidTerrianCondition(ref AIEntity srcEntity,ref Vector3 dir){

        Transform t = srcEntity.AIObj.transform;
        Vector3 srcDir = t.forward;
        
        dir = GetAvoidDir (ref srcEntity);
   

        if (dir != srcDir) {
            return true;
        }

        return false;
    }


	private Vector3 getUpdatedDir(Vector3 direction){
		
		return direction.normalized;
	}


	/// <summary>
	/// 做避开地形的行为
	/// </summary>
	/// <param name="entity">Entity.</param>
	private void doAvoidTerrian(ref AIEntity entity){    
		
		// Uses world up as the up hint; currentDir does not need to be unit length for
		// LookRotation.
		entity.currentGlobalQuaternion = Quaternion.LookRotation(entity.currentDir, Vector3.up);

		EnemyAIUtil.setRotateDirection_new2(ref entity,entity.currentGlobalQuaternion, rotateSpeed);

	}




    private Vector3 GetAvoidDir(ref AIEntity srcEntity)
    {
        Transform t = srcEntity.AIObj.transform;
        RaycastHit hit;
        Vector3 dir = t.forward;

        // This mask is passed to every raycast below and limits which layers can be hit.
        int layerMask = 3088;

        // The rays are tried in a fixed order and the first hit wins: forward from 10 units left,
        // then from 10 units right, then left, right, up and down from the centre. A forward hit
        // gives forward minus twice forward, which is -forward, a full reversal.
        if (Physics.Raycast(t.TransformPoint(-10.0f, 0, 0), t.forward, out hit, hitActorDistance, layerMask))
        {

            dir += -t.forward * 2;
            // Each hit returns forward turned away from the side that was hit.
            return dir;
        }

        if (Physics.Raycast(t.TransformPoint(10.0f, 0, 0), t.forward, out hit, hitActorDistance, layerMask))
        {

            dir += -t.forward * 2;
            return dir;

        }
        // A side, top or bottom hit adds the opposite axis to forward, e.g. a hit on the left
        // gives forward + right, a heading 45 degrees away from it.
        if (Physics.Raycast(t.position, -t.right, out hit, hitActorDistance, layerMask))
        {
            dir += t.right;
            return dir;

        }
        if (Physics.Raycast(t.position, t.right, out hit, hitActorDistance, layerMask))
        {
            dir += -t.right;
            return dir;

        }
        if (Physics.Raycast(t.position, t.up, out hit, hitActorDistance, layerMask))
        {
            dir += -t.up;
            return dir;

        }
        if (Physics.Raycast(t.position, -t.up, out hit, hitActorDistance, layerMask))
        {
            dir += t.up;
            return dir;

        }

        // With no hit, forward is returned unchanged.
        return dir;
    }
}
