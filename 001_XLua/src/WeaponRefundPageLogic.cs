/*
 * Drives a page that swaps the active weapon for a purchased one. RefreshPage must run first: it
 * saves the two weapon names and the ware index, looks up the wanted weapon's attributes, and
 * fills the bound Property values for texts, price and icons. OnTapOK then checks funds with the
 * second argument false. If there is enough, it refunds the active weapon, records the purchase
 * and charges the price. Otherwise it shows a need-more-money page whose callback,
 * OnTapTryToUseDiamond, repeats the check with the argument true.
 */
using System;
using EZData;

public class WeaponRefundPageLogic : MonoBehaviourContext
{
    /// <summary>
    /// These are saved by RefreshPage so that both tap handlers act on the same weapons and ware
    /// index later.
    /// </summary>
    private string activeWeaponName;
    private string wantPurchaseWeapon;
    private int waresID;

    /// <summary>
    /// Attributes of the wanted weapon. The field stays null until RefreshPage runs, so the tap
    /// handlers depend on RefreshPage having been called.
    /// </summary>
    private WeaponAttr attr;

    /// <summary>
    /// Each value pairs a Property, which the page binds to, with a plain wrapper that reads and
    /// writes through it.
    /// </summary>
    public Property<string> TitleProperty { get; } = new Property<string>();
    public string Title
    {
        get { return TitleProperty.GetValue();}
        set { TitleProperty.SetValue(value);}
    }
    
    public Property<string> WarnProperty { get; } = new Property<string>();
    public string Warn
    {
        get { return WarnProperty.GetValue();}
        set { WarnProperty.SetValue(value);}
    }
    
    public Property<string> CostIconProperty { get; } = new Property<string>();
    public string CostIcon
    {
        get { return CostIconProperty.GetValue();}
        set { CostIconProperty.SetValue(value);}
    }
    
    public Property<int> CostValProperty { get; } = new Property<int>();
    public int CostVal
    {
        get { return CostValProperty.GetValue();}
        set { CostValProperty.SetValue(value);}
    }

    public Property<string> RefundHintProperty { get; } = new Property<string>();
    public string RefundHint
    {
        get { return RefundHintProperty.GetValue(); }
        set { RefundHintProperty.SetValue(value); }
    }
    
    public Property<string> OldWeaponIconProperty { get; } = new Property<string>();
    public string OldWeaponIcon
    {
        get { return OldWeaponIconProperty.GetValue();}
        set { OldWeaponIconProperty.SetValue(value);}
    }

    public Property<string> NewWeaponIconProperty { get; } = new Property<string>();
    public string NewWeaponIcon
    {
        get { return NewWeaponIconProperty.GetValue(); }
        set { NewWeaponIconProperty.SetValue(value); }
    }

    public void RefreshPage(string _activeWeaponName, string _wantPurchaseWeapon,int _waresID)
    {
        activeWeaponName = _activeWeaponName;
        wantPurchaseWeapon = _wantPurchaseWeapon;
        waresID = _waresID;

        attr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(wantPurchaseWeapon);
        // WaresList is indexed directly by the ID, so _waresID must be a valid index into the
        // wanted weapon's list.
        Cost wantCost = attr.WaresList[_waresID].Cost;

        double weaponTimeLeft = WeaponRecordMgr.Inst.GetWeaponTimeLeft(_activeWeaponName);
        
        // The page shows the wanted weapon's price, which OnTapOK charges whether or not the
        // active weapon has time left.
        if(weaponTimeLeft > 0)
        {
            CostVal = wantCost.CostValue;
            CostIcon = UIDataUtils.GetCostSprite(wantCost.CostType);
        }
        else
        {
            CostIcon = UIDataUtils.GetCostSprite(wantCost.CostType);
            CostVal = wantCost.CostValue;
        }

        // Every type other than Cannon gets the missile texts.
        if(attr.WType == WeaponType.Cannon)
        {
            Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChangeCannon");
            Warn = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChangeCannonWarn");
            RefundHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChangeCannonHint");
        }
        else
        {
            Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChangeMissile");
            Warn = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChangeMissileWarn");
            RefundHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChangeMissileHint");
        }

        // Both icons are looked up by weapon name: the old one from the active weapon, the new one
        // from the wanted weapon.
        OldWeaponIcon = UIDataUtils.GetWeaponSprite(activeWeaponName);
        NewWeaponIcon = UIDataUtils.GetWeaponSprite(wantPurchaseWeapon);
    }

    public void OnTapOK()
    {
        // The second mask is clicked before the funds check, so it happens on both branches.
        MonoSingleton<PageController>.inst.ClickSecondMask();
        // The price is read again from attr and waresID, the same source RefreshPage displayed.
        Cost wantCost = attr.WaresList[waresID].Cost;
        bool enough = UserProfile.inst.IsMoneyEnough(wantCost, false);
        
        if (enough)
        {
            // The order is: credit the active weapon's refund, record the purchase, then charge
            // the price.
            Cost refund = WeaponRecordMgr.Inst.GetRefund(activeWeaponName);
            UserProfile.inst.Refund(refund);

            WeaponRecordHelper.PurchaseWeapon(wantPurchaseWeapon, waresID);
            UserProfile.inst.ConsumeCost(wantCost);
        }
        else
        {
            // The shortfall is passed to the page together with OnTapTryToUseDiamond, so a
            // follow-up tap retries this same purchase.
            Cost missingCost = UserProfile.inst.MissingCost(wantCost);
            MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(missingCost, OnTapTryToUseDiamond);
        }
    }

    /// <summary>
    /// Follows the same flow as OnTapOK, but the funds check passes true. On a second shortfall it
    /// turns the missing cost into a diamond count.
    /// </summary>
    private void OnTapTryToUseDiamond()
    {
        Cost wantCost = attr.WaresList[waresID].Cost;
        bool enough = UserProfile.inst.IsMoneyEnough(wantCost, true);
        if (enough)
        {
            Cost refund = WeaponRecordMgr.Inst.GetRefund(activeWeaponName);
            UserProfile.inst.Refund(refund);

            WeaponRecordHelper.PurchaseWeapon(wantPurchaseWeapon, waresID);
            UserProfile.inst.ConsumeCost(wantCost);
        }
        else
        {
            Cost missingCost = UserProfile.inst.MissingCost(wantCost);
            int missingDiamond = UserProfile.CalDiamondForMissing(missingCost);
            // Passing a null Action gives this page no callback, so the retry chain ends here.
            MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(CostType.diamond, missingDiamond, (Action)null);
        }
    }
}
