/*
 * Static helpers for enemy aircraft AI, all working on an AIEntity passed by reference.
 * ChooseBehaviour picks a behaviour from cumulative probabilities, and GetRotationByBehaviourType
 * turns that behaviour's command into a goal rotation relative to the target. The Do* maneuvers
 * are meant to be called once per frame: each advances a counter in entity.specialRotated until it
 * passes a threshold, then calls setSpecialMoveReset, which zeroes the counters for the next
 * maneuver. The remaining methods test distance, angle, timing and chance against the target, or
 * turn the aircraft toward it and bank the model in entity.fighterTF to match the turn.
 */
using System.Collections.Generic;
using UnityEngine;
using MyDebug;
using System;

public class EnemyAIUtil
{
	/// <summary>
	///调试信息
	/// </summary>
	public static bool showDebug = false;
	/// <summary>
	/// Writes only when the build's debug flag and the static showDebug switch are both on; with
	/// either off the call does nothing.
	/// </summary>
	public static void debugInfo(string info)
	{
		if (MyDebug.Debug.isDebugBuild && showDebug) {
			MyDebug.Debug.Log(info);
		}
	}
	
	/// <summary>
	/// Returns identity when there is no target or the command is not listed. The side cases start
	/// from the target's yaw and add a yaw offset: with the target at yaw 30, leftHorizon gives 30
	/// - 90 = -60. The Up cases then pitch -45° and the Down cases +45° about the local x axis. The
	/// In and Out variants swap between offsets of 45° and 150° depending on isBackOfTarget.
	/// </summary>
	public static Quaternion GetRotationByBehaviourType(AIBehaviour behaviour, ref AIEntity entity)
	{
		Transform srcTF = entity.AIObj.transform;
		Transform destTF = entity.targetTransform;
		if(destTF == null){
			return Quaternion.identity;
		}
		AIBehaviourType behaviourType = behaviour.command;
		
		Quaternion overrideQua = Quaternion.identity;
		
		// Every horizon case discards the target's pitch and roll by taking only
		// destTF.eulerAngles.y, so the goal rotation stays level before any extra pitch is
		// applied.
		if(behaviourType == AIBehaviourType.leftHorizon){
			overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -90.0f, 0);
		}else if(behaviourType == AIBehaviourType.leftHorizonIn){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -45.0f, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -150.0f, 0);
			}
			
		}else if(behaviourType == AIBehaviourType.leftHorizonOut){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -150.0f, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -45.0f, 0);
			}
		}else if(behaviourType == AIBehaviourType.leftUpHorizon){
			overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -90.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);
		}else if(behaviourType == AIBehaviourType.leftUpHorizonIn){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -45.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -150.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);
			}
		}else if(behaviourType == AIBehaviourType.leftUpHorizonOut){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -150.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -45.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);
			}
		}else if(behaviourType == AIBehaviourType.leftDownHorizon){
			overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -90.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
		}else if(behaviourType == AIBehaviourType.leftDownHorizonIn){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -45.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -150.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
			}
		}else if(behaviourType == AIBehaviourType.leftDownHorizonOut){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -150.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, -45.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
			}
		}else if(behaviourType == AIBehaviourType.top){
			// top and down keep the AI's own yaw and only pitch nose-up (-89) or nose-down (+89).
			overrideQua = Quaternion.Euler (-89.0f, srcTF.eulerAngles.y, 0);
		}else if(behaviourType == AIBehaviourType.topIn){
			// The In variants aim along the AI-to-target direction and the Out variants along the
			// reverse direction. Only the yaw of LookRotation is kept, and a fixed 45° pitch
			// replaces the rest.
			Vector3 heading = destTF.position - srcTF.position;
			overrideQua= Quaternion.LookRotation (heading);
			Vector3 eular = overrideQua.eulerAngles;
			overrideQua = Quaternion.Euler (-45.0f, eular.y, 0);
		}else if(behaviourType == AIBehaviourType.topOut){
			Vector3 heading = srcTF.position - destTF.position;
			overrideQua= Quaternion.LookRotation (heading);
			Vector3 eular = overrideQua.eulerAngles;
			overrideQua = Quaternion.Euler (-45.0f, eular.y, 0);
		}else if(behaviourType == AIBehaviourType.down){
			overrideQua = Quaternion.Euler (89.0f, srcTF.eulerAngles.y, 0);
		}else if(behaviourType == AIBehaviourType.downIn){
			Vector3 heading = destTF.position - srcTF.position;
			overrideQua= Quaternion.LookRotation (heading);
			Vector3 eular = overrideQua.eulerAngles;
			overrideQua = Quaternion.Euler (45.0f, eular.y, 0);
		}else if(behaviourType == AIBehaviourType.downOut){
			Vector3 heading = srcTF.position - destTF.position;
			overrideQua= Quaternion.LookRotation (heading);
			Vector3 eular = overrideQua.eulerAngles;
			overrideQua = Quaternion.Euler (45.0f, eular.y, 0);
		}else if(behaviourType == AIBehaviourType.rightHorizon){
			overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 90.0f, 0);
		}else if(behaviourType == AIBehaviourType.rightHorizonIn){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 45.0f, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 150.0f, 0);
			}
			
		}else if(behaviourType == AIBehaviourType.rightHorizonOut){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 150.0f, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 45.0f, 0);
			}
		}else if(behaviourType == AIBehaviourType.rightUpHorizon){
			overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 90.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);

		}else if(behaviourType == AIBehaviourType.rightUpHorizonIn){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 45.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 150.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);
			}
		}else if(behaviourType == AIBehaviourType.rightUpHorizonOut){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 150.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 45.0f, 0) * Quaternion.Euler (-45.0f, 0, 0);
			}
		}else if(behaviourType == AIBehaviourType.rightDownHorizon){
			overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 90.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
		}else if(behaviourType == AIBehaviourType.rightDownHorizonIn){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 45.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 150.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
			}
		}else if(behaviourType == AIBehaviourType.rightDownHorizonOut){
			if(isBackOfTarget(ref entity)){
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 150.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
			}else{//背身绕远
				overrideQua = Quaternion.Euler (0, destTF.eulerAngles.y, 0) * Quaternion.Euler (0, 45.0f, 0) * Quaternion.Euler (45.0f, 0, 0);
			}
		}else{
			overrideQua = Quaternion.identity;
		}
		
		return overrideQua;
	}
	
	/// <summary>
	/// 通过概率得到行为脚本
	/// 追击对方 从远到近
	/// 如果没有扇面搜索
	/// </summary>
	public static AIBehaviour ChooseBehaviour(List<AIBehaviour> behaviourList)
	{
		// Each prop is read as the upper bound of a cumulative range, with the previous entry's
		// prop as the lower bound, so props must ascend. With [0.3, 0.7, 1.0] and a roll of 0.5,
		// the first entry fails (0.5 < 0.3 is false) and the second matches (0.3 ≤ 0.5 < 0.7). The
		// result is null for an empty list, or for a roll at or above the last prop; Random.value
		// can return exactly 1.0.
		AIBehaviour overrideBehaviour = null;
		float randomProp = UnityEngine.Random.value;//0-1随机值
		int propCount = behaviourList.Count;
		
		//第0-n段概率处理
		for(int i=0 ; i<propCount ; i++){
			AIBehaviour cureentBehaviour = behaviourList[i];
			float propDistance = cureentBehaviour.prop;
			float preProp = 0;
			if(i != 0){
				preProp = behaviourList[i-1].prop;
			}
			if(randomProp < propDistance && randomProp >= preProp){
				overrideBehaviour = cureentBehaviour;
				break;
			}
		}
		
		return overrideBehaviour;
	}
	
	/// <summary>
	/// 左横滚（程序角度，实际DX视角）
	/// </summary>
	public static void DoLeft(ref AIEntity entity)
	{
		// The roll is tracked in specialRotated.z and stops at exactly 720° (two full turns).
		float zAngle = 0;
		Transform srcTF = entity.AIObj.transform;
		
		if(entity.specialRotated.z <= 720)
		{
			//始终使转速有变化

			float zAngleNow = Mathf.SmoothDamp(entity.specialRotated.z, 810, ref entity.specialRotateVelocity.z, 1.0f);
			// The last step is clipped so that the total applied rotation is exactly 720. With 700
			// done and a step to 725, only 20 is applied, and because 725 > 720 the next call
			// takes the finishing branch.
			if(zAngleNow >= 720){
				zAngle = 720 -entity.specialRotated.z;
			}else{
				zAngle = zAngleNow - entity.specialRotated.z;
			}
			entity.specialRotated.z = zAngleNow;
			// Only the model child is rolled; the root transform keeps its orientation and is
			// moved sideways below.
			entity.fighterTF.Rotate (0, 0, zAngle);
			
			//横滚时水平移动
			if(entity.specialRotated.z <= 360)
			{
				// During the first turn, sideways speed eases toward 200; during the second it
				// eases back to 0. specialRotateVelocity.y serves as the SmoothDamp velocity for
				// horizSpeed.
				entity.horizSpeed = Mathf.SmoothDamp(entity.horizSpeed, 200.0f, ref entity.specialRotateVelocity.y, 0.5f);
			}else{
				entity.horizSpeed = Mathf.SmoothDamp(entity.horizSpeed, 0.0f, ref entity.specialRotateVelocity.y, 0.5f);
			}
			// A negative local x offset moves the aircraft to its left, scaled by frame time.
			srcTF.Translate (-entity.horizSpeed * Time.deltaTime, 0, 0, Space.Self);
		}else{
			// setSpecialMoveReset does not clear horizSpeed or lastSpecialOverTime, so both are
			// set here.
			entity.horizSpeed = 0;
			setSpecialMoveReset(ref entity);
			entity.lastSpecialOverTime = Time.time;	
		}
	}
	
	/// <summary>
	/// 右横滚（程序角度，实际DX视角）
	/// </summary>
	public static void DoRight(ref AIEntity entity)
	{
		float zAngle = 0;
		Transform srcTF = entity.AIObj.transform;
		
		if(entity.specialRotated.z <= 720)
		{
			float zAngleNow = Mathf.SmoothDamp(entity.specialRotated.z, 810, ref entity.specialRotateVelocity.z, 1.0f);
			if(zAngleNow >= 720){
				zAngle = 720 -entity.specialRotated.z;
			}else{
				zAngle = zAngleNow - entity.specialRotated.z;
			}
			entity.specialRotated.z = zAngleNow;
			entity.fighterTF.Rotate (0, 0, -zAngle);
			
			//横滚时水平移动
			if(entity.specialRotated.z <= 360)
			{
				entity.horizSpeed = Mathf.SmoothDamp(entity.horizSpeed, 200.0f, ref entity.specialRotateVelocity.y, 0.5f);
			}else{
				entity.horizSpeed = Mathf.SmoothDamp(entity.horizSpeed, 0.0f, ref entity.specialRotateVelocity.y, 0.5f);
			}
			srcTF.Translate (entity.horizSpeed * Time.deltaTime, 0, 0, Space.Self);
		}else{
			entity.horizSpeed = 0;
			entity.lastSpecialOverTime = Time.time;
			setSpecialMoveReset(ref entity);
		}
	}
	
	/// <summary>
	///时间控制起飞
	/// </summary>
	public static void DoTop(ref AIEntity entity)
	{
		Transform srcTF = entity.AIObj.transform;
		
		// The root pitches nose-up (negative local x) until 70° in total, using a SmoothDamp
		// target of 90 so the motion does not stall near 70. The final step is clipped to reach
		// exactly 70.
		if(entity.specialRotated.x <= 70)
		{
			float xAngleNow = Mathf.SmoothDamp(entity.specialRotated.x, 90.0f, ref entity.specialRotateVelocity.x, 0.5f);
			float xAngle = 0;
			if(xAngleNow >= 70){
				xAngle = 70 - entity.specialRotated.x;
			}else{
				xAngle = xAngleNow - entity.specialRotated.x;
			}
			entity.specialRotated.x = xAngleNow;
			srcTF.Rotate (-xAngle, 0, 0, Space.Self);
			
			//垂直方向的旋转固定时间保证垂直运动
			if(entity.specialRotated.x > 70){
				entity.verticalSpeedStartTime = Time.time;
			}
		}else{
			// The maneuver ends only after isVerticalSpeedStaticTime reports that one second has
			// passed since the stamp.
			if(!isVerticalSpeedStaticTime(ref entity)){
				setSpecialMoveReset(ref entity);
				entity.lastSpecialOverTime = Time.time;
			}
		}
	}
	
	/// <summary>
	/// 角度控制，垂直版
	/// </summary>
	public static void DoBack(ref AIEntity entity)
	{
		float xAngle = 0;
		Transform srcTF = entity.AIObj.transform;
		
		// A half loop: the root pitches up through 180° in total, with the final step clipped to
		// exactly 180.
		if(entity.specialRotated.x <= 180)
		{
			float xAngleNow = Mathf.SmoothDamp(entity.specialRotated.x, 270, ref entity.specialRotateVelocity.x, 1.0f);
			if(xAngleNow >= 180){
				xAngle = 180 - entity.specialRotated.x;
			}else{
				xAngle = xAngleNow - entity.specialRotated.x;
			}
			entity.specialRotated.x = xAngleNow;
			srcTF.Rotate (-xAngle, 0, 0, Space.Self);
			
			//垂直方向的旋转固定时间保证垂直运动
			if(entity.specialRotated.x > 180){
				entity.isAutoAdjustOver = false;
				entity.verticalRotateStartTime = Time.time;
			}
		}else{
			// After the one-second hold, each call eases the model roll toward 0 and turns the
			// root toward balanceRotateQua at 120° per second. Once both are within 0.5°,
			// isAutoAdjustOver is set, and the next call resets the maneuver.
			if(!isVerticalRotateStaticTime(ref entity)){
				if(!entity.isAutoAdjustOver){
					autoAdjustModel(ref entity, 0.3f);
					autoAdjustPlayer2(ref entity, 120.0f);
					
					Transform fighterTF = entity.fighterTF;
					float angleFromSrcTF = Quaternion.Angle(srcTF.rotation, entity.balanceRotateQua);
					if((Mathf.Abs(Mathf.DeltaAngle(fighterTF.localEulerAngles.z, 0)) < 0.5) && (angleFromSrcTF < 0.5f)){
						entity.isAutoAdjustOver= true;
					}
				}else{
					setSpecialMoveReset(ref entity);
					entity.lastSpecialOverTime = Time.time;
					// autoAdjustVelocity is the SmoothDampAngle state used by autoAdjustModel, so
					// it is zeroed to stop velocity from carrying into the next maneuver.
					entity.autoAdjustVelocity = Vector3.zero;
				}
			}
		}
	}

	/// <summary>
	/// 斜坡过后
	/// </summary>
	public static void DoRapidBack(ref AIEntity entity)
	{
		float xAngle = 0;
		Transform srcTF = entity.AIObj.transform;
		Transform destTF = entity.targetTransform;
		if (destTF == null) {
			return;
		}

		// Same scheme as DoBack with a larger arc of 235°, a SmoothDamp target of 325 and a slower
		// smoothing time of 2.5 seconds.
		float xAngleWatch = 235.0f;
		if(entity.specialRotated.x <= xAngleWatch)
		{
			float xAngleNow = Mathf.SmoothDamp(entity.specialRotated.x, xAngleWatch+90, ref entity.specialRotateVelocity.x, 2.5f);
			if(xAngleNow >= xAngleWatch){
				xAngle = xAngleWatch - entity.specialRotated.x;
			}else{
				xAngle = xAngleNow - entity.specialRotated.x;
			}
			entity.specialRotated.x = xAngleNow;
			srcTF.Rotate (-xAngle, 0, 0, Space.Self);
			
			//垂直方向的旋转固定时间保证垂直运动
			if(Vector3.Angle(srcTF.forward, destTF.position - srcTF.position)<10){
				entity.isAutoAdjustOver = false;
				entity.verticalRotateStartTime = Time.time;
				entity.specialRotated.x = xAngleWatch + 0.1f;
			}else{
				if(entity.specialRotated.x > xAngleWatch){
					entity.isAutoAdjustOver = false;
					entity.verticalRotateStartTime = Time.time;
				}
			}
		}else{
			// Unlike DoBack, this branch does not wait on isVerticalRotateStaticTime; it starts
			// leveling out on the first call after the pitch ends.
			if(!entity.isAutoAdjustOver){
				autoAdjustModel(ref entity, 0.3f);
				autoAdjustPlayer2(ref entity, 120.0f);
				
				Transform fighterTF = entity.fighterTF;
				float angleFromSrcTF = Quaternion.Angle(srcTF.rotation, entity.balanceRotateQua);
				if((Mathf.Abs(Mathf.DeltaAngle(fighterTF.localEulerAngles.z, 0)) < 0.5) && (angleFromSrcTF < 0.5f)){
					entity.isAutoAdjustOver= true;
				}
			}else{
				setSpecialMoveReset(ref entity);
				entity.lastSpecialOverTime = Time.time;
				entity.autoAdjustVelocity = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// 重置动画值
	/// </summary>
	public static void setSpecialMoveReset(ref AIEntity entity)
	{
		// Clearing the counters and velocities lets the next Do* maneuver start from 0. The lock
		// and firing flags and the cannon counters are cleared along with them.
		entity.specialRotated = Vector3.zero;
		entity.specialRotateVelocity = Vector3.zero;
		entity.doSpecial = false;
		entity.isBeLocked = false;
		entity.isBeFiring = false;
		entity.beFiringDistanceSqrm = 0;
		beCannonFireReset(ref entity);
	}

	/// <summary>
	/// 让模型看起来不倾斜
	/// </summary>
	private static void autoAdjustModel(ref AIEntity entity, float needTime)
	{
		// Only the local z (roll) of the model is eased to 0; needTime is the SmoothDampAngle
		// smoothing time in seconds.
		Transform modelRootTF = entity.fighterTF;
		Vector3 eulerAngles = modelRootTF.localEulerAngles;//只考虑z
		eulerAngles.z = Mathf.SmoothDampAngle(eulerAngles.z, 0, ref entity.autoAdjustVelocity.z, needTime);
		modelRootTF.localRotation = Quaternion.Euler(eulerAngles);
	}
	
	/// <summary>
	/// 攻击时自动调整角度
	/// </summary>
	private static void autoAdjustPlayer2(ref AIEntity entity, float needTime)
	{
		Transform srcTF = entity.AIObj.transform;
		Quaternion balanceRotateQua = entity.balanceRotateQua;
		// RotateTowards moves at most deltaTime * needTime degrees per frame, so needTime acts as
		// a rate in degrees per second.
		srcTF.rotation = Quaternion.RotateTowards(srcTF.rotation, balanceRotateQua, Time.deltaTime * needTime);
	}
	
	/// <summary>
	/// AI距离玩家很近
	/// </summary>
	public static bool IsNearTarget(ref AIEntity entity)
	{
		Transform srcTF = entity.AIObj.transform;
		Transform destTF = entity.targetTransform;
		if(destTF == null){
			return false;
		}
		
		// Squared distances are compared so that no square root is needed; the configured
		// aiNearRange is squared to match. The test is strict, so a distance exactly at the range
		// does not count as near.
		float distance = (destTF.position - srcTF.position).sqrMagnitude;
		float nearRange = DataMgrSingleton<EtcParam>.Inst.aiNearRange * DataMgrSingleton<EtcParam>.Inst.aiNearRange; 
		if(distance < nearRange){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 是否在AI知情范围内
	/// </summary>
	public static bool IsInAwareDistance(ref AIEntity srcEntity)
	{
		Transform srcTF = srcEntity.AIObj.transform;
		Transform destTF = srcEntity.targetTransform;
		if(destTF == null){
			return false;
		}
		
		// The squared aiAwareRange is used, and here a distance exactly at the range counts as
		// inside.
		float awayRange = DataMgrSingleton<EtcParam>.Inst.aiAwareRange * DataMgrSingleton<EtcParam>.Inst.aiAwareRange;
		if((srcTF.position - destTF.position).sqrMagnitude <= awayRange){
			return true;
		}
		return false;
	}
	
	/// <summary>
	///  是否可以看到对方
	/// </summary>
	public static bool CanSeeTarget(ref AIEntity srcEntity)
	{
		Transform srcTF = srcEntity.AIObj.transform;
		Transform destTF = srcEntity.targetTransform;
		if(destTF == null){
			return false;
		}
		
		Vector3 srcToDest = destTF.position - srcTF.position;
		float seeAngle = srcEntity.canSeeAngle;
		// canSeeDistance is compared directly against a squared distance, so it is in squared
		// units. The target must also lie within canSeeAngle degrees of the AI's nose.
		if(((srcTF.position - destTF.position).sqrMagnitude <= srcEntity.canSeeDistance) && 
			(Vector3.Angle(srcTF.forward, srcToDest) <= seeAngle)){
			return true;
		}
		return false;

	}
	
	/// <summary>
	/// 是否在玩家背身方向
	/// </summary>
	public static bool isBackOfTarget(ref AIEntity srcEntity)
	{
		Transform srcTF = srcEntity.AIObj.transform;
		Transform destTF = srcEntity.targetTransform;
		if(destTF == null){
			return false;
		}
		
		Vector3 srcToDestDir = destTF.position - srcTF.position;
		// The dot product is positive when the AI-to-target vector points the same way the target
		// faces, which means the AI is behind it. Example: a target at the origin facing +z with
		// the AI at (0,0,-10) gives (0,0,10)·(0,0,1) = 10 > 0, so the result is true.
		if(Vector3.Dot(destTF.forward, srcToDestDir) > 0.0f){
			return true;
		}
		return false;
	}

	/// <summary>
	/// 是否相对于玩家是正面
	/// </summary>
	public static bool isFrontOfTarget(ref AIEntity srcEntity)
	{
		Transform srcTF = srcEntity.AIObj.transform;
		Transform destTF = srcEntity.targetTransform;
		if(destTF == null){
			return false;
		}
		
		Vector3 srcToDest = destTF.position - srcTF.position;
		// A dot below -0.5 puts the target more than 120° from the AI's nose. The second test
		// requires the two forward vectors to differ by less than 55°.
		float dotSrcForAndSrcToDest = Vector3.Dot(srcTF.forward, srcToDest.normalized);
		float angle = Vector3.Angle(srcTF.forward, destTF.forward);
		if( dotSrcForAndSrcToDest < -0.5f &&
			angle < 55){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 根据不同距离自动改变状态
	/// </summary>
	public static void ChangeStateByDistance(AIEntity entity)
	{
		// The order of the checks matters: being outside the aware range wins first, then the near
		// test, and anything left falls to the middle-distance state.
		if(!IsInAwareDistance(ref entity)){
			entity.sm.ChangeState(RunAwayPlayerFollowFarState.Instance());
		}else if(IsNearTarget(ref entity)){
			entity.sm.ChangeState(RunAwayPlayerFollowNearState.Instance());
		}else{
			entity.sm.ChangeState(RunAwayPlayerFollowMidDisState.Instance());
		}
	}

	/// <summary>
	/// 搜索时间是否过了
	/// </summary>
	public static bool canSearchTime(ref AIEntity entity)
	{
		// The test is strict: it becomes true only once more than canSearchTime seconds have
		// passed since lastEnterTime.
		if(entity.lastEnterTime + entity.canSearchTime < Time.time){
			return true;
		}
		
		return false;
	}
	

	/// <summary>
	/// 重置被火炮发射条件
	/// </summary>
	public static void beCannonFireReset(ref AIEntity entity)
	{
		// Restores the cannon trigger to its first-shot state with a zero count;
		// setSpecialMoveReset calls this as well.
		entity.isCannonFireFirst = true;
		entity.cannonFireCount = 0;//计数归0
	}

	/// <summary>
	/// 是否被锁住
	/// </summary>
	public static bool BeLocked(ref AIEntity srcEntity)
	{
		// The result mirrors isBeFiring alone.
		if(srcEntity.isBeFiring){
			return true;
		}
		return false;
	}

	/// <summary>
	/// 在开启火炮条件中
	/// </summary>
	public static bool isInCannonCondition(ref AIEntity srcEntity)
	{
		Transform srcTF = srcEntity.AIObj.transform;
		Transform destTF = srcEntity.targetTransform;
		if(destTF == null)
		{
			return false;
		}
		
		Vector3 direction = destTF.position - srcTF.position;
		float distance = direction.sqrMagnitude;
		float angle = Vector3.Angle(srcTF.forward, direction);
		
		// enterCannonDistance is compared against a squared distance, and the target must be
		// within 15° of the nose.
		if(distance < srcEntity.enterCannonDistance && angle < 15)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 开火概率
	/// </summary>
	public static bool isFire(ref AIEntity srcEntity)
	{
		bool isFireSuc = false;
		float value = UnityEngine.Random.value;

		// Random.value > 1 - fireProb passes with roughly fireProb chance; for example, fireProb
		// 0.3 needs a roll above 0.7. The shot must also be more than fireRate seconds after
		// lastFireTime, which this method reads but never updates.
		if(	value > 1-srcEntity.fireProb && (srcEntity.lastFireTime + srcEntity.fireRate) < Time.time)
		{
			isFireSuc = true;
		}
		return isFireSuc;
	}
	
	//机动相关--------------------------
	/// <summary>
	/// 多久检测一次是否可以飞斜坡
	/// </summary>
	public static bool CanSearchSpecialBack(ref AIEntity srcEntity)
	{
		// The check runs at most once every 2 seconds. The timestamp is renewed whenever the
		// window opens, whatever the roll decides.
		if((Time.time - srcEntity.lastSearchSpecialBackTime) > 2.0f){
			srcEntity.lastSearchSpecialBackTime = Time.time;
			// An intelligent value of 7 gives a 0.7 chance. Values above 10 make the chance
			// certain, and values of 0 or below make it impossible.
			float prop = srcEntity.intelligent * 0.1f;//等级0-10
			if(UnityEngine.Random.value < prop){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 保证斜线轨迹悬停效果
	/// </summary>
	public static bool isVerticalRotateStaticTime(ref AIEntity entity)
	{
		// True during the first second after verticalRotateStartTime, which DoBack and DoRapidBack
		// stamp when their pitch ends.
		if((entity.verticalRotateStartTime + 1.0f) > Time.time){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 保证起飞轨迹
	/// </summary>
	public static bool isVerticalSpeedStaticTime(ref AIEntity entity)
	{
		// True during the first second after verticalSpeedStartTime, which DoTop stamps.
		if((entity.verticalSpeedStartTime + 1.0f) > Time.time){
			return true;
		}
		return false;
	}

	//旋转调整相关-------------------
	public static Vector3 getRandomVectorSignal()
	{
		// Each axis gets an independent -1 or +1.
		return new Vector3(getRandomSignal(), getRandomSignal(), getRandomSignal());
	}
	
	public static float getRandomSignal()
	{
		// Rolls above 0.5 give -1 and the rest give +1, so the two signs are about equally likely.
		if(UnityEngine.Random.value > 0.5){
			return -1.0f;
		}else{
			return 1.0f;
		}
	}
	
	/// <summary>
	/// Turns the root toward the target with world-up as the up vector, by at most rotateSpeed
	/// degrees per second. Nothing happens without a target.
	/// </summary>
	public static void setRotateDirection_new2(ref AIEntity srcEntity, float rotateSpeed)
	{
		Transform srcTF = srcEntity.AIObj.transform;
		Transform destTF = srcEntity.targetTransform;
		if(destTF == null){
			return;
		}
		Transform modelRootTF = srcEntity.fighterTF;
		
		Quaternion lms_preRotation = srcTF.rotation;
		Vector3 lms_destPos = destTF.position;
		Vector3 lms_srcPos = srcTF.position;
		Quaternion lms_destRotation = Quaternion.LookRotation(lms_destPos - lms_srcPos, Vector3.up);
		Quaternion lms_resultRotation = Quaternion.RotateTowards(lms_preRotation, lms_destRotation, Time.deltaTime * rotateSpeed);
		srcTF.rotation = lms_resultRotation;

		//旋转模型
		float lms_z = getRotateZ_new(srcTF, lms_preRotation, lms_destRotation);
		float lms_nowValue = modelRootTF.localEulerAngles.z;
		lms_nowValue = Mathf.SmoothDampAngle(lms_nowValue, lms_z, ref srcEntity.rotateZVelocity , 0.6f);
		// Writing (0, 0, z) also sets the model's local x and y rotation to zero.
		modelRootTF.localEulerAngles = new Vector3(0, 0, lms_nowValue);
	}
	
	/// <summary>
	/// 强制使用一个角度
	/// </summary>
	public static void setRotateDirection_new2(ref AIEntity srcEntity, Quaternion destQua, float rotateSpeed)
	{
		// Same as the target-tracking overload, but it steers toward a given rotation, so it works
		// without a target.
		Transform srcTF = srcEntity.AIObj.transform;
		Transform modelRootTF = srcEntity.fighterTF;
		
		Quaternion lms_preRotation = srcTF.rotation;
		Quaternion resultRotation = Quaternion.RotateTowards(lms_preRotation, destQua, Time.deltaTime * rotateSpeed);
		srcTF.rotation = resultRotation;
		
		//旋转模型
		float lms_z = getRotateZ_new(srcTF, lms_preRotation, destQua);
		float lms_nowValue = modelRootTF.localEulerAngles.z;
		lms_nowValue = Mathf.SmoothDampAngle(lms_nowValue, lms_z, ref srcEntity.rotateZVelocity , 0.6f);
		modelRootTF.localEulerAngles = new Vector3(0, 0, lms_nowValue);
	}
	/// <summary>
	/// 预判使用的
	/// </summary>
	public static void setRotateDirection_predict(ref AIEntity srcEntity, float rotateSpeed)
	{
		Transform srcTF = srcEntity.AIObj.transform;
		Transform destTF = srcEntity.targetTransform;
		if(destTF == null){
			return;
		}
		Transform modelRootTF = srcEntity.fighterTF;
		
		Quaternion lms_preRotation = srcTF.rotation;
		Vector3 lms_destPos = destTF.position;
		Vector3 lms_srcPos = srcTF.position;
		// Lead aiming: flight time is the distance divided by CannonSpeed, and the aim point is
		// moved along the target's forward at 200 units per second for that time. For example, a
		// distance of 1000 at a cannon speed of 500 gives 2 s and a lead of 400 units.
		float preDistance = Vector3.Distance(lms_destPos, lms_srcPos);
		float preTime = preDistance / DataMgrSingleton<PlaneCommonAttr>.Inst.CannonSpeed;
		Vector3 lms_preDestPos = destTF.position +  destTF.forward * 200.0f * preTime;
		Quaternion lms_destRotation = Quaternion.LookRotation(lms_preDestPos - lms_srcPos, Vector3.up);
		Quaternion lms_resultRotation = Quaternion.RotateTowards(lms_preRotation, lms_destRotation, Time.deltaTime * rotateSpeed);
		srcTF.rotation = lms_resultRotation;

		//旋转模型
		float lms_z = getRotateZ_new(srcTF, lms_preRotation, lms_destRotation);
		float lms_nowValue = modelRootTF.localEulerAngles.z;
		lms_nowValue = Mathf.SmoothDampAngle(lms_nowValue, lms_z, ref srcEntity.rotateZVelocity , 0.6f);
		modelRootTF.localEulerAngles = new Vector3(0, 0, lms_nowValue);
	}
	
	/// <summary>
	/// 旋转角度绕远
	/// </summary>
	private static float getRotateZ_new(Transform srcTF, Quaternion preQua, Quaternion destQua)
	{
		float z = 0;
		// The relative rotation from the current to the goal orientation is computed, and only its
		// yaw is used. DeltaAngle(y, 0) gives -y wrapped to ±180, so a turn to the right yields a
		// negative angle.
		Quaternion rotateQua = Quaternion.Inverse(preQua) * destQua;
		
		float angle = Mathf.DeltaAngle(rotateQua.eulerAngles.y, 0);
		// Turns under 10° give no bank. Between 10° and 30° the bank follows -210/angle ∓ 52:
		// angle -20 gives 10.5 - 52 = -41.5, and angle -10 gives -31. Larger turns use a flat ±45,
		// which the middle branch approaches near 30°. The step from 0 to about ±31 at 10° is
		// softened by the caller's SmoothDampAngle.
		if(Mathf.Abs(angle) < 10){
			z = 0;
		}else if(Mathf.Abs(angle) < 30){	
			if(angle < 0){
				z = -210.0f / angle - 52;
			}else{
				z = -210.0f / angle + 52;
			}	
		}else{
			if(angle < 0){	
				z = -45;
			}else{
				z = 45;
			}	
		}
		return z;
	}
}
