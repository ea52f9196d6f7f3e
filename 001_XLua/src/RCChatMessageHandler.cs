using System.Collections.Generic;
using MiniJSON;
using RongCloud;

/// <summary>
/// Sorts what RongCloud hands over for the chat page: world (chat room), team (group) and private messages,
/// the team's battle invitations, and the sent messages that failed. Reported messages
/// (ChatManager) are left out.
/// </summary>
public class RCChatMessageHandler : MonoBehaviourSingleton<RCChatMessageHandler>
{
    /// <summary>Every world message received, oldest first.</summary>
    public readonly List<CacheChatMsg> ChatRoomMsgs = new List<CacheChatMsg>();
    /// <summary>The world messages shown: those from the player's game server region that nobody reported.</summary>
    public readonly List<CacheChatMsg> GlobalDisplayMsgs = new List<CacheChatMsg>();
    public readonly List<CacheChatMsg> TeamMsgs = new List<CacheChatMsg>();
    public readonly List<CacheChatMsg> PrivateMsgs = new List<CacheChatMsg>();
    /// <summary>The team's open battle invitations: battle id -> the BATTLE notification's data.</summary>
    public readonly Dictionary<string, Dictionary<string, object>> BattleMsgs = new Dictionary<string, Dictionary<string, object>>();
    public readonly HashSet<long> FailedMsgIds = new HashSet<long>();

    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ClearChatRoomMsg()
    {
        ChatRoomMsgs.Clear();
        GlobalDisplayMsgs.Clear();
    }

    public void ClearTeamMsg()
    {
        TeamMsgs.Clear();
        BattleMsgs.Clear();
    }

    /// <summary>
    /// The send result of one of the player's messages: a failed one is marked, so the page can offer to resend.
    /// </summary>
    public void ProcessMessage(long messageId, bool success)
    {
        if (success)
        {
            FailedMsgIds.Remove(messageId);
        }
        else
        {
            FailedMsgIds.Add(messageId);
        }
    }

    public void ProcessMessages(List<RCMessage> messages)
    {
        foreach (RCMessage message in messages)
        {
            if (ChatManager.Inst.IsBadnessChat(message.senderUserId, message.sentTime.ToString()))
            {
                continue;
            }
            Dictionary<string, object> content = Json.Deserialize(message.content) as Dictionary<string, object>;
            if (content == null || (message.objectName == "RC:CmdNtf" && ProcessCommand(content)))
            {
                continue;
            }

            string channel = message.targetId;
            List<CacheChatMsg> list = TeamMsgs;
            if (message.conversationType == ConversationType.ConversationType_CHATROOM)
            {
                list = ChatRoomMsgs;
            }
            else if (message.conversationType == ConversationType.ConversationType_PRIVATE)
            {
                list = PrivateMsgs;
                if (message.targetId == UserProfile.inst.id.ToString())
                {
                    channel = message.senderUserId;
                }
            }
            CacheChatMsg msg = new CacheChatMsg(channel, message.senderUserId, message, message.sentTime);
            if (Add(list, msg) && list == ChatRoomMsgs && IsShown(message))
            {
                Add(GlobalDisplayMsgs, msg);
            }
        }
    }

    /// <summary>
    /// Builds the shown world messages again, after a report or a change of game server.
    /// </summary>
    public void RefreshGlobalDisplayMsg()
    {
        GlobalDisplayMsgs.Clear();
        foreach (CacheChatMsg msg in ChatRoomMsgs)
        {
            RCMessage message = (RCMessage)msg.msg;
            if (IsShown(message) && !ChatManager.Inst.IsBadnessChat(message.senderUserId, message.sentTime.ToString()))
            {
                GlobalDisplayMsgs.Add(msg);
            }
        }
    }

    /// <summary>
    /// World messages carry the sender's game server region (RCloudChatManager.MakeMsgExtra); the player sees
    /// those of their own region, and those without one.
    /// </summary>
    bool IsShown(RCMessage message)
    {
        Dictionary<string, object> content = Json.Deserialize(message.content) as Dictionary<string, object>;
        Dictionary<string, object> extra = content == null || !content.ContainsKey("extra") ? null : Json.Deserialize(content["extra"] as string) as Dictionary<string, object>;
        if (extra == null || !extra.ContainsKey("server"))
        {
            return true;
        }
        string server = ServerSettings.FindRegionOfServerAddress(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress).ToString();
        return server == extra["server"] as string;
    }

    /// <summary>
    /// The team's battle invitations and their withdrawal. Other commands stay in their conversation's list.
    /// </summary>
    bool ProcessCommand(Dictionary<string, object> content)
    {
        string name = content.ContainsKey("name") ? content["name"] as string : null;
        string data = content.ContainsKey("data") ? content["data"] as string : null;
        if (name == TEAM_CMD.BATTLE.ToString())
        {
            Dictionary<string, object> battle = Json.Deserialize(data) as Dictionary<string, object>;
            if (battle != null && battle.ContainsKey("battleId"))
            {
                BattleMsgs[battle["battleId"].ToString()] = battle;
            }
            return true;
        }
        if (name == TEAM_CMD.DELETE_MSG.ToString())
        {
            BattleMsgs.Remove(data ?? string.Empty);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds a message once (history and live delivery may both bring it), keeping the list in time order.
    /// </summary>
    static bool Add(List<CacheChatMsg> list, CacheChatMsg msg)
    {
        long id = ((RCMessage)msg.msg).messageId;
        if (list.Exists(m => ((RCMessage)m.msg).messageId == id))
        {
            return false;
        }
        int i = list.Count;
        while (i > 0 && list[i - 1].timestamp > msg.timestamp)
        {
            i--;
        }
        list.Insert(i, msg);
        return true;
    }
}
