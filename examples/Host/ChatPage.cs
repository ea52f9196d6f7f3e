// The host's part in the chat (--chat [text]): the game has no chat page, so the host does what one would on the main
// menu. It prints the chat history kept from the last run, connects the chat, sends the text to the world room and to
// the team, a team battle invitation, prints what the chat holds, then caches the messages and saves the history.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public class ChatPage : MonoBehaviour
    {
        string text;

        /// <summary>The host's player is of level 6 and in team 7 (its RongCloud group); Level2 gets the chat page.</summary>
        public static void Setup(GameServer.LocalGameServer server, string text)
        {
            Dictionary<string, string> profile = server.GetAccount(Identifys.UserId).Profile;
            profile["Exp"] = "1500";
            profile["TeamId"] = "7";
            RongCloud.RongCloudService.JoinGroup(profile["id"], "7");
            Action level2 = Engine.Scenes["Level2"];
            Engine.Scenes["Level2"] = () => { level2(); Scenes.Place<ChatPage>("ChatPage", p => p.text = text); };
        }

        IEnumerator Start()
        {
            foreach (string channel in new[] { "World", "Team" })
                foreach (ChatHistory h in ChatHistoryMgr.Inst.TakeOutChatHistoryList(channel))
                    Console.WriteLine("[chat] history " + channel + ": " + h);

            Singleton<TeamManager>.inst.TeamName = "Eagles";
            Singleton<TeamManager>.inst.TeamAvatar = "3";
            RCloudChatManager chat = MonoSingleton<RCloudChatManager>.inst;
            chat.Connect();
            while (!chat.ChatEnable) yield return null;
            yield return null;
            chat.SendWorldMessage(text);
            chat.SendTeamMessage("7", text);
            chat.SendTeamVersusMessage("7", "1", "room-1", "1", "F22", GameModes.PHOTON_VER_1V1, text, "battle-1");
            yield return null;
            yield return null;

            RCChatMessageHandler handler = MonoBehaviourSingleton<RCChatMessageHandler>.inst;
            Print("World", handler.GlobalDisplayMsgs);
            Print("Team", handler.TeamMsgs);
            foreach (KeyValuePair<string, Dictionary<string, object>> battle in handler.BattleMsgs)
                Console.WriteLine("[chat] team battle " + battle.Key + ": " + MiniJSON.Json.Serialize(battle.Value));
            ChatHistoryMgr.Inst.SaveHistory();
            Console.WriteLine("[chat] history saved to " + Application.persistentDataPath + "/ChatHistory.0");
            Application.Quit();
        }

        static void Print(string channel, List<CacheChatMsg> messages)
        {
            foreach (CacheChatMsg msg in messages)
            {
                RongCloud.RCMessage m = (RongCloud.RCMessage)msg.msg;
                Console.WriteLine("[chat] " + channel + " " + m.objectName + " from " + msg.sender + ": " + m.content);
                Dictionary<string, object> content = (Dictionary<string, object>)MiniJSON.Json.Deserialize(m.content);
                ChatHistoryMgr.Inst.CacheChatToHistory(channel, msg.sender, new Dictionary<string, string>
                {
                    { "time", msg.timestamp.ToString() }, { "content", (string)content["content"] }
                });
            }
        }
    }
}
