/*
 * Loads fly-control tuning from the JSON config "flycontrolparam" into a dictionary once. Each
 * UpdateParams call then copies those values into a player controller, its fly and speed controls,
 * and two static settings. Curves are rebuilt first, then floats, an int and vectors, and the
 * hotfix formula runs last on the updated objects. Every key is optional: a missing key leaves the
 * target's current value in place, while a present but unparsable number throws from float.Parse
 * or int.Parse.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyControllerParam : DataMgrSingleton<FlyControllerParam>
{

	/// <summary>
	/// Parsed config shared by all update calls. It starts empty, so updates before LoadConfig
	/// change nothing.
	/// </summary>
	Dictionary<string, object> dict = new Dictionary<string, object> ();

    protected override void LoadConfig ()
	{

		string jsonText = ConfigDataHelper.ReadFileContent ("flycontrolparam");
        // The whole dictionary is replaced, and the cast yields null when the JSON root isn't an
        // object.
        dict = MiniJSON.Json.Deserialize (jsonText) as Dictionary<string, object>;

	}

    public void UpdateParams (PlayerControl5 playcontrol, float rotateSpeed)
	{
		//Update Animation Curve
		ResetPlayerControlCurveArgs (playcontrol);
		ResetSpeedControlCurveArgs (playcontrol.executeOrder.speedControl);


		UpdateFloatFromDic (dict, "sensitivityX", ref playcontrol.sensitivityX);
		UpdateFloatFromDic (dict, "sensitivityY", ref playcontrol.sensitivityY);
		UpdateFloatFromDic (dict, "modelRotateSpeedZ", ref playcontrol.modelRotateSpeedZ);
		UpdateFloatFromDic (dict, "modelAngleDeltaThresholdZ", ref playcontrol.modelAngleDeltaThresholdZ);
		UpdateFloatFromDic (dict, "modelRotateZDelay", ref playcontrol.modelRotateZDelay);
		UpdateFloatFromDic (dict, "modelMaxRotateY", ref playcontrol.modelMaxRotateY);
		UpdateFloatFromDic (dict, "BDDeltaThreshold", ref playcontrol.BDDeltaThreshold);
		UpdateFloatFromDic (dict, "BDSpeed", ref playcontrol.BDSpeed);
		// This and fieldOfView write static fields, so they affect every instance, not just
		// playcontrol.
		UpdateIntFromDic(dict, "inputSmoothCacheCnt", ref FlyControl.inputSmoothCacheCnt);

		UpdateFloatFromDic (dict, "maxAngleX", ref playcontrol.flyControl.maxAngleX);
		UpdateFloatFromDic (dict, "maxAddAngleX", ref playcontrol.flyControl.maxAddAngleX);
		UpdateFloatFromDic (dict, "YDAngle", ref playcontrol.flyControl.YDAngle);
		UpdateFloatFromDic (dict, "maxAngleZ", ref playcontrol.maxFighterAngle);
		UpdateFloatFromDic (dict, "fieldOfView", ref CameraManager.normalFieldView);
		UpdateVector3FromDic (dict, "offsetPara", ref playcontrol.flyControl.offsetPara);
		UpdateVector3FromDic (dict, "zoomCameraTime", ref playcontrol.flyControl.zoomCameraTime);
		UpdateVector3FromDic (dict, "accelerationthreod", ref playcontrol.flyControl.accelerationthreod);
		UpdateVector3FromDic (dict, "defaultLocalPosition", ref playcontrol.executeOrder.zoomCameraCombine.defaultLocalPosition);

		// localEulerAngles is a property and can't be passed by ref, so the value goes through a
		// local. Because the local starts at zero, a missing key sets the model rotation to zero
		// rather than keeping it.
		Vector3 modelRotation = Vector3.zero;
		UpdateVector3FromDic (dict, "modelRotation", ref modelRotation);
		playcontrol.executeOrder.ModelMaster.localEulerAngles = modelRotation;
		UpdateVector3FromDic (dict, "accelerationNeedTime", ref playcontrol.flyControl.accelerationNeedTime);




		// Called after all file values are set, so the formula works from the freshly loaded
		// parameters.
		HotFixHelper.Inst.RefreshFlyParamWithFormula (playcontrol, playcontrol.flyControl, rotateSpeed);


	
	}


	private void ResetPlayerControlCurveArgs (PlayerControl5 playcontrol)
	{

		UpdateCurveFromDic (dict, "animationClip", ref playcontrol.animationClip);
		UpdateCurveFromDic (dict, "YD", ref playcontrol.YD);
		UpdateCurveFromDic (dict, "YDReverse", ref playcontrol.YDReverse);
		UpdateCurveFromDic (dict, "BD", ref playcontrol.BD);
		UpdateCurveFromDic (dict, "BDReverse", ref playcontrol.BDReverse);
		UpdateCurveFromDic (dict, "SX", ref playcontrol.SX);
		UpdateCurveFromDic (dict, "CameraSX", ref playcontrol.CameraSX);

		UpdateCurveFromDic (dict, "modelRotateSpeedCurveZ", ref playcontrol.modelRotateSpeedCurveZ);
		UpdateCurveFromDic (dict, "modelRotateValueCurveZ", ref playcontrol.modelRotateValueCurveZ);
		UpdateCurveFromDic (dict, "BDValueCurve", ref playcontrol.BDValueCurve);
		UpdateCurveFromDic (dict, "BDSpeedCurve", ref playcontrol.BDSpeedCurve);
	}

	private void ResetSpeedControlCurveArgs (SpeedControl speedControl)
	{
		UpdateCurveFromDic (dict, "zoomCamerCure", ref speedControl.zoomCamerCure);

	}

	/// <summary>
	/// Replaces the curve with a new object instead of editing keys on the existing one.
	/// </summary>
	public static void UpdateCurveFromDic (Dictionary<string, object> dict, string keyName, ref AnimationCurve curve)
	{
		if (dict.ContainsKey (keyName)) {
			curve = CreateAnimationCure (dict [keyName]);
		}
	}

	public static void UpdateFloatFromDic (Dictionary<string, object> dict, string keyName, ref float val)
	{
		if (dict.ContainsKey (keyName)) {
			// Goes through ToString because MiniJSON hands back numbers as long or double, and
			// parsing follows the current culture.
			val = float.Parse (dict [keyName].ToString ());
		}
	}

	public static void UpdateIntFromDic(Dictionary<string, object> dict, string keyName, ref int val)
	{
		if (dict.ContainsKey (keyName)) {
			val = int.Parse (dict [keyName].ToString ());
		}
	}

	public static void UpdateVector3FromDic (Dictionary<string, object> dict, string keyName, ref Vector3 val)
	{
		if (dict.ContainsKey (keyName)) {
			val = Utils.StringToVector3 (dict [keyName].ToString ());
		}
	}

	public static AnimationCurve CreateAnimationCure (object obj)
	{
		// Expects a JSON array of objects, each with time, value, outTangent and inTangent keys.
		// An entry whose value doesn't parse is skipped rather than ending the curve, so entries
		// with times 0 and "x" give a one-key curve. An empty array gives a curve with no keys.
		List<object> objList = obj as List<object>;
		AnimationCurve curve = new AnimationCurve ();
		for (int i = 0; i < objList.Count; i++) {
			Dictionary<string, object> dict = objList [i] as Dictionary<string, object>;

			float time;
			if (!float.TryParse (dict ["time"].ToString (), out time)) {
				continue;
			}
			float value;
			if (!float.TryParse (dict ["value"].ToString (), out value)) {
				continue;
			}
			float outTangent;
			if (!float.TryParse (dict ["outTangent"].ToString (), out outTangent)) {
				continue;
			}
			float inTangent;
			if (!float.TryParse (dict ["inTangent"].ToString (), out inTangent)) {
				continue;
			}

			// Keyframe takes inTangent before outTangent, the reverse of the order they are read
			// above.
			Keyframe keyframe = new Keyframe (time, value, inTangent, outTangent);

			curve.AddKey (keyframe);
		}
		return curve;
	}
}
