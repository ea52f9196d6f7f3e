using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ChatTests : GameTest
{
    static string HistoryFile { get { return Path.Combine(Application.persistentDataPath, "ChatHistory.0"); } }

    public ChatTests() { NextRun(); }

    /// <summary>ChatHistoryMgr loads its file once per process: forget the instance, as a new run would.</summary>
    static void NextRun()
    {
        typeof(ChatHistoryMgr).GetField("_inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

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
        ChatManager.Inst.ReportBadnessChat("12", "1001");
        ChatHistoryMgr.Inst.SaveHistory();

        string saved = File.ReadAllText(HistoryFile);
        Assert.Matches("^[0-9A-F]+$", saved);
        Assert.StartsWith("{\"World\":[\"{", DESEncryption.Decrypt(saved, "KEY_HERE"));

        NextRun();
        List<ChatHistory> world = ChatHistoryMgr.Inst.TakeOutChatHistoryList("World");
        Assert.Equal(new[] { "11" }, world.Select(h => h.Sender));
        Assert.Equal("hello", world[0].MsgDetail["content"]);
        Assert.Equal("go", ChatHistoryMgr.Inst.TakeOutChatHistoryList("Team").Single().MsgDetail["content"]);
        Assert.Empty(ChatHistoryMgr.Inst.TakeOutChatHistoryList("World"));
    }

    [Fact]
    public void AChannelKeepsItsLatestTwentyMessages()
    {
        for (int i = 0; i < 25; i++) Cache("World", "11", (1000 + i).ToString(), "m" + i);

        List<ChatHistory> world = ChatHistoryMgr.Inst.TakeOutChatHistoryList("World");

        Assert.Equal(Enumerable.Range(5, 20).Select(i => "m" + i), world.Select(h => h.MsgDetail["content"]));
    }

    [Theory]
    [InlineData("not a history file", 0)]
    [InlineData("{\"World\":[\"{\\\"sender\\\":\\\"11\\\",\\\"content\\\":\\\"plain\\\"}\"]}", 1)]
    public void AHistoryFileThatDoesNotDecryptIsReadAsItIs(string text, int loaded)
    {
        File.WriteAllText(HistoryFile, text);

        Assert.Equal(loaded, ChatHistoryMgr.Inst.TakeOutChatHistoryList("World").Count);
        Assert.Contains(Logs, l => l.StartsWith("Exception"));
    }
}
