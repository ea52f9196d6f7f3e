/*
 * Keeps recent chat messages per channel and stores them in an encrypted file in the app's
 * persistent data folder. ChatHistory pairs a sender with a map of string details and writes both
 * as one JSON object. ChatHistoryMgr is a lazily created singleton that loads the file when first
 * accessed. CacheChatToHistory appends messages, keeping at most twenty per channel.
 * TakeOutChatHistoryList hands a channel's list to the caller and empties it, and SaveHistory
 * drops flagged entries before encrypting and writing the whole cache.
 */
using System.Collections.Generic;
using MiniJSON;

public class ChatHistory
{
    public const string SENDER_KEY = "sender";
    Dictionary<string, string> msgDetail;
    string sender;

    public ChatHistory(string sender, Dictionary<string, string> msgDetail)
    {
        this.sender = sender;
        this.msgDetail = msgDetail;
    }

    public string Sender
    {
        get { return sender; }
    }

    public Dictionary<string, string> MsgDetail
    {
        get { return msgDetail; }
    }

    /// <summary>
    /// Copies the details into a fresh map so the stored map is left unchanged, then sets the
    /// sender last, so it overrides any detail already named "sender".
    /// </summary>
    public override string ToString()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();

        foreach (KeyValuePair<string, string> kv in msgDetail)
        {
            dic[kv.Key] = kv.Value;
        }
        dic[SENDER_KEY] = sender;
        
        return Json.Serialize( dic);
    }
}

public class ChatHistoryMgr
{
    private const string ENCRYPTION_KEY = "KEY_HERE";

    private string fileName = "ChatHistory.0";
    private int maxCacheCnt = 20;

    // channel --> chat list 聊天缓冲记录
    private Dictionary<string, List<ChatHistory>> historyCache = new Dictionary<string, List<ChatHistory>>();

    private ChatHistoryMgr()
    {
        LoadHistory();
    }

    private static ChatHistoryMgr _inst = null;
    public static ChatHistoryMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new ChatHistoryMgr();
            }
            return _inst;
        }
    }

    void LoadHistory()
    {
        // The file is read outside the try below, so only decryption and parsing failures are
        // caught and logged.
        string json = TextFileHelper.ReadTextFromFile(GetFilePathName());
        try
        {
            json = DESEncryption.Decrypt(json, ENCRYPTION_KEY);
            MyDebug.Debug.LogWarning(" === Load chat History :" + json);

            if (!string.IsNullOrEmpty(json))
            {
                Dictionary<string, object> root = Json.Deserialize(json) as Dictionary<string, object>;
                if (root != null)
                {
                    foreach (KeyValuePair<string, object> channelKv in root)
                    {
                        // A channel is registered with an empty list even when its value is not a
                        // JSON array.
                        List<object> historyList = channelKv.Value as List<object>;
                        List<ChatHistory> historyCacheList = new List<ChatHistory>();
                        historyCache[channelKv.Key] = historyCacheList;

                        if (historyList != null)
                        {
                            foreach (object historyObj in historyList)
                            {
                                // Each element is turned back into text and parsed again, so an
                                // entry is expected to be a string holding the JSON object that
                                // ChatHistory.ToString writes; anything else is skipped.
                                Dictionary<string, object> historyDic = Json.Deserialize(historyObj.ToString()) as Dictionary<string, object>;
                                if (historyDic != null)
                                {
                                    Dictionary<string, string> csChatHistoryDetailDic = new Dictionary<string, string>();

                                    // An entry without a sender key gets an empty sender; every
                                    // other key becomes a detail with its value stringified.
                                    string sender = string.Empty;
                                    foreach (KeyValuePair<string, object> kv in historyDic)
                                    {
                                        //chat json keys --> dictionary((sender/time/content))
                                        if (kv.Key == ChatHistory.SENDER_KEY)
                                        {
                                            sender = kv.Value.ToString();
                                        }
                                        else
                                        {
                                            csChatHistoryDetailDic[kv.Key] = kv.Value.ToString();
                                        }
                                    }
                                    ChatHistory msg = new ChatHistory(sender, csChatHistoryDetailDic);
                                    historyCacheList.Add(msg);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch
        {
            // Channels filled before the failure stay in the cache; the rest of the file is
            // ignored.
            MyDebug.Debug.LogWarning("Read message history failed");
        }
    }

    // save the chat picked and stored to "ChatHistory.0" filesystem
    public void SaveHistory()
    {
        try
        {
            // Pruning runs before serializing so flagged messages never reach the file; it also
            // removes them from the in-memory cache.
            PruneBadnessChat();

            string json = Json.Serialize(historyCache);
            MyDebug.Debug.LogWarning(" === SaveHistory:" + json);
            json = DESEncryption.Encrypt(json, ENCRYPTION_KEY);
            TextFileHelper.SaveTextToFile(GetFilePathName(), json);
        }
        catch
        {
            MyDebug.Debug.LogWarning("Save message history failed");
        }
    }

    void PruneBadnessChat()
    {
        foreach (KeyValuePair<string, List<ChatHistory>> kv in historyCache)
        {
            List<ChatHistory> histotyList = kv.Value;
            if (histotyList != null)
            {
                // The index advances only when nothing is removed, because RemoveAt shifts later
                // items down: with [A, B, C] and B flagged, i stays 1 and C is checked next.
                for (int i = 0; i < histotyList.Count; )
                {
                    ChatHistory history = histotyList[i];
                    if (history.MsgDetail != null)
                    {
                        string chatTime = string.Empty;
                        // Entries without a time detail are kept, since the check needs both
                        // sender and time.
                        if (history.MsgDetail.TryGetValue("time",out chatTime))
                        {
                            if (ChatManager.Inst.IsBadnessChat(history.Sender,chatTime))
                            {
                                histotyList.RemoveAt(i);
                                continue;
                            }
                        }
                    }
                    i++;
                }
            }
        }
    }

    string GetFilePathName()
    {
        return UnityEngine.Application.persistentDataPath + "/" + fileName;
    }

    List<ChatHistory> GetChatList(string channel)
    {
        // An unknown channel gets a new empty list stored in the cache, so callers always receive
        // the live list.
        List<ChatHistory> history = null;
        if (historyCache.ContainsKey(channel))
        {
            history = historyCache[channel];
        }
        else
        {
            history = new List<ChatHistory>();
            historyCache[channel] = history;
        }
        return history;
    }

    //消息的cache机制--> 限定每个频道缓冲消息的数量（20条）
    public void CacheChatToHistory(string channel,string sender, Dictionary<string, string> msgDetail)
    {
        List<ChatHistory> history = GetChatList(channel);
        
        // At the cap the oldest entry, at index 0, goes first: with 20 cached, a 21st message
        // drops the first and the count stays 20.
        if (history.Count >= maxCacheCnt)
        {
            history.RemoveAt(0);
        }

        ChatHistory msg = new ChatHistory(sender,msgDetail);
        history.Add(msg);
    }

    //消息的history机制（拿出，放到history）--> 拿出指定channel的消息队列(完全拿出)
    public List<ChatHistory> TakeOutChatHistoryList(string channel)
    {
        // Entries are copied before the cached list is cleared, so the returned list survives; the
        // file changes only on the next SaveHistory.
        List<ChatHistory> takeOutMsgList = new List<ChatHistory>(); 
        
        List<ChatHistory> history = GetChatList(channel);

        for (int i = 0; i < history.Count; ++i)
        {
            MyDebug.Debug.Log("Messaage >> " + i + "   >>> " + history[i]);
            takeOutMsgList.Add(history[i]);
        }
        history.Clear();

        return takeOutMsgList;
    }
}
