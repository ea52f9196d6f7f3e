using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A message box with one button, or two (a cancel and an OK button), shown as a pop page. Texts are language keys
/// or texts already looked up: a text that is no key shows as it is.
/// </summary>
public class ConfirmDialogPage : BasePage
{
    public string Title;
    public string Message;
    public string ButtonText;
    public string OkButtonText;
    public bool Block;
    public bool CloseOnTap = true;
    public bool TopMost;
    private Action onTap;
    private Action onOk;
    private Action onClose;
    private Func<string> refreshMessage;

    public static GameObject Show(string title, string message, string buttonText)
    {
        return Show(title, message, buttonText, null, false);
    }

    public static GameObject Show(string title, string message, string buttonText, Action onTap)
    {
        return Show(title, message, buttonText, onTap, false);
    }

    public static GameObject Show(string title, string message, string buttonText, Action onTap, bool block)
    {
        return Show(title, message, buttonText, onTap, block, null, true, false);
    }

    /// <summary>
    /// Two buttons: the first (cancel) and the OK button, each with its action.
    /// </summary>
    public static GameObject Show(string title, string message, string cancelText, Action onCancel, string okText, Action onOk)
    {
        return Open(UIDataUtils.Hash("title", title, "message", message, "button", cancelText, "onTap", onCancel,
            "okButton", okText, "onOk", onOk, "closeOnTap", true));
    }

    /// <summary>
    /// One button; onClose runs when the dialog closes by its button; without closeOnTap the button leaves it open;
    /// topMost marks a dialog meant to stay over every other page.
    /// </summary>
    public static GameObject Show(string title, string message, string buttonText, Action onTap, bool block, Action onClose, bool closeOnTap, bool topMost)
    {
        return Open(UIDataUtils.Hash("title", title, "message", message, "button", buttonText, "onTap", onTap,
            "block", block, "onClose", onClose, "closeOnTap", closeOnTap, "topMost", topMost));
    }

    private static GameObject Open(Hashtable param)
    {
        return MonoSingleton<PageController>.inst.ShowPopPage("ConfirmDialogPage", param).gameObject;
    }

    public override void OnBringIn(Hashtable param)
    {
        CancelInvoke("RefreshMessage");
        refreshMessage = null;
        Title = Text(param["title"]);
        Message = Text(param["message"]);
        ButtonText = Text(param["button"]);
        OkButtonText = Text(param["okButton"]);
        onTap = param["onTap"] as Action;
        onOk = param["onOk"] as Action;
        onClose = param["onClose"] as Action;
        Block = param.ContainsKey("block") && (bool)param["block"];
        CloseOnTap = !param.ContainsKey("closeOnTap") || (bool)param["closeOnTap"];
        TopMost = param.ContainsKey("topMost") && (bool)param["topMost"];
        MyDebug.Debug.Log(string.Format("Dialog {0}: {1} [{2}]{3}", Title, Message, ButtonText,
            OkButtonText == null ? "" : " [" + OkButtonText + "]"));
    }

    /// <summary>
    /// Replaces the message with the callback's text after delay seconds, then every interval seconds while the
    /// dialog is shown (a countdown).
    /// </summary>
    public void BindRefreshMessageCallback(int delay, int interval, Func<string> callback)
    {
        refreshMessage = callback;
        CancelInvoke("RefreshMessage");
        InvokeRepeating("RefreshMessage", delay, interval);
    }

    private void RefreshMessage()
    {
        Message = refreshMessage();
    }

    /// <summary>
    /// The first button (the only one, or cancel).
    /// </summary>
    public void OnTapButton()
    {
        Close(onTap);
    }

    public void OnTapOk()
    {
        Close(onOk);
    }

    private void Close(Action action)
    {
        if (CloseOnTap)
        {
            CancelInvoke("RefreshMessage");
            Hide();
            if (onClose != null)
            {
                onClose();
            }
        }
        if (action != null)
        {
            action();
        }
    }

    private static string Text(object keyOrText)
    {
        return keyOrText == null ? null : LanguageManager.inst.GetValue((string)keyOrText);
    }
}
