/*
 * Forwards social calls to one ISocial backend, which here is always the GooglePlaySocialManager
 * singleton. Each method binds that backend lazily, so calls made before SDKInit's Awake still
 * reach it.
 */
using System;
using Prime31;
using System.Collections.Generic;
using UnityEngine.UI;
using MyDebug;
using UnityEngine;

public class SocialManager : Singleton<SocialManager>
{
    /// <summary>
    /// Set by InitSocial; every method below calls InitSocial first while this is null.
    /// </summary>
    private ISocial social;

    public void InitSocial()
    {
        social = MonoSingleton<GooglePlaySocialManager>.inst;
    }

    public void Authenticate(Action<bool, string> callback)
    {
        if (social == null)
            InitSocial();
        // Checked again after binding, so the void calls do nothing rather than throw if no
        // backend could be bound.
        if (social != null)
            social.Authenticate(callback);
    }

    public void Logout()
    {
        if (social == null)
            InitSocial();
        if (social != null)
            social.Logout();
    }

    public void LoadFriends(Action<bool, List<string>> callback)
    {
        if (social == null)
            InitSocial();
        if (social != null)
            social.LoadFriends(callback);
    }

    public void ShowAchievement()
    {
        if (social == null)
            InitSocial();
        if (social != null)
            social.ShowAchievement();
    }

    public void ReportAchievement(string achievementId, float percent = 100.0f)
    {
        if (social == null)
            InitSocial();
        if (social != null)
            social.ReportAchievement(achievementId, percent);
    }

    public string GetUserId()
    {
        if (social == null)
            InitSocial();

        // Unlike the methods above, these two return the backend's answer directly and have no
        // second null check.
        return social.GetUserId();
    }


    public bool Authed()
    {
        if (social == null)
            InitSocial();

        return social.Authed();
    }
}
