/*
 * Main menu scene: Start logs into voice chat and shows the main page. Outside the tutorial, it
 * also schedules an alias check and shows either the announcement or the social account check,
 * followed by the reputation post. OnDestroy logs out of chat when a config flag allows it.
 * OnApplicationPause asks the server for the time after a long absence.
 */
using System.Collections;
using Assets.CsObjects.Tables;
using MyDebug;
using UnityEngine;
using VL;

public class Level2 : MonoBehaviour
{
    public AutoPop autoPop;
	public SocialAccountChecker autoCheck;
    void Awake()
    {
        LevelManager.SetCurrentLevel(this.GetType().Name);
    }

    void Start()
    {
        MonoSingleton<AVChatManager>.inst.Login();
        MonoSingleton<AVChatManager>.inst.JoinChatRoom();
        MonoSingleton<PageController>.inst.ShowBasePage("MainPage", null);
		if (TutorialMgr.Inst.IsWork)
			return;

        StartCoroutine(CheckUserAlias());//检查屏蔽词or乱码之类非法字符

        if (Singleton<AnnouncementManager>.inst.ShowAnnouncement && !string.IsNullOrEmpty(Singleton<AnnouncementManager>.inst.AnnouncementText))
        {
            UnityEngine.Debug.Log(Singleton<AnnouncementManager>.inst.AnnouncementText);

            MonoSingleton<PageController>.inst.ShowAnnouncementPage();
            return;
        }
        else
        {
			autoCheck.Check();
			// isChecked is static, so it survives scene reloads: the first visit in a run skips
			// Pop, and later visits that reach here call it.
			if(SocialAccountChecker.isChecked)
				autoPop.Pop();
			SocialAccountChecker.isChecked = true;
        }
        MonoSingleton<PVPReputationRecordManager>.inst.PostRecord();
    }

    IEnumerator CheckUserAlias()
    {
        yield return new WaitForSeconds(1f);
        // The request is sent only when filtering changed the alias.
        string aliasAfterFilter = InputFilter.Filter(UserProfile.inst.UserAlias, 24, true);
        if (aliasAfterFilter != UserProfile.inst.UserAlias)
        {
            MonoSingleton<Client>.inst.Request("ChangeAliasAuto", aliasAfterFilter);
        }
    }

    void OnDestroy()
    {
        if (DataMgrSingleton<GameEtcCfgMgr>.Inst.DisconnectInBattle && MonoSingleton<AVChatManager>.Exist())
        {
            MonoSingleton<AVChatManager>.inst.Logout();
        }
    }

    private float pauseTime;
    private float resumeTime;
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            pauseTime = TimeHelper.realtimeSinceStartup;
        }
        else
        {
            resumeTime = TimeHelper.realtimeSinceStartup;
            float offsetTime = resumeTime - pauseTime;
            // 600 seconds is ten minutes of real time; a pause at 100 and a resume at 800 give
            // 700, which triggers the request.
            if (offsetTime > 600f)
            {
                MonoSingleton<Client>.inst.Request("UpdateTime");
            }
        }
    }
}
