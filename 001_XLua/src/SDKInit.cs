/*
 * Persistent startup object: Awake binds SocialManager to Play services, and Start waits until the
 * end of the first frame, turns off the Play debug log, tries silent sign-in, and sets the static
 * inited flag.
 */
using System.Collections.Generic;
using System.Collections;
using Prime31;
using UnityEngine.UI;
using MyDebug;
using UnityEngine;
using Debug = MyDebug.Debug;

public class SDKInit : MonoBehaviour 
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        SocialManager.inst.InitSocial();
    }

    IEnumerator Start()
    {
        yield return Yielders.EndOfFrame;

        PlayGameServices.enableDebugLog(false);
        PlayGameServices.attemptSilentAuthentication();

        inited = true;
        Debug.Log("SDK Init");
    }

    public static bool inited = false;
}
