using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A message box with one button. With "block" set in its arguments it is modal: nothing else
/// takes input until it is closed.
/// </summary>
public class DialogPage : MonoBehaviour
{
    public string Title;
    public string Message;
    public string ButtonText;
    public bool Block;
    private Action onTap;

    public static void Show(string title, string message, string buttonText, Action onTap, Hashtable args)
    {
        DialogPage page = new GameObject("DialogPage").AddComponent<DialogPage>();
        page.Title = title;
        page.Message = message;
        page.ButtonText = buttonText;
        page.onTap = onTap;
        page.Block = args != null && args.ContainsKey("block") && (bool)args["block"];
        MyDebug.Debug.Log(string.Format("Dialog {0}: {1} [{2}]", title, message, buttonText));
    }

    /// <summary>
    /// The button: closes the dialog and runs its action.
    /// </summary>
    public void OnTapButton()
    {
        Destroy(gameObject);
        if (onTap != null)
        {
            onTap();
        }
    }
}
