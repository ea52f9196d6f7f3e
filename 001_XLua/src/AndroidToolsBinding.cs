using System;
#if UNITY_ANDROID
#endif
using UnityEngine;


public class AndroidToolsBinding {
	private static AndroidJavaClass _plugin;

	static AndroidToolsBinding() {
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		_plugin = new AndroidJavaClass("com.fenverix.AndroidTools");
	}

	public static string GetCurrentLanguage() {
		if (Application.platform != RuntimePlatform.Android) {
			return "en";
		}

		string currentLanguage = "en";

		using (AndroidJavaClass clsLocale = new AndroidJavaClass("java.util.Locale")) {
			using (AndroidJavaObject objLocale = clsLocale.CallStatic<AndroidJavaObject>("getDefault")) {
				currentLanguage =  objLocale.Call<String>("getLanguage");
			}
		}
		return currentLanguage;
	}

	public static void CheckDllConsistency() {
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		using (AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject mainActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity")) {
			_plugin.CallStatic("CheckDllConsistency", mainActivity);
		}
	}

	public static bool CheckPermissions() {
		if (Application.platform != RuntimePlatform.Android) {
			return true;
		}
		using (AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject mainActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity")) {
			return _plugin.CallStatic<bool>("CheckPermissions", mainActivity);
		}
	}

	public static void GrantPermissions() {
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		using (AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject mainActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity")) {
			_plugin.CallStatic("GrantPermissions", mainActivity);
		}
	}

	public static string GetGoogleKey() {
		if (Application.platform != RuntimePlatform.Android) {
			return string.Empty;
		}
		using (AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject mainActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity")) {
			return _plugin.CallStatic<string>("GetGoogleKey", mainActivity);
		}
	}
	
	public static void ShowAlert(string title, string message, string positiveButton, string negativeButton) {
	}
	
	public static void Restart(){
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		using (AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject mainActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity")) {
			_plugin.CallStatic("Restart", mainActivity);
		}
	}
}
