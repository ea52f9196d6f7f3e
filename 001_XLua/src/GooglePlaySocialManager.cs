/*
 * Adapts Prime31 Play Game Services to the ISocial interface. Awake subscribes to the GPGManager
 * sign-in events. Authenticate either answers at once when already signed in, or stores its
 * callback and starts sign-in; whichever event fires next calls that stored callback once and
 * clears it. User ids are the Play player id passed through VL.Utils.Md5Sum, or an empty string
 * when signed out. Release unsubscribes both handlers and drops pending callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using VL;
using MyDebug;
using Debug = MyDebug.Debug;

public class GooglePlaySocialManager : MonoSingleton<GooglePlaySocialManager>, ISocial
{
    public bool editorAuthed;
    public string editorSocialId = "00000000000000000000000000000000";

    void Awake()
    {
        GPGManager.authenticationSucceededEvent += SignInSucceededEvent;
        GPGManager.authenticationFailedEvent += SignInFailedEvent;
        DontDestroyOnLoad(gameObject);
        // Overwrites the field initializer, so the value seen in the inspector is replaced by the
        // device id once Awake runs.
        editorSocialId = Identifys.DeviceId;
    }
    /// <summary>
    /// Only one pending sign-in caller is kept: a second Authenticate before the first finishes
    /// replaces this callback, and the earlier one is never called.
    /// </summary>
    private Action<bool, string> signCallback;
    public void Authenticate(Action<bool, string> callback)
    {
        PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.Top, 0);

        // When already signed in, the callback runs synchronously and no sign-in event is waited
        // for.
        if (Authed())
            callback(true, GetUserId());
        else
        {
            signCallback = callback;
            PlayGameServices.authenticate();
        }
    }

    public bool Authed()
    {
        return PlayGameServices.isSignedIn();
    }

    public void Logout()
    {
        PlayGameServices.signOut();
    }

    public string GetUserId()
    {
        // Reads the player info only while signed in, so callers get an empty string rather than a
        // value from a missing player.
        if (Authed())
            return VL.Utils.Md5Sum(PlayGameServices.getLocalPlayerInfo().playerId);
        else
            return string.Empty;
    }

    public void ShowAchievement()
    {
        PlayGameServices.setAchievementToastSettings(GPGToastPlacement.Top, 0);
        PlayGameServices.showAchievements();
    }

    /// <summary>
    /// The percent argument is not used; any report fully unlocks the achievement, and nothing is
    /// sent while signed out.
    /// </summary>
    public void ReportAchievement(string achievementId, float percent = 100.0f)
    {
        if (PlayGameServices.isSignedIn())
            PlayGameServices.unlockAchievement(achievementId, true);
    }

    private System.Action<bool, List<string>> loadFriendsCallback;
    public void LoadFriends(System.Action<bool, List<string>> callback)
    {
    }

    public void ShowLeaderboards()
    {
        // When signed out this only starts sign-in; no callback is stored, so the leaderboards are
        // not opened after sign-in succeeds.
        if (Authed())
            PlayGameServices.showLeaderboards();
        else
            PlayGameServices.authenticate();
    }

    private void SignInSucceededEvent(string playerId)
    {
        Debug.Log(string.Format("SignInSucceededEvent"));
        // Sign-in events that no Authenticate call is waiting for, such as silent sign-in, find
        // this null and only log.
        if (signCallback != null)
        {
            signCallback(true, GetUserId());
            // Cleared after the call so each stored callback fires exactly once, whether the next
            // event is a success or a failure.
            signCallback = null;
        }
    }

    private void SignInFailedEvent(string error)
    {
        Debug.Log(string.Format("SignInFailedEvent : {0}", error));
        if (signCallback != null)
        {
            signCallback(false, string.Empty);
            signCallback = null;
        }
    }

    public override void Release()
    {
        GPGManager.authenticationSucceededEvent -= SignInSucceededEvent;
        GPGManager.authenticationFailedEvent -= SignInFailedEvent;

        signCallback = null;

        loadFriendsCallback = null;
    }
}
