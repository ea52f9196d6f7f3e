/*
 * Drives pages and widgets through the shared PageController singleton and UICamera click
 * notifications. Between actions it steps the engine with Frames and Engine.RunUntil, so timed
 * closes, countdowns and bindings get to update. It covers the plane-switch hint, the leaderboard
 * close, the language dropdown, link clicks in labels, the PVP chest widget and the weapon-swap
 * dialog. SwapDialog sets up the profile and weapon records that both swap tests share, so each
 * starts from the same gold, diamonds and missile time before it pays.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class PageTests : GameTest
{
    /// <summary>
    /// Every test reads this one controller, so a page shown in one step is what later IsShown and
    /// GetPage calls see.
    /// </summary>
    static PageController Pages { get { return MonoSingleton<PageController>.inst; } }

    [Fact]
    public void SwitchPlaneHintShowsItsTextsAndClosesAfterAPlaneChangeOrATap()
    {
        BasePage page = Pages.ShowPopPage("WarnSwitchPlanePage", null);
        // One frame lets the page fill its labels before Msg is read.
        Frames(1);
        Assert.Equal("Swipe the screen to switch planes", page.transform.Find("Msg").GetComponent<UILabel>().text);

        Messenger<string>.Broadcast("ChangePlane", "F16");
        Frames(5);
        // A plane change does not close the hint at once: five frames later it is still shown, and
        // it only goes away within the next 60 steps.
        Assert.True(Pages.IsShown("WarnSwitchPlanePage"));
        Assert.True(Engine.RunUntil(() => !Pages.IsShown("WarnSwitchPlanePage"), 60));
        // The assertion below checks this moment: the hint must have closed between 0.6 and 0.8
        // seconds of game time.
        float closedAt = Time.time;

        Pages.ShowPopPage("WarnSwitchPlanePage", null);
        // Close is found through the reference from the first show, and the tap closes the hint
        // with no frame stepped.
        UICamera.Notify(page.transform.Find("Close").gameObject, "OnClick", null);
        Assert.False(Pages.IsShown("WarnSwitchPlanePage"));
        Assert.InRange(closedAt, 0.6f, 0.8f);
    }

    [Fact]
    public void LeaderboardCloseHidesItsPage()
    {
        Pages.ShowPopPage("TeamLeaderboardPage", null);
        // The close is driven from a newly made model, not from the page, and takes effect with no
        // frames in between.
        new TeamLeaderboardModel().ClickClose();
        Assert.False(Pages.IsShown("TeamLeaderboardPage"));
    }

    [Fact]
    public void LanguageDropDownListsTheKnownLanguagesAndSwitchesTheTable()
    {
        GameObject go = new GameObject("Language");
        UIPopupList list = go.AddComponent<UIPopupList>();
        go.AddComponent<LanguageSelection>();
        // One frame lets LanguageSelection fill the list, with English as the starting value.
        Frames(1);
        Assert.Equal(new[] { "English", "Chinese" }, list.items);
        Assert.Equal("English", list.value);

        // Setting the value switches Localization at once, so the OK key already resolves in the
        // Chinese table.
        list.value = "Chinese";

        Assert.Equal("Chinese", Localization.language);
        Assert.Equal("确定", NguiUtils.LocalizeFormat("OK"));
    }

    [Fact]
    public void ClickOnALinkInALabelOpensItsUrl()
    {
        UILabel label = Host.Scenes.Place<UILabel>("Help", l => l.width = 200);
        label.text = "Read [url=https://example.org/help]the help[/url] first";
        NguiOnClickUrlBinding link = label.gameObject.AddComponent<NguiOnClickUrlBinding>();

        // -100 + 200 × 7.5 / 19 ≈ -21.05. With the 200-wide label spanning -100 to 100 and the 19
        // visible characters of "Read the help first" taken as equal widths, this lands mid-way
        // through character 7, inside "the help" (characters 5–12).
        UICamera.lastWorldPosition = new Vector3(-100f + 200f * 7.5f / 19f, 0f, 0f);
        UICamera.Notify(label.gameObject, "OnClick", null);
        // 95 lands in "first", outside the link, so exactly one OpenURL line must be logged.
        UICamera.lastWorldPosition = new Vector3(95f, 0f, 0f);
        UICamera.Notify(label.gameObject, "OnClick", null);

        Assert.Equal(new[] { "OpenURL: https://example.org/help" }, Logs.FindAll(l => l.StartsWith("OpenURL")));
    }

    [Fact]
    public void PvpChestWidgetShowsProgressAndCountdownAndItsTapsOpenTheirPages()
    {
        // Three of five wins: the binding shows 3/5, and ProgressValue is 3 / 5 = 0.6.
        PvpBonusPkgRecordMgr.inst.LoadRecord("{\"current\": 3, \"target\": 5, \"state\": \"WaitComplete\", \"resetTime\": 0}");
        UIPvpBonusPkg chest = Host.Scenes.Place<UIPvpBonusPkg>("PvpBonus", null);
        GameObject progressGo = new GameObject("Progress");
        progressGo.transform.SetParent(chest.transform, false);
        UILabel progress = progressGo.AddComponent<UILabel>();
        progressGo.AddComponent<NGUITextBinding>().Path = "PvpBonusProgress";
        Frames(1);
        Assert.Equal("3/5", progress.text);
        Assert.Equal(0.6f, chest.ProgressValue, 3);

        // Tapping the box while the package is being earned explains the target in a
        // ConfirmDialogPage.
        chest.OnTapBonusBox();
        Assert.Equal("Win 5 ranked battles to unlock the supply package.", ((ConfirmDialogPage)Pages.GetPage("ConfirmDialogPage")).Message);

        double now = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
        // 3725.5 s ahead is 1 h 2 min 5.5 s, shown cut down to 01:02:05. The invariant culture
        // keeps the decimal point a dot inside the JSON.
        PvpBonusPkgRecordMgr.inst.LoadRecord("{\"current\": 0, \"target\": 5, \"state\": \"WaitStart\", \"resetTime\": " + (now + 3725.5).ToString(System.Globalization.CultureInfo.InvariantCulture) + "}");
        // The broadcast makes the widget reread the record, so it reaches WaitStart without a
        // frame.
        Messenger.Broadcast("PvpBonusPackageReceived");
        Assert.Equal((int)PvpBonusPkgState.WaitStart, chest.PvpBonusPkgStateIdx);
        Assert.Equal("01:02:05", chest.PvpBonusTime);
        chest.OnTapBonusBox();
        ConfirmDialogPage dialog = (ConfirmDialogPage)Pages.GetPage("ConfirmDialogPage");
        Assert.Equal("The next supply package starts in\n01:02:05", dialog.Message);
        Frames(70);
        // After 70 frames the text has moved off 05 but still reads 01:02:0x, so the open dialog
        // refreshes its countdown while shown.
        Assert.StartsWith("The next supply package starts in\n01:02:0", dialog.Message);
        Assert.NotEqual("The next supply package starts in\n01:02:05", dialog.Message);

        // Even in WaitStart, the receive button opens PvpBonusPackagePage.
        chest.OnTapReceivePvpBonusBtn();
        Assert.True(Pages.IsShown("PvpBonusPackagePage"));
    }

    /// <summary>The player flies the missile LRDM with a bit over 12 of its last wares' 24 hours left (a refund of 10 diamonds) and opens the swap to the cannon BGUN's first wares (500 gold).</summary>
    WeaponRefundPageLogic SwapDialog(int gold, int diamond)
    {
        // Clearing the private static _inst makes UserProfile.inst start over, so gold and
        // diamonds from earlier tests don't carry over.
        typeof(UserProfile).GetField("_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        UserProfile.inst.Gold = gold;
        UserProfile.inst.Diamond = diamond;
        double now = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
        // 43300 s is 12 h 1 min 40 s of missile time left.
        WeaponRecordMgr.Inst.LoadMissileTimeLeftRecord(new System.Collections.Generic.Dictionary<string, int> { { "LRDM", 43300 } });
        // The missile is active from now, written as whole seconds with F0.
        WeaponRecordMgr.Inst.LoadActiveMissileRecord("LRDM:" + now.ToString("F0", System.Globalization.CultureInfo.InvariantCulture));
        WeaponRefundPageLogic page = Host.Scenes.Place<WeaponRefundPageLogic>("WeaponRefundPage", null);
        // Opens the swap from missile LRDM to cannon BGUN at wares index 0.
        page.RefreshPage("LRDM", "BGUN", 0);
        return page;
    }

    [Fact]
    public void WeaponSwapShowsThePriceAndWithEnoughGoldRefundsTheOldAndBuysTheNew()
    {
        // 600 gold against a 500-gold price.
        WeaponRefundPageLogic page = SwapDialog(600, 0);
        Assert.Equal(500, page.CostVal);
        Assert.Equal("Icon_gold", page.CostIcon);
        Assert.Equal("Change cannon", page.Title);
        Assert.Equal("Weapon_BGUN", page.NewWeaponIcon);

        // OK spends 500 of the 600 gold, leaving 100, and refunds 10 diamonds onto the 0 held.
        page.OnTapOK();

        Assert.Equal(100, UserProfile.inst.Gold);
        Assert.Equal(10, UserProfile.inst.Diamond);
        Assert.Equal("BGUN", WeaponRecordMgr.Inst.GetActiveCannon());

        // With no time left on the old weapon the page still shows the price that OK charges.
        WeaponRecordMgr.Inst.LoadMissileTimeLeftRecord(new System.Collections.Generic.Dictionary<string, int>());
        page.RefreshPage("LRDM", "BGUN", 0);
        Assert.Equal(500, page.CostVal);
        Assert.Equal("Icon_gold", page.CostIcon);
    }

    [Fact]
    public void WeaponSwapShortOfGoldAsksForMoreThenPaysTheRestInDiamonds()
    {
        WeaponRefundPageLogic page = SwapDialog(300, 1);
        // 300 gold is 200 short of 500, so OK opens NeedMoreMoneyPage for the gap and leaves AGUN
        // active.
        page.OnTapOK();
        Hashtable ask = Pages.GetPage("NeedMoreMoneyPage").data;
        Assert.Equal("200 gold", ask["cost"].ToString());
        Assert.Equal("AGUN", WeaponRecordMgr.Inst.GetActiveCannon());

        // NeedMoreMoneyPage keeps a retry callback. With 1 diamond the 200-gold gap, priced at 2
        // diamonds, is still unaffordable, so retrying asks again and leaves the gold at 300.
        System.Action retry = (System.Action)ask["retry"];
        retry();
        Assert.Equal("2 diamond", Pages.GetPage("NeedMoreMoneyPage").data["cost"].ToString());
        Assert.Equal(300, UserProfile.inst.Gold);

        // With 2 diamonds the retry spends all 300 gold and both diamonds, and the 10-diamond
        // refund then leaves 10.
        UserProfile.inst.Diamond = 2;
        retry();
        Assert.Equal(0, UserProfile.inst.Gold);
        Assert.Equal(10, UserProfile.inst.Diamond);
        Assert.Equal("BGUN", WeaponRecordMgr.Inst.GetActiveCannon());
    }
}
