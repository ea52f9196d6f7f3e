using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Sends the game's requests to the game server (GameConfig's CurrentConfig.URL) one at a time, in
/// the order they were made, and hands each answer to Server. A request made with Request shows the
/// "MaskPage" until its answer is in, so the player cannot act meanwhile; RequestWithoutMask runs
/// unseen. A request is a form post: the event name, the user id and the arguments as a JSON array.
/// </summary>
public class Client : MonoSingleton<Client>
{
    private class Message
    {
        public string eventName;
        public object[] msgs;
        public bool mask;
    }

    private readonly Queue<Message> queue = new Queue<Message>();
    private Message current;
    private WWW www;
    private int masks;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public bool Request(string eventName, params object[] msgs)
    {
        return Send(eventName, msgs, true);
    }

    public bool RequestWithoutMask(string eventName, params object[] msgs)
    {
        return Send(eventName, msgs, false);
    }

    private bool Send(string eventName, object[] msgs, bool mask)
    {
        if (string.IsNullOrEmpty(eventName))
        {
            return false;
        }
        if (mask && masks++ == 0)
        {
            MonoSingleton<PageController>.inst.ShowPopPage("MaskPage", null);
        }
        queue.Enqueue(new Message { eventName = eventName, msgs = msgs ?? new object[0], mask = mask });
        return true;
    }

    void Update()
    {
        if (www == null)
        {
            if (queue.Count == 0)
            {
                return;
            }
            current = queue.Dequeue();
            WWWForm form = new WWWForm();
            form.AddField("event", current.eventName);
            form.AddField("uid", Identifys.UserId);
            form.AddField("args", Json.Serialize(current.msgs));
            www = new WWW(MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.URL, form);
            return;
        }
        if (!www.isDone)
        {
            return;
        }
        WWW answer = www;
        Message message = current;
        www = null;
        current = null;
        if (message.mask && --masks == 0)
        {
            MonoSingleton<PageController>.inst.HidePage("MaskPage", null);
        }
        if (!string.IsNullOrEmpty(answer.error))
        {
            MyDebug.Debug.LogError(string.Format("Request {0} failed: {1}", message.eventName, answer.error));
            MonoSingleton<Server>.inst.ShowError("NetworkError");
            return;
        }
        MonoSingleton<Server>.inst.Dispatch(message.eventName, answer.text);
    }

    public override void Release()
    {
        queue.Clear();
        www = null;
        masks = 0;
    }
}
