using UnityEngine;

/// <summary>
/// Voice chat between players. No voice service is linked into this build: the login and the room
/// joined are kept and logged, and no voice is carried.
/// </summary>
public class AVChatManager : MonoSingleton<AVChatManager>
{
    public const string WorldRoom = "World";

    private bool loggedIn;
    private string room;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Login()
    {
        loggedIn = true;
        MyDebug.Debug.Log("AVChat login: " + UserProfile.inst.id);
    }

    /// <summary>
    /// Joins the world room; only once logged in.
    /// </summary>
    public void JoinChatRoom()
    {
        if (!loggedIn)
        {
            return;
        }
        room = WorldRoom;
        MyDebug.Debug.Log("AVChat joined: " + room);
    }

    public void Logout()
    {
        loggedIn = false;
        room = null;
        MyDebug.Debug.Log("AVChat logout");
    }
}
