using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Shares pictures to the player's social page. There is no social network SDK here: a post is kept as files (the
/// picture and its message) under persistentDataPath/SharedPosts, and the answer comes a frame later, as a network
/// answer would; it fails when the post cannot be written.
/// </summary>
public class FBHelper : MonoSingleton<FBHelper>
{
    public void PostImage(byte[] picture, string message, Action<bool, string> callback)
    {
        StartCoroutine(Post(picture, message, callback));
    }

    private IEnumerator Post(byte[] picture, string message, Action<bool, string> callback)
    {
        yield return null;
        bool success;
        string result;
        try
        {
            string dir = Path.Combine(Application.persistentDataPath, "SharedPosts");
            Directory.CreateDirectory(dir);
            string id = DateTime.UtcNow.Ticks.ToString();
            File.WriteAllBytes(Path.Combine(dir, id + ".jpg"), picture);
            File.WriteAllText(Path.Combine(dir, id + ".txt"), message ?? string.Empty);
            success = picture != null && picture.Length > 0;
            result = success ? id : "empty picture";
        }
        catch (Exception e)
        {
            success = false;
            result = e.Message;
        }
        MyDebug.Debug.Log("Share post: " + (success ? "posted " : "failed ") + result);
        callback(success, result);
    }
}
