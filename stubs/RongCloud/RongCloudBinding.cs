// Stand-in for the RongCloud Unity plug-in's client calls (RongCloudBinding): one connection of this program to the
// loopback service (RongCloudService). Results come back through RongCloudManager's events in a later frame.
using System.Collections.Generic;
using MiniJSON;

namespace RongCloud
{
    /// <summary>
    /// Holds one connected user id and a connection status that every call shares. ConnectWithToken
    /// first takes any previous user offline, then asks RongCloudService whose token it is: an
    /// unknown token leaves the status unconnected and reports it, and a known one marks the status
    /// connected, registers RongCloudManager.Received for delivery and reports success. SetStatus
    /// raises the status event only when the status actually changes. While unconnected, room and
    /// blacklist calls do nothing, history reports an empty list, and a send still reports its
    /// result, then a failure with RC_NET_CHANNEL_INVALID.
    /// </summary>
    public static class RongCloudBinding
    {
        static string userId;
        static ConnectionStatus status = ConnectionStatus.ConnectionStatus_Unconnected;

        internal static void Reset()
        {
            userId = null;
            status = ConnectionStatus.ConnectionStatus_Unconnected;
        }

        public static ConnectionStatus GetConnectionStatus() { return status; }

        /// <summary>A token the service did not issue raises onTokenIncorrectEvent; a good one connects as its user.</summary>
        public static void ConnectWithToken(string token)
        {
            if (userId != null) RongCloudService.Offline(userId);
            userId = RongCloudService.CheckToken(token);
            if (userId == null)
            {
                SetStatus(ConnectionStatus.ConnectionStatus_Unconnected);
                RongCloudManager.TokenIncorrect();
                return;
            }
            SetStatus(ConnectionStatus.ConnectionStatus_Connected);
            RongCloudService.Online(userId, RongCloudManager.Received);
            RongCloudManager.ConnectSuccess(userId);
        }

        public static void Disconnect()
        {
            if (userId != null) RongCloudService.Offline(userId);
            userId = null;
            SetStatus(ConnectionStatus.ConnectionStatus_Unconnected);
        }

        public static void Logout() { Disconnect(); }

        static void SetStatus(ConnectionStatus s)
        {
            if (status == s) return;
            status = s;
            RongCloudManager.StatusChanged(s);
        }

        static bool Connected { get { return status == ConnectionStatus.ConnectionStatus_Connected; } }

        /// <summary>Joins the room; its newest messages (count -1: none, 0: 10, at most 50) arrive as received ones.</summary>
        public static void joinChatRoom(string roomId, int messageCount)
        {
            if (!Connected) return;
            int count = messageCount < 0 ? 0 : messageCount == 0 ? 10 : System.Math.Min(messageCount, 50);
            foreach (RCMessage m in RongCloudService.JoinChatRoom(userId, roomId, count)) RongCloudManager.Received(m);
        }

        public static void QuitChatRoom(string roomId)
        {
            if (Connected) RongCloudService.QuitChatRoom(userId, roomId);
        }

        public static void GetHistorySpecialMessages(ConversationType type, string targetId, string objectName, int oldestMessageId, int count)
        {
            RongCloudManager.History(Connected
                ? RongCloudService.History(userId, type, targetId, objectName, oldestMessageId, count)
                : new List<RCMessage>());
        }

        public static void AddToBlacklist(string blackUserId)
        {
            if (Connected) RongCloudService.Blacklist(userId, blackUserId, true);
        }

        public static void RemoveFromBlacklist(string blackUserId)
        {
            if (Connected) RongCloudService.Blacklist(userId, blackUserId, false);
        }

        public static void SendTextMessage(ConversationType type, string targetId, string content, string extra)
        {
            Send(type, targetId, "RC:TxtMsg", Content("content", content, "extra", extra));
        }

        public static void SendCmdNtfMessage(ConversationType type, string targetId, string name, string data)
        {
            Send(type, targetId, "RC:CmdNtf", Content("name", name, "data", data));
        }

        public static void SendOpMessage(ConversationType type, string targetId, string action, string param, string extra)
        {
            Send(type, targetId, "VL:TeamOp", Content("action", action, "param", param, "extra", extra));
        }

        public static void SendOperationMessage(ConversationType type, string targetId, string operatorUserId, string operation, string data, string message, string extra)
        {
            Send(type, targetId, "VOLV:GroupOp", Content("operatorUserId", operatorUserId, "operation", operation, "data", data, "message", message, "extra", extra));
        }

        static string Content(params string[] keysAndValues)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            for (int i = 0; i + 1 < keysAndValues.Length; i += 2) d[keysAndValues[i]] = keysAndValues[i + 1];
            return Json.Serialize(d);
        }

        /// <summary>The message comes back through the send-result event, then the success or failure event.</summary>
        static void Send(ConversationType type, string targetId, string objectName, string content)
        {
            RCMessage m = new RCMessage
            {
                messageId = RongCloudService.NextMessageId(), conversationType = type, targetId = targetId,
                senderUserId = userId, objectName = objectName, content = content,
                sentTime = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
            RCErrorCode error = RCErrorCode.RC_NET_CHANNEL_INVALID;
            bool sent = Connected && RongCloudService.Send(m, out error);
            RongCloudManager.SendResult(m);
            if (sent) RongCloudManager.SendSuccess(m.messageId);
            else RongCloudManager.SendFailed(m.messageId, error);
        }
    }
}
