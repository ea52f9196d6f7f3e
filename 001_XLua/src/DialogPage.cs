using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A message box with one button, shown as a pop page. With "block" set in its arguments it is modal: nothing else
/// takes input until it is closed.
/// </summary>
public class DialogPage : BasePage
{
    public string Title;
    public string Message;
    public string ButtonText;
    public bool Block;
    private Action onTap;

    public static void Show(string title, string message, string buttonText, Action onTap, Hashtable args)
    {
        Hashtable param = args == null ? new Hashtable() : new Hashtable(args);
        param["title"] = title;
        param["message"] = message;
        param["button"] = buttonText;
        param["onTap"] = onTap;
        MonoSingleton<PageController>.inst.ShowPopPage("DialogPage", param);
    }

    public override void OnBringIn(Hashtable param)
    {
        Title = (string)param["title"];
        Message = (string)param["message"];
        ButtonText = (string)param["button"];
        onTap = param["onTap"] as Action;
        Block = param.ContainsKey("block") && (bool)param["block"];
        MyDebug.Debug.Log(string.Format("Dialog {0}: {1} [{2}]", Title, Message, ButtonText));
    }

    /// <summary>
    /// The button: closes the dialog and runs its action.
    /// </summary>
    public void OnTapButton()
    {
        Hide();
        if (onTap != null)
        {
            onTap();
        }
    }
}
