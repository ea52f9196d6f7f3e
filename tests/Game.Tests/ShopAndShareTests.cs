/*
 * Opens the store and share pages through PageController and drives them with UICamera taps,
 * reading results from label texts, the page model, the log and the server account. The
 * constructor resets the UserProfile singleton and the user id before taking the account. Dispose
 * clears the monthly card and the store's purchase answer after the base teardown. Together these
 * give each test a profile with nothing carried over. SetServerTime pins the server clock to a
 * given day, which decides the store's holiday and sale content. OpenStore waits two frames for
 * the grid to build.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The store and share pages as the game shows them, with a game server stand-in of its own and a fresh profile.</summary>
public class ShopAndShareTests : ServerTest
{
    /// <summary>
    /// Server-side account of the player, used to seed and check monthly-card days.
    /// </summary>
    readonly LocalGameServer.Account account;

    public ShopAndShareTests()
    {
        // Clearing the private static _inst makes UserProfile.inst start over, so no gold or
        // diamonds carry over between tests.
        typeof(UserProfile).GetField("_inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Identifys.UserId = null;
        // Looked up with the id just cleared, so it matches the player these tests act as.
        account = server.GetAccount(Identifys.UserId);
    }

    public override void Dispose()
    {
        base.Dispose();
        // The base teardown runs first, then the monthly card and the store answer go back to none
        // and false for the next test.
        MonthlyManager.inst.Init(null);
        IAPManager.inst.SetStoreAnswer(false);
    }

    static PageController Pages { get { return MonoSingleton<PageController>.inst; } }

    static void SetServerTime(int year, int month, int day)
    {
        // Fixed at 12:00 UTC of the given day and passed to ResetServerTime as Unix seconds.
        MonoBehaviourSingleton<TimeManager>.inst.ResetServerTime(new DateTimeOffset(year, month, day, 12, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds());
    }

    static string Text(Transform t, string path) { return t.Find(path).GetComponent<UILabel>().text; }

    /// <summary>
    /// Sends OnClick straight to the object, as a tap would, with no hit test.
    /// </summary>
    static void Tap(Transform t) { UICamera.Notify(t.gameObject, "OnClick", null); }

    Transform OpenStore()
    {
        BasePage page = Pages.ShowPopPage("ShopPage", null);
        // Two frames let the store fill its grid before rows are read.
        Frames(2);
        return page.transform;
    }

    [Fact]
    public void StoreShowsPacksThenExchangesAndARowTapBuysOrOpensTheExchange()
    {
        SetServerTime(2026, 12, 15);
        // 500 gold is too little for the gold exchange in row 3.
        UserProfile.inst.Gold = 500;
        Transform store = OpenStore();
        Transform grid = store.Find("Scroll/Grid");

        Assert.Equal("Store", Text(store, "Title"));
        // Six rows, purchasable packs first and exchanges after; row 4 is the on-sale exchange.
        Assert.Equal(6, grid.childCount);
        Assert.Equal("Handful of diamonds", Text(grid.GetChild(0), "Name"));
        Assert.Equal("$0.99", Text(grid.GetChild(0), "Price"));
        Assert.Equal("60", Text(grid.GetChild(0), "Amount"));
        Assert.Equal("On sale", Text(grid.GetChild(4), "Name"));
        Assert.Equal(-360f, grid.GetChild(3).localPosition.y);

        // One tap starts the store purchase logged below as not paid. Row 3 can't be afforded, so
        // a Not enough gold dialog opens. Row 4 opens CrystalExchangePage for exchange e5.
        Tap(grid.GetChild(1));
        Tap(grid.GetChild(3));
        Assert.Equal("Not enough gold", ((ConfirmDialogPage)Pages.GetPage("ConfirmDialogPage")).Title);
        Tap(grid.GetChild(4));

        Assert.Contains("Store purchase game.diamond.330 x1: not paid", Logs);
        Assert.Equal(ExchangeRateID.e5, Pages.GetPage("CrystalExchangePage").data["id"]);
    }

    [Fact]
    public void MonthlyCardTapReceivesTheDaysRewardFromTheServerOrBuysANewCard()
    {
        // Three card days left on the server and none received today, so the card row offers
        // Receive.
        account.MonthlyDays = 3;
        MonthlyManager.inst.Init("{\"days\": 3, \"received\": false}");
        Transform store = OpenStore();
        Assert.Equal("Receive", Text(store, "Monthly/Price"));

        Tap(store.Find("Monthly"));
        // The reward comes back from the server later, so the test waits for the diamonds and then
        // 40 more frames for the label.
        Assert.True(Engine.RunUntil(() => UserProfile.inst.Diamond == server.MonthlyDailyDiamond, 120));
        Frames(40);
        Assert.Equal("Received today", Text(store, "Monthly/Price"));
        // Receiving spends a server-side day: 3 becomes 2.
        Assert.Equal(2, account.MonthlyDays);

        // With no days left, the same tap starts buying a new card instead.
        MonthlyManager.inst.Init("{\"days\": 0, \"received\": true}");
        Tap(store.Find("Monthly"));
        Assert.Contains("Store purchase game.monthly x1: not paid", Logs);
    }

    [Theory]
    [InlineData(2026, 12, 26, true, "Sale ends in:", 2)]
    [InlineData(2027, 1, 10, false, "Ends in:", 1)]
    public void FestivalPlaneAndHolidayBonusFollowTheServerClock(int year, int month, int day, bool holiday, string planeExpiry, int pushLayout)
    {
        // The first row's day falls in the holiday: its title and first-row bonus show, the plane
        // sells for 300 and the push uses layout 2. The second row's day is outside it: the plane
        // costs 500 under Ends in: and the push uses layout 1.
        SetServerTime(year, month, day);
        Transform store = OpenStore();
        Transform grid = store.Find("Scroll/Grid");
        ShopPageModel model = (ShopPageModel)store.GetComponent<NguiRootContext>().GetContext();

        Assert.Equal(holiday, store.Find("Holiday/Title").GetComponent<UILabel>().enabled);
        Assert.Equal(holiday, grid.GetChild(0).Find("Extra").GetComponent<UILabel>().enabled);
        // The third row never shows a bonus on either day.
        Assert.False(grid.GetChild(2).Find("Extra").GetComponent<UILabel>().enabled);
        Assert.StartsWith(planeExpiry, Text(store, "Plane/Expire"));
        Assert.Equal(holiday ? "300" : "500", Text(store, "Plane/Price"));
        Assert.Equal(pushLayout, model.StorePush.LayoutIdx);
        // Hours take two or more digits, so countdowns of 100 hours or more still match.
        Assert.Matches("^Ends in:[0-9]{2,}:[0-9]{2}:[0-9]{2}$", model.StorePush.Expire);
    }

    [Fact]
    public void SharePageShowsThePictureAndTheFirstShareEarnsTheReward()
    {
        Texture2D picture = new Texture2D(4, 4);
        // The picture reaches the page through its data hash under "texture".
        BasePage page = Pages.ShowPopPage("SharePage", UIDataUtils.Hash("texture", picture));
        Frames(1);
        Assert.Same(picture, page.transform.Find("Picture").GetComponent<UITexture>().mainTexture);
        Assert.Equal("+" + server.SharePlaneReward, Text(page.transform, "Reward"));
        // The Shared marker stays hidden until a share is done.
        Assert.False(page.transform.Find("Shared").GetComponent<UIWidget>().enabled);
        page.transform.Find("Message").GetComponent<UIInput>().value = "My plane";

        // Share closes the page at once; the reward arrives from the server later and is awaited
        // through SharedPlane.
        Tap(page.transform.Find("Share"));
        Assert.False(Pages.IsShown("SharePage"));
        Assert.True(Engine.RunUntil(() => UserProfile.inst.SharedPlane == 1, 120));

        Assert.Equal(server.SharePlaneReward, UserProfile.inst.Diamond);
        ConfirmDialogPage dialog = (ConfirmDialogPage)Pages.GetPage("ConfirmDialogPage");
        Assert.Equal("Your picture is shared.", dialog.Message);
        // The share is also written as one text file under SharedPosts in persistent data.
        Assert.Single(System.IO.Directory.GetFiles(System.IO.Path.Combine(Application.persistentDataPath, "SharedPosts"), "*.txt"));
    }
}
