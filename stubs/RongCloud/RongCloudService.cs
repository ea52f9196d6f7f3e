// Stand-in for RongCloud's IM service, kept in memory on this machine: it issues tokens (its server API for the
// game's server), keeps chat rooms, groups, private conversations with their history and each user's blacklist,
// and hands a sent message to the members of its conversation that are connected.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace RongCloud
{
    public static class RongCloudService
    {
        /// <summary>The newest chat room messages kept for members who join later.</summary>
        const int ChatRoomKeep = 50;
        static readonly byte[] appSecret = Encoding.UTF8.GetBytes("rongcloud-loopback");

        static readonly Dictionary<string, HashSet<string>> chatRooms = new Dictionary<string, HashSet<string>>();
        static readonly Dictionary<string, HashSet<string>> groups = new Dictionary<string, HashSet<string>>();
        static readonly Dictionary<string, HashSet<string>> blacklists = new Dictionary<string, HashSet<string>>();
        static readonly Dictionary<string, List<RCMessage>> conversations = new Dictionary<string, List<RCMessage>>();
        static readonly Dictionary<string, Action<RCMessage>> online = new Dictionary<string, Action<RCMessage>>();
        static long lastMessageId;

        /// <summary>Server API (user/getToken): the token with which a client connects as this user.</summary>
        public static string GetToken(string userId)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(userId)) + "@" + Sign(userId);
        }

        /// <summary>Server API (group/join): the game's server puts a user into a group (a team).</summary>
        public static void JoinGroup(string userId, string groupId)
        {
            Set(groups, groupId).Add(userId);
        }

        /// <summary>Forgets everything and drops the connection: the service and the client as at start-up.</summary>
        public static void Reset()
        {
            chatRooms.Clear(); groups.Clear(); blacklists.Clear(); conversations.Clear(); online.Clear();
            lastMessageId = 0;
            RongCloudBinding.Reset();
            RongCloudManager.Clear();
        }

        /// <summary>The user a token was issued for, or null if this service did not issue it.</summary>
        internal static string CheckToken(string token)
        {
            int at = token == null ? -1 : token.LastIndexOf('@');
            if (at <= 0) return null;
            try
            {
                string userId = Encoding.UTF8.GetString(Convert.FromBase64String(token.Substring(0, at)));
                return Sign(userId) == token.Substring(at + 1) ? userId : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        static string Sign(string userId)
        {
            using (HMACSHA256 h = new HMACSHA256(appSecret))
                return BitConverter.ToString(h.ComputeHash(Encoding.UTF8.GetBytes(userId)), 0, 12).Replace("-", "");
        }

        static HashSet<string> Set(Dictionary<string, HashSet<string>> sets, string key)
        {
            HashSet<string> set;
            if (!sets.TryGetValue(key, out set)) sets[key] = set = new HashSet<string>();
            return set;
        }

        internal static void Online(string userId, Action<RCMessage> deliver) { online[userId] = deliver; }

        /// <summary>A user who goes offline leaves the chat rooms, as RongCloud's do.</summary>
        internal static void Offline(string userId)
        {
            online.Remove(userId);
            foreach (HashSet<string> members in chatRooms.Values) members.Remove(userId);
        }

        internal static long NextMessageId() { return ++lastMessageId; }

        /// <summary>Joins the room (made on first use) and returns its newest messages, oldest first.</summary>
        internal static List<RCMessage> JoinChatRoom(string userId, string roomId, int count)
        {
            Set(chatRooms, roomId).Add(userId);
            List<RCMessage> kept = Messages(ConversationType.ConversationType_CHATROOM, roomId);
            return kept.GetRange(Math.Max(0, kept.Count - count), Math.Min(count, kept.Count));
        }

        internal static void QuitChatRoom(string userId, string roomId) { Set(chatRooms, roomId).Remove(userId); }

        internal static void Blacklist(string userId, string blackUserId, bool add)
        {
            if (add) Set(blacklists, userId).Add(blackUserId);
            else Set(blacklists, userId).Remove(blackUserId);
        }

        /// <summary>Stores the message in its conversation and hands it to the other members that are connected.</summary>
        internal static bool Send(RCMessage m, out RCErrorCode error)
        {
            string targetId = m.targetId;
            IEnumerable<string> members;
            error = 0;
            switch (m.conversationType)
            {
                case ConversationType.ConversationType_CHATROOM:
                    if (!Set(chatRooms, targetId).Contains(m.senderUserId)) error = RCErrorCode.NOT_IN_CHATROOM;
                    members = Set(chatRooms, targetId);
                    break;
                case ConversationType.ConversationType_GROUP:
                    if (!Set(groups, targetId).Contains(m.senderUserId)) error = RCErrorCode.NOT_IN_GROUP;
                    members = Set(groups, targetId);
                    break;
                default:
                    if (Set(blacklists, targetId).Contains(m.senderUserId)) error = RCErrorCode.REJECTED_BY_BLACKLIST;
                    targetId = PrivateKey(m.senderUserId, targetId);
                    members = new[] { m.targetId };
                    break;
            }
            if (error != 0) return false;

            List<RCMessage> kept = Messages(m.conversationType, targetId);
            kept.Add(m);
            if (m.conversationType == ConversationType.ConversationType_CHATROOM && kept.Count > ChatRoomKeep) kept.RemoveAt(0);

            foreach (string member in new List<string>(members))
            {
                Action<RCMessage> deliver;
                if (member != m.senderUserId && online.TryGetValue(member, out deliver)) deliver(m);
            }
            return true;
        }

        /// <summary>
        /// The user's messages of one kind in a conversation (groups: members only), newest first, older than
        /// oldestMessageId unless that is -1; chat rooms keep no history.
        /// </summary>
        internal static List<RCMessage> History(string userId, ConversationType type, string targetId, string objectName, long oldestMessageId, int count)
        {
            List<RCMessage> found = new List<RCMessage>();
            if (type == ConversationType.ConversationType_CHATROOM) return found;
            if (type == ConversationType.ConversationType_GROUP && !Set(groups, targetId).Contains(userId)) return found;
            if (type == ConversationType.ConversationType_PRIVATE) targetId = PrivateKey(userId, targetId);

            List<RCMessage> kept = Messages(type, targetId);
            for (int i = kept.Count - 1; i >= 0 && found.Count < count; i--)
            {
                RCMessage m = kept[i];
                if (m.objectName == objectName && (oldestMessageId == -1 || m.messageId < oldestMessageId)) found.Add(m);
            }
            return found;
        }

        static string PrivateKey(string a, string b) { return string.CompareOrdinal(a, b) < 0 ? a + "|" + b : b + "|" + a; }

        static List<RCMessage> Messages(ConversationType type, string targetId)
        {
            string key = (int)type + ":" + targetId;
            List<RCMessage> list;
            if (!conversations.TryGetValue(key, out list)) conversations[key] = list = new List<RCMessage>();
            return list;
        }
    }
}
