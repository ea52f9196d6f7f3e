// Stand-in for the RongCloud IM client library's message and code types (RCMessage, ConversationType,
// ConnectionStatus, ConnectErrorCode, RCErrorCode).
namespace RongCloud
{
    public enum ConversationType
    {
        ConversationType_PRIVATE = 1,
        ConversationType_GROUP = 3,
        ConversationType_CHATROOM = 4
    }

    public enum ConnectionStatus
    {
        ConnectionStatus_Connected = 0,
        ConnectionStatus_Connecting = 1,
        ConnectionStatus_Unconnected = 2
    }

    public enum ConnectErrorCode
    {
        RC_NET_CHANNEL_INVALID = 30001
    }

    public enum RCErrorCode
    {
        REJECTED_BY_BLACKLIST = 405,
        NOT_IN_GROUP = 22406,
        NOT_IN_CHATROOM = 23406,
        RC_NET_CHANNEL_INVALID = 30001
    }

    /// <summary>A message as the service carries it: content is its JSON (e.g. {"content","extra"} for RC:TxtMsg).</summary>
    public class RCMessage
    {
        public long messageId;
        public ConversationType conversationType;
        public string targetId;
        public string senderUserId;
        public string objectName;
        public string content;
        /// <summary>Milliseconds since 1970 (UTC) on the service's clock.</summary>
        public long sentTime;
    }
}
