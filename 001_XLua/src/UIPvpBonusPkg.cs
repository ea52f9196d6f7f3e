/*
 * Feeds an EZData-bound PvP bonus package widget. While enabled it refreshes every second and on
 * the PvpBonusPackageReceived message, reading the current state from PvpBonusPkgRecordMgr. It
 * sets the state index, then, depending on state, the progress text and ratio or the countdown
 * text. Tapping the box opens a dialog describing the state, and its message keeps refreshing
 * while the package waits to start. Tapping receive opens the package page.
 */
using UnityEngine;


public class UIPvpBonusPkg : EZData.MonoBehaviourContext
{
    /// <summary>
    /// Each bound value pairs a readonly EZData property, exposed for binding, with a plain
    /// accessor that reads and writes through it.
    /// </summary>
    private readonly EZData.Property<int> _privatePvpBonusPkgStateIdxProperty =
        new EZData.Property<int>();
    public EZData.Property<int> PvpBonusPkgStateIdxProperty
    {
        get
        {
            return _privatePvpBonusPkgStateIdxProperty;
        }
    }

    public int PvpBonusPkgStateIdx
    {
        get
        {
            return PvpBonusPkgStateIdxProperty.GetValue();
        }

        set
        {
            PvpBonusPkgStateIdxProperty.SetValue(value);
        }
    }



    private readonly EZData.Property<string> _privatePvpBonusProgressProperty =
        new EZData.Property<string>();
    public EZData.Property<string> PvpBonusProgressProperty
    {
        get
        {
            return _privatePvpBonusProgressProperty;
        }
    }

    public string PvpBonusProgress
    {
        get
        {
            return PvpBonusProgressProperty.GetValue();
        }

        set
        {
            PvpBonusProgressProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<float> _privateProgressValueProperty =
        new EZData.Property<float>();
    public EZData.Property<float> ProgressValueProperty
    {
        get
        {
            return _privateProgressValueProperty;
        }
    }

    public float ProgressValue
    {
        get
        {
            return ProgressValueProperty.GetValue();
        }

        set
        {
            ProgressValueProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privatePvpBonusTimeProperty =
        new EZData.Property<string>();
    public EZData.Property<string> PvpBonusTimeProperty
    {
        get
        {
            return _privatePvpBonusTimeProperty;
        }
    }

    public string PvpBonusTime
    {
        get
        {
            return PvpBonusTimeProperty.GetValue();
        }

        set
        {
            PvpBonusTimeProperty.SetValue(value);
        }
    }


    private readonly EZData.Property<bool> _privateIsPvpOpenProperty =
        new EZData.Property<bool>();
    public EZData.Property<bool> IsPvpOpenProperty
    {
        get
        {
            return _privateIsPvpOpenProperty;
        }
    }

    public bool IsPvpOpen
    {
        get
        {
            return IsPvpOpenProperty.GetValue();
        }

        set
        {
            IsPvpOpenProperty.SetValue(value);
        }
    }

    void OnEnable()
    {
        // Cancelling first keeps a repeated enable from stacking a second repeating call; the
        // first refresh runs at once.
        CancelInvoke("RefreshPvpBonus");
        InvokeRepeating("RefreshPvpBonus", 0f, 1f);

        AddListener();
    }


    void OnDisable()
    {
        RemoveListener();
    }

    void RefreshPvpBonus()
    {
        // Set to true on every refresh; nothing here ever sets it to false.
        IsPvpOpen = true;

        PvpBonusPkgState state = Singleton<PvpBonusPkgRecordMgr>.inst.GetCurrentBonusState;
        // The binding receives the state as its integer enum value.
        PvpBonusPkgStateIdx = (int)state;

        switch (state)
        {
            case PvpBonusPkgState.WaitComplete:
                PvpBonusProgress = Singleton<PvpBonusPkgRecordMgr>.inst.Current + "/" + Singleton<PvpBonusPkgRecordMgr>.inst.Target;
                // The cast to float comes before the division, so 3 of 5 gives 0.6 rather than
                // integer 0. Values not set for the current state keep their last setting.
                ProgressValue = (float)Singleton<PvpBonusPkgRecordMgr>.inst.Current / Singleton<PvpBonusPkgRecordMgr>.inst.Target;
                break;
            // WaitReceive changes nothing beyond the state index.
            case PvpBonusPkgState.WaitReceive:
                break;
            case PvpBonusPkgState.WaitStart:
                PvpBonusTime = TimeFormatter.FormatTimeForPvpBounds(Singleton<PvpBonusPkgRecordMgr>.inst.ResetInTime, TimeFormatter.TimeUnitType.t1);
                break;
        }
    }

    public void OnTapReceivePvpBonusBtn()
    {
        MonoSingleton<PageController>.inst.ShowPvpBonusPackagePage();
    }

    public void OnTapBonusBox()
    {
        string title = string.Empty;
        string msg = string.Empty;

        PvpBonusPkgState state = Singleton<PvpBonusPkgRecordMgr>.inst.GetCurrentBonusState;

        title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PvpSupplyPkg");
        // For any state not listed, msg stays empty and no dialog is shown.
        switch (state)
        {
            case PvpBonusPkgState.WaitComplete:
                msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PvpSupplyPkgIntro", Singleton<PvpBonusPkgRecordMgr>.inst.Target);
                break;
            case PvpBonusPkgState.WaitStart:
                msg = GetWaitStartTimeMsg();
                break;
            case PvpBonusPkgState.WaitReceive:
                msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PvpSupplyPkgUnlocked");
                break;
        }


        if (!string.IsNullOrEmpty(msg))
        {
            GameObject go = ConfirmDialogPage.Show(title, msg,
                    MonoBehaviourSingleton<LanguageManager>.inst.GetValue("OK"), null, true);

            // Only the countdown dialog gets a refresh callback, which rebuilds its text through
            // GetWaitStartTimeMsg.
            if (state == PvpBonusPkgState.WaitStart)
            {
                go.GetComponent<ConfirmDialogPage>()
                    .BindRefreshMessageCallback(1, 1, GetWaitStartTimeMsg);
            }
        }
    }

    private string GetWaitStartTimeMsg()
    {
        double remain = Singleton<PvpBonusPkgRecordMgr>.inst.ResetInTime;
        // A negative remaining time is shown as zero; for example, -3 becomes 0.
        if (remain < 0)
        {
            remain = 0;
        }
        string timeMsg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NextPvpSupplyPkgTiming");
        return timeMsg + "\n" + TimeFormatter.FormatTimeForPvpBounds(remain, TimeFormatter.TimeUnitType.t1);
    }



    /// <summary>
    /// Subscribed in OnEnable and removed in OnDisable, so the message triggers a refresh only
    /// while enabled.
    /// </summary>
    private void AddListener()
    {
        Messenger.AddListener("PvpBonusPackageReceived", OnPvpBonusPackageReceived);
    }

    private void RemoveListener()
    {
        Messenger.RemoveListener("PvpBonusPackageReceived", OnPvpBonusPackageReceived);
    }

    void OnPvpBonusPackageReceived()
    {
        RefreshPvpBonus();
    }
}
