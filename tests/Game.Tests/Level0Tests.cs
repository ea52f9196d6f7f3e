/*
 * Tests the Level0 start scene. Its Start requests a quit at the genuine check, yet its loading
 * coroutine keeps running through to Level1. A PlaceholderId device id stops loading behind a
 * blocking restart dialog, and the stored version decides whether the update list survives.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Level0Tests : GameTest
{
    const string PlaceholderId = "cd9e459ea708a948d5c2f5a6ca8838cf";

    [Fact]
    public void StartQuitsOnTheGenuineCheckAndBehindItLoadsLevel1()
    {
        bool level1 = false;
        // Loading Level1 only sets the flag, so the test can see when Level0 hands over.
        Engine.Scenes["Level1"] = () => level1 = true;
        Engine.LoadScene("Level0");

        Assert.True(Engine.QuitRequested);
        Assert.Contains("Good", Logs);

        // Behind the check: the test goes on running Level0's Start coroutine.
        Assert.True(Engine.RunUntil(() => level1, 300));
        // Loading progress stands at 0.45 when Level1 is requested.
        Assert.Equal(0.45f, (float)SGData.Get("Level0LoadingProgress", SGData.DataScope.Game), 3);
        Assert.Empty(Object.FindObjectsOfType<DialogPage>());
    }

    [Fact]
    public void PlaceholderDeviceIdShowsTheRestartDialogAndStopsLoading()
    {
        Engine.LoadScene("Level0");
        // The ids are cleared after the load so Level0 falls back to the DeviceId saved in
        // PlayerPrefs.
        Identifys.UserId = null;
        Identifys.DeviceId = null;
        PlayerPrefs.SetString("DeviceId", PlaceholderId);

        Frames(60);

        DialogPage dialog = Object.FindObjectOfType<DialogPage>();
        Assert.Equal("RestartApp", dialog.Message);
        Assert.True(dialog.Block);
        // The dialog blocks input and the scene stays on Level0.
        Assert.Equal("Level0", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(null, false)]
    [InlineData("1.0.0", true)]
    [InlineData("0.9.0", false)]
    public void StoredVersionDecidesWhetherTheUpdateListIsCleared(string stored, bool updateListKept)
    {
        if (stored != null) PlayerPrefs.SetString("Version", stored);
        PlayerPrefs.SetString("UpdateList", "a,b");

        Engine.LoadScene("Level0");

        Assert.Equal("1.0.0", PlayerPrefs.GetString("Version"));
        // Version is always rewritten as 1.0.0. The update list survives only when the stored
        // version already equals it.
        Assert.Equal(updateListKept, PlayerPrefs.HasKey("UpdateList"));
    }
}
