/*
 * Makes sure the signed-in store account (Amazon, Google Play, App Store) matches the profile's
 * stored social id. It signs in first if needed, and asks the server to check when the ids differ.
 */
using UnityEngine;
using Canyon_General_Logic_Terminal;
using MyDebug;
using Debug = MyDebug.Debug;

public class SocialAccountChecker : MonoBehaviour
{
	public static bool isChecked = false;

	public void Check()
	{
		Debug.Log ("isChecked :" + isChecked);
		// A static flag, so once a check passes, later Check calls on any instance do nothing.
		if(!isChecked)
		{
			CheckInternal ();
		}
	}

	[ContextMenu ("Check")]
	void CheckInternal()
	{
		if (GameConfigManager.inst.Config.currentPlatform == Platform.Amazon ||
		  GameConfigManager.inst.Config.currentPlatform == Platform.GooglePlay ||
		  GameConfigManager.inst.Config.currentPlatform == Platform.AppStore)
		{
            Debug.Log("CheckAccount");
            Debug.Log("SocialManager Authed : " + SocialManager.inst.Authed());
			if (SocialManager.inst.Authed())
			{
				// When the ids differ, the request is sent and isChecked stays false, so a later
				// Check runs the comparison again.
				if(SocialManager.inst.GetUserId() != UserProfile.inst.SocialUserId)
					Client.inst.Request("CheckAccount", new object[] { SocialManager.inst.GetUserId() });
				else
					isChecked = true;
			}
			else
			{
			    // Retries the whole check after a successful sign-in; a failed sign-in ends the
			    // check with isChecked still false.
			    SocialManager.inst.Authenticate((success, result) =>
			    {
			        if (success)
			            CheckInternal();
			    });
			}
		}
		else
		{		
			// Platforms without a social account are marked checked at once.
			isChecked = true;
		}
	}
}
