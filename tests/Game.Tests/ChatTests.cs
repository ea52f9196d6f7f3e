/*
 * Tests two layers of the in-game chat. ChatTests drives ChatHistoryMgr directly: it caches
 * messages per channel, saves them to a file, and reads them back after the singleton is reset,
 * which acts as a new run. RongCloudChatTests uses Player to switch this device between game
 * server accounts, then connects through RCloudChatManager and checks what RCChatMessageHandler
 * collects. Each switch disconnects first. Clearing the saved token makes the next Connect fetch a
 * fresh token from the game server.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ChatTests : GameTest
{
    /// <summary>
    /// Tests read and overwrite this path. SaveHistory writes here, as the first test shows by
    /// reading the file right after saving.
    /// </summary>
    static string HistoryFile { get { return Path.Combine(Application.persistentDataPath, "ChatHistory.0"); } }

    /// <summary>
    /// Every test starts with an unloaded ChatHistoryMgr, so history cached in memory by an earlier
    /// test is not carried over.
    /// </summary>
    public ChatTests() { NextRun(); }

    /// <summary>ChatHistoryMgr loads its file once per process: forget the instance, as a new run would.</summary>
    static void NextRun()
    {
        // Clears the private static _inst through reflection, so the next Inst access builds a new
        // manager that reads the file again. If the field is renamed, GetField returns null and
        // this line throws NullReferenceException.
        typeof(ChatHistoryMgr).GetField("_inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Each cached message carries a detail dictionary with only time and content. The sender goes
    /// in as its own argument.
    /// </summary>
    static void Cache(string channel, string sender, string time, string content)
    {
        ChatHistoryMgr.Inst.CacheChatToHistory(channel, sender,
            new Dictionary<string, string> { { "time", time }, { "content", content } });
    }

    [Fact]
    public void HistoryIsSavedEncryptedAndReadBackInTheNextRunWithoutReportedMessages()
    {
        Cache("World", "11", "1000", "hello");
        Cache("World", "12", "1001", "bad words");
        Cache("Team", "13", "1002", "go");
        // Reports by sender and time, which matches the second cached entry, so the reload below
        // must leave that message out.
        ChatManager.Inst.ReportBadnessChat("12", "1001");
        ChatHistoryMgr.Inst.SaveHistory();

        string saved = File.ReadAllText(HistoryFile);
        // The saved text is uppercase hexadecimal only, never raw JSON.
        Assert.Matches("^[0-9A-F]+$", saved);
        // Once decrypted, the text is a JSON object whose World channel is a list of JSON strings,
        // one per message.
        Assert.StartsWith("{\"World\":[\"{", DESEncryption.Decrypt(saved, "KEY_HERE"));

        // Acts as a new run, so the lists below come from the file and not from memory.
        NextRun();
        List<ChatHistory> world = ChatHistoryMgr.Inst.TakeOutChatHistoryList("World");
        // Only sender 11 is left in World, because the reported message from 12 is dropped on
        // load.
        Assert.Equal(new[] { "11" }, world.Select(h => h.Sender));
        Assert.Equal("hello", world[0].MsgDetail["content"]);
        Assert.Equal("go", ChatHistoryMgr.Inst.TakeOutChatHistoryList("Team").Single().MsgDetail["content"]);
        // Taking a channel out also empties it, so a second call returns an empty list.
        Assert.Empty(ChatHistoryMgr.Inst.TakeOutChatHistoryList("World"));
    }

    [Fact]
    public void AChannelKeepsItsLatestTwentyMessages()
    {
        // Caches 25 messages, m0 to m24, with times 1000 to 1024.
        for (int i = 0; i < 25; i++) Cache("World", "11", (1000 + i).ToString(), "m" + i);

        List<ChatHistory> world = ChatHistoryMgr.Inst.TakeOutChatHistoryList("World");

        // Range(5, 20) is m5 to m24: the five oldest are dropped and the rest stay in order,
        // oldest first.
        Assert.Equal(Enumerable.Range(5, 20).Select(i => "m" + i), world.Select(h => h.MsgDetail["content"]));
    }

    [Theory]
    [InlineData("not a history file", 0)]
    [InlineData("{\"World\":[\"{\\\"sender\\\":\\\"11\\\",\\\"content\\\":\\\"plain\\\"}\"]}", 1)]
    public void AHistoryFileThatDoesNotDecryptIsReadAsItIs(string text, int loaded)
    {
        // Written before this test touches Inst, so the fresh manager reads this text on first
        // use.
        File.WriteAllText(HistoryFile, text);

        Assert.Equal(loaded, ChatHistoryMgr.Inst.TakeOutChatHistoryList("World").Count);
        // Both cases log an exception line. The unreadable text then yields no messages, while the
        // plain JSON still loads its one message.
        Assert.Contains(Logs, l => l.StartsWith("Exception"));
    }
}

/// <summary>The chat as the missing chat page drives it: a game server stand-in of its own for the tokens, players
/// on it who take turns on this device (each with their device id and profile), RongCloud's loopback service.</summary>
public class RongCloudChatTests : ServerTest
{
    /// <summary>
    /// Shortcuts to the chat manager and to the handler that collects received and failed messages.
    /// </summary>
    RCloudChatManager Chat { get { return MonoSingleton<RCloudChatManager>.inst; } }
    RCChatMessageHandler Handler { get { return MonoBehaviourSingleton<RCChatMessageHandler>.inst; } }

    /// <summary>The player of that device, logged in with this profile (team 7 when in a team); the chat not connected.</summary>
    string Player(string device, int level, bool inTeam)
    {
        // Disconnects only when the manager already exists, so a player switch never reuses the
        // previous player's connection.
        if (MonoSingleton<RCloudChatManager>.Exist()) Chat.Disconnect();
        Identifys.UserId = device;
        // The id comes from the server's account for that device, so each device maps to one fixed
        // player id.
        string id = server.GetAccount(device).Profile["id"];
        UserProfile.inst.id = int.Parse(id);
        UserProfile.inst.Level = level;
        UserProfile.inst.UserAlias = "Pilot" + id;
        UserProfile.inst.UserAvatar = "2";
        UserProfile.inst.PlayerTag = "T" + id;
        // Team 7 matches the group joined below and the group every team message in these tests
        // uses.
        UserProfile.inst.TeamId = inTeam ? 7 : 0;
        Singleton<TeamManager>.inst.TeamName = "Eagles";
        Singleton<TeamManager>.inst.TeamAvatar = "5";
        Singleton<TeamManager>.inst.TeamTitle = TeamTitleEnum.TITLE_OFFICER;
        // A player who is not in a team never joins group 7.
        if (inTeam) RongCloud.RongCloudService.JoinGroup(id, "7");
        return id;
    }

    void Connect()
    {
        Chat.Connect();
        // Fails unless ChatEnable turns true within RunUntil's limit of 120. The two extra frames
        // let history and queued messages reach the handler.
        Assert.True(Engine.RunUntil(() => Chat.ChatEnable, 120));
        Frames(2);
    }

    static Dictionary<string, object> Content(CacheChatMsg msg)
    {
        // The message body is a JSON string inside the RCMessage.
        return (Dictionary<string, object>)MiniJSON.Json.Deserialize(((RongCloud.RCMessage)msg.msg).content);
    }

    static Dictionary<string, object> Extra(CacheChatMsg msg)
    {
        // The extra field is itself a JSON string nested in the content, so it is parsed a second
        // time.
        return (Dictionary<string, object>)MiniJSON.Json.Deserialize((string)Content(msg)["extra"]);
    }

    [Fact]
    public void ConnectGetsATokenFromTheGameServerSavesItAndLoadsTheTeamHistory()
    {
        Player("device-a", 6, true);
        Connect();

        // The first connect fetched a token from the game server and stored it in
        // LocalUserProfileManager.
        Assert.Equal(server.GetAccount("device-a").Token, LocalUserProfileManager.inst.Token);
        Chat.SendTeamMessage("7", "hello team");
        Frames(2);
        Chat.Disconnect();
        // TeamMsgs is empty right after disconnecting, so the message checked below comes from the
        // history loaded on reconnect.
        Assert.Empty(Handler.TeamMsgs);

        Connect();

        Assert.Equal("hello team", Content(Handler.TeamMsgs.Single())["content"]);
        // Only the first connect logs that no token was saved; the second reuses the stored one.
        Assert.Equal(1, Logs.Count(l => l.StartsWith("Token :[none]")));
    }

    [Fact]
    public void MessagesCarryTheExtraTheCodeBuildsAndReachTheOtherMembers()
    {
        string b = Player("device-b", 8, true);
        Connect();
        Chat.SendWorldMessage("hello world");
        Chat.SendTeamMessage("7", "hello team");
        Chat.SendTeamVersusMessage("7", "1", "room-1", "3", "F22", GameModes.PHOTON_VER_1V1, "come", "battle-1");
        Chat.SendTeamOpMessage("7", "KICK", "10002");
        Frames(2);

        // The world message's extra tags the sender with # plus the PlayerTag, and names the
        // server.
        Assert.Equal("#T" + b, Extra(Handler.ChatRoomMsgs.Single())["tag"]);
        Assert.Equal("American", Extra(Handler.ChatRoomMsgs.Single())["server"]);
        Assert.Equal("Eagles", Extra(Handler.TeamMsgs[0])["teamName"]);
        Assert.Equal("KICK", Content(Handler.TeamMsgs[1])["action"]);
        // Versus messages are collected by battle id, which is the last argument of
        // SendTeamVersusMessage.
        Dictionary<string, object> battle = Handler.BattleMsgs["battle-1"];
        // The id, avatar and title are sent as strings, and the game mode as its enum name.
        Assert.Equal(new object[] { b, "2", "2", "room-1", "PHOTON_VER_1V1" },
            new[] { battle["id"], battle["avatar"], battle["title"], battle["roomName"], battle["gameMode"] });
        Assert.Empty(Handler.FailedMsgIds);

        Player("device-a", 6, true);
        // Clearing the saved token makes the connect fetch a token for device-a instead of reusing
        // player b's.
        LocalUserProfileManager.inst.Token = "";
        Connect();

        // On connecting, player a gets b's world message and exactly one team message from b.
        Assert.Equal("hello world", Content(Handler.GlobalDisplayMsgs.Single())["content"]);
        Assert.Equal(b, Handler.TeamMsgs.Single().sender);
    }

    [Fact]
    public void ABlacklistedPlayersPrivateMessagesAreRejectedUntilRemoved()
    {
        string a = Player("device-a", 6, false);
        Connect();
        // Player a blacklists b. The device then switches to b, which sends a private JOIN command
        // to a.
        Chat.AddToBlackList(server.GetAccount("device-b").Profile["id"]);
        Player("device-b", 6, false);
        LocalUserProfileManager.inst.Token = "";
        Connect();
        Chat.SendCmdMessageToUser(a, TEAM_CMD.JOIN, "7");
        Frames(2);
        // The blacklist makes the send fail, and the handler records its message id.
        Assert.Single(Handler.FailedMsgIds);

        Player("device-a", 6, false);
        LocalUserProfileManager.inst.Token = "";
        Connect();
        // Player a lifts the block while connected, and b then sends the same command again.
        Chat.RemoveFromBlackList(server.GetAccount("device-b").Profile["id"]);
        Player("device-b", 6, false);
        LocalUserProfileManager.inst.Token = "";
        Connect();
        // Cleared because the handler still holds the earlier failure.
        Handler.FailedMsgIds.Clear();
        Chat.SendCmdMessageToUser(a, TEAM_CMD.JOIN, "7");
        Frames(2);

        Assert.Empty(Handler.FailedMsgIds);
        // The delivered private message is filed under channel a.
        Assert.Equal(a, Handler.PrivateMsgs.Last().channel);
    }

    [Fact]
    public void ABanLastsUntilItsTimeOnTheServerClockAndOnlyANewerNoticeLiftsIt()
    {
        // Ban end times are given in server time from TimeManager.
        double now = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
        // Bans until 600 seconds ahead with notice 2. The following notice 1 would end the ban,
        // but it is older and is ignored.
        Chat.UpdateForbiddenTextTime((now + 600).ToString(), 2);
        Chat.UpdateForbiddenTextTime((now - 1).ToString(), 1);

        Assert.True(Chat.Forbiddened());
        // The 600 remaining seconds are shown as 10 minutes.
        Assert.Contains("You cannot chat for 10 more minutes.", Logs.Last());

        // Notice 3 is newer than 2, so its past end time lifts the ban.
        Chat.UpdateForbiddenTextTime((now - 1).ToString(), 3);
        Assert.False(Chat.Forbiddened());
    }

    [Theory]
    [InlineData(5, false)]
    [InlineData(6, true)]
    public void OnlyPlayersOfLevelSixOrMoreJoinTheWorldRoom(int level, bool joined)
    {
        Player("device-a", level, false);
        Connect();
        Chat.SendWorldMessage("hello");
        Frames(2);

        // Below level six the player is not in the world room, so the world message fails; at
        // level six it goes through.
        Assert.Equal(joined, Handler.FailedMsgIds.Count == 0);
    }

    [Fact]
    public void ASavedTokenOfAnotherPlayerIsDroppedForOneOfTheProfiles()
    {
        Player("device-b", 6, false);
        Connect();
        // Device-a takes over while device-b's token is still saved.
        string a = Player("device-a", 6, false);

        Connect();
        // The extra frames let the manager replace b's token with a's, as the assertions show.
        Frames(10);

        Assert.Equal(server.GetAccount("device-a").Token, LocalUserProfileManager.inst.Token);
        Assert.Contains("onConnectSuccessEvent : " + a, Logs);
        Chat.SendWorldMessage("hello");
        Frames(2);
        Assert.Empty(Handler.FailedMsgIds);
    }
}
