/*
 * Abstract base for the special-move states. Instance returns the robot singleton for RobotPlanes
 * and BossPlanes and the AI singleton for all other types, and caches the result in a static field
 * that clearObj drops. startSpecial marks an entity as performing a given command and records its
 * balance rotation.
 */
using UnityEngine;

public abstract class SpecialMoveState : State
{
	//单例实例
	private static SpecialMoveState single = null;

	
	public abstract void AIEnter(AIEntity aiObj);
	
	/// <summary>
	/// 执行角色行为
	/// </summary>
	public abstract bool AIExcute(ref AIEntity aiObj);
	
	/// <summary>
	/// 退出状态
	/// </summary>
	public abstract void AIExit(AIEntity aiObj);

	/// <summary>
	/// 禁止外部实例类
	/// </summary>
	protected SpecialMoveState() {
	}
    


	/// <summary>
	/// 获取特殊发射状态行为单件
	/// </summary>
	public static SpecialMoveState Instance(SpecificType specificType){
		
		if (specificType == SpecificType.RobotPlanes || specificType == SpecificType.BossPlanes) {
			single =  RobotSpecialMoveState.Instance ();
		}else{
			single =  AISpecialMoveState.Instance ();
		}		
		return single;	

	}	


    /// <summary>
    /// Only the base field is cleared, and the subclasses keep their own instances.
    /// </summary>
    public static void clearObj(){       
        single = null;        
    }


	public static void startSpecial(ref AIEntity entity,AIBehaviourType command) {

		entity.doSpecial = true;

        entity.currentSpecialBehaviour = new AISpecialBehaviour(command);

		//初始化参数(设置水平旋转不变)
		Transform t = entity.AIObj.transform;
		entity.balanceRotate = (t.rotation * Quaternion.Euler(180f, 0f, 0f)).eulerAngles + new Vector3(0, 0, 180f);
		entity.balanceRotateQua = Quaternion.Euler(entity.balanceRotate);
	}


}
