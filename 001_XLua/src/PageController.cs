using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides the UI pages. A page is made once from its prefab description "Pages/&lt;name&gt;" (a blank page
/// when there is none) and kept. One base page is shown at a time; pop pages show over it, the last one on top.
/// </summary>
public class PageController : MonoSingleton<PageController>
{
    private readonly Dictionary<string, BasePage> pages = new Dictionary<string, BasePage>();
    private readonly List<string> popPages = new List<string>();
    private string basePage;

    public bool IsMainPageActive
    {
        get { return IsShown("MainPage"); }
    }

    public bool IsCloseUpPageActive
    {
        get { return IsShown("CloseUpPage"); }
    }

    /// <summary>
    /// The page if it is made, shown or not.
    /// </summary>
    public BasePage GetPage(string name)
    {
        BasePage page;
        return pages.TryGetValue(name, out page) && page != null ? page : null;
    }

    public bool IsShown(string name)
    {
        BasePage page = GetPage(name);
        return page != null && page.gameObject.activeSelf;
    }

    /// <summary>
    /// Replaces the base page (and closes the pop pages over it).
    /// </summary>
    public BasePage ShowBasePage(string name, Hashtable param = null)
    {
        foreach (string pop in popPages.ToArray())
        {
            HidePage(pop, null);
        }
        if (basePage != null && basePage != name)
        {
            HidePage(basePage, null);
        }
        basePage = name;
        return Show(name, param);
    }

    public BasePage ShowPopPage(string name, Hashtable param)
    {
        popPages.Remove(name);
        popPages.Add(name);
        return Show(name, param);
    }

    public void HidePage(string name, Hashtable param = null)
    {
        popPages.Remove(name);
        if (basePage == name)
        {
            basePage = null;
        }
        BasePage page = GetPage(name);
        if (page == null || !page.gameObject.activeSelf)
        {
            return;
        }
        page.gameObject.SetActive(false);
        MyDebug.Debug.Log("Page hidden: " + name);
        page.OnFinishDismiss(param ?? page.data);
    }

    /// <summary>
    /// The mask behind the top pop page was tapped: that page closes.
    /// </summary>
    public void ClickSecondMask()
    {
        if (popPages.Count > 0)
        {
            HidePage(popPages[popPages.Count - 1], null);
        }
    }

    public void ShowAnnouncementPage()
    {
        ShowPopPage("AnnouncementPage", null);
    }

    public void ShowPvpBonusPackagePage()
    {
        ShowPopPage("PvpBonusPackagePage", null);
    }

    public void ShowPlanePurchasePage()
    {
        ShowPopPage("PlanePurchasePage", null);
    }

    public void ShowCrystalExchangePage(ExchangeRateID id, bool fromShop, int count)
    {
        ShowPopPage("CrystalExchangePage", UIDataUtils.Hash("id", id, "fromShop", fromShop, "count", count));
    }

    /// <summary>
    /// The page that tells what is missing and offers to get it; retry runs once the player has it.
    /// </summary>
    public void ShowNeedMoreMoneyPage(Cost missing, Action retry)
    {
        ShowPopPage("NeedMoreMoneyPage", UIDataUtils.Hash("cost", missing, "retry", retry));
    }

    public void ShowNeedMoreMoneyPage(CostType type, int amount, Action retry)
    {
        ShowNeedMoreMoneyPage(new Cost(type, amount), retry);
    }

    public GameObject ShowConfirmDialogPage(string title, string message, string buttonText, Action onTap, bool block, bool closeOnTap, bool topMost)
    {
        return ConfirmDialogPage.Show(title, message, buttonText, onTap, block, null, closeOnTap, topMost);
    }

    private BasePage Show(string name, Hashtable param)
    {
        param = param ?? new Hashtable();
        BasePage page = GetPage(name);
        bool created = page == null;
        if (created)
        {
            page = Create(name);
        }
        page.gameObject.SetActive(true);
        MyDebug.Debug.Log("Page shown: " + name);
        SubPage[] subPages = page.GetComponentsInChildren<SubPage>();
        page.data = param;
        if (created)
        {
            page.OnCreate(param);
            foreach (SubPage sub in subPages)
            {
                if (sub != page)
                {
                    sub.OnCreate(param);
                }
            }
        }
        page.OnBringIn(param);
        foreach (SubPage sub in subPages)
        {
            if (sub != page)
            {
                sub.data = param;
                sub.OnBringIn(param);
            }
        }
        page.OnFinishBringIn(param);
        return page;
    }

    private BasePage Create(string name)
    {
        GameObject prefab = Resources.Load("Pages/" + name) as GameObject;
        GameObject go = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject();
        go.name = name;
        BasePage page = go.GetComponent<BasePage>() ?? go.AddComponent<BasePage>();
        pages[name] = page;
        return page;
    }
}
