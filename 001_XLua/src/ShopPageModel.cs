/*
 * Holds the shop page's bindable state: visibility flags, monthly card texts and colour, festival
 * plane and holiday texts, and the store-push sub-model. ShopPageLogic writes all of these values,
 * and the view calls the Click handlers. The handlers act on that state: the monthly button either
 * claims the reward with monthlyId or buys monthlyProductId, and the plane button passes planeName
 * to the plane purchase page. The owning page is kept only so ClickClose can hide it. Each shown
 * value is wrapped in an EZData property, so the bound view refreshes whenever the logic assigns
 * it.
 */
using TableTool;
using UnityEngine;
using MyDebug;

public class ShopPageModel: CommonModel{
	
	/// <summary>
	/// Owning page, set once in the constructor and used only by ClickClose.
	/// </summary>
	private BasePage View;
	/// <summary>
	/// Monthly product's id, rewritten by ShopPageLogic every second and sent with the reward claim
	/// request.
	/// </summary>
	public string monthlyId;
	/// <summary>
	/// Store product identifier of the monthly card, used when it is bought.
	/// </summary>
	public string monthlyProductId;
	/// <summary>
	/// Festival plane name from the last refresh that found one; ClickPlane hands it on.
	/// </summary>
	public string planeName;
	
	public ShopPageModel(BasePage page)
	{
		View = page;
		// Created here so the page logic can write StorePush fields without a null check.
		StorePush = new UIStorePushPlaneModel ();
    }

	public UIStorePushPlaneModel StorePush {get;set;}
	EZData.Property<bool> _privatePointsWallVisibleProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> PointsWallVisibleProperty{get{return _privatePointsWallVisibleProperty;}}public bool PointsWallVisible
	{get{return PointsWallVisibleProperty.GetValue();}set{PointsWallVisibleProperty.SetValue(value);}}
	
	
	EZData.Property<bool> _privateRestoreVisibleProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> RestoreVisibleProperty{get{return _privateRestoreVisibleProperty;}}public bool RestoreVisible
	{get{return RestoreVisibleProperty.GetValue();}set{RestoreVisibleProperty.SetValue(value);}}
	
	
	EZData.Property<bool> _privateMonthlyVisibleProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> MonthlyVisibleProperty{get{return _privateMonthlyVisibleProperty;}}public bool MonthlyVisible
	{get{return MonthlyVisibleProperty.GetValue();}set{MonthlyVisibleProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privateMonthlyLeftDayProperty=new EZData.Property<string>();

	public  EZData.Property<string> MonthlyLeftDayProperty{get{return _privateMonthlyLeftDayProperty;}}public string MonthlyLeftDay
	{get{return MonthlyLeftDayProperty.GetValue();}set{MonthlyLeftDayProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privateMonthlyPriceProperty=new EZData.Property<string>();

	public  EZData.Property<string> MonthlyPriceProperty{get{return _privateMonthlyPriceProperty;}}public string MonthlyPrice
	{get{return MonthlyPriceProperty.GetValue();}set{MonthlyPriceProperty.SetValue(value);}}
	
	
	/// <summary>
	/// Price text colour chosen by the monthly state: yellow when claimable, faded white after
	/// today's claim, plain white when buyable.
	/// </summary>
	EZData.Property<UnityEngine.Color> _privateMonthlyPriceColorProperty=new EZData.Property<Color>();

	public  EZData.Property<UnityEngine.Color> MonthlyPriceColorProperty{get{return _privateMonthlyPriceColorProperty;}}public UnityEngine.Color MonthlyPriceColor
	{get{return MonthlyPriceColorProperty.GetValue();}set{MonthlyPriceColorProperty.SetValue(value);}}
	
	
	EZData.Property<bool> _privatePlaneVisibleProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> PlaneVisibleProperty{get{return _privatePlaneVisibleProperty;}}public bool PlaneVisible
	{get{return PlaneVisibleProperty.GetValue();}set{PlaneVisibleProperty.SetValue(value);}}
	
	
	/// <summary>
	/// Integer cost of the festival plane, shown with the icon in PlaneCostIcon.
	/// </summary>
	EZData.Property<int> _privatePlanePriceProperty=new EZData.Property<int>();

	public  EZData.Property<int> PlanePriceProperty{get{return _privatePlanePriceProperty;}}public int PlanePrice
	{get{return PlanePriceProperty.GetValue();}set{PlanePriceProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privatePlaneCostIconProperty=new EZData.Property<string>();

	public  EZData.Property<string> PlaneCostIconProperty{get{return _privatePlaneCostIconProperty;}}public string PlaneCostIcon
	{get{return PlaneCostIconProperty.GetValue();}set{PlaneCostIconProperty.SetValue(value);}}
	
	
	public void ClickPointsWall()
	{
		MonoSingleton<PointsWall>.inst.ShowPointsWall ();
	}
	
	public void ClickRestore()
	{
		
	}
	
	public void ClickBuyMonthly()
	{
		// Claiming takes priority over buying. The request carries monthlyId and the channel id,
		// and if neither state holds the tap does nothing.
		if(Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward)
		{
			MonoSingleton<Client>.inst.Request("ReceiveMonthlyReward", new object[]{
				monthlyId, MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId()});
		}
		else if(Singleton<MonthlyManager>.inst.CanBuyMonthly)
		{
			// Buys one unit of the monthly product through the IAP manager.
			Singleton<IAPManager>.inst.PurchaseProduct (monthlyProductId, 1);
		}
	}
	
	public void ClickPlane()
	{
		// The page closes first, and the plane name is put in TempData under "PlaneOfPurchase"
		// before the purchase page opens.
		ClickClose ();
		MonoSingleton<TempData>.inst.Put("PlaneOfPurchase", planeName);
		MonoSingleton<PageController>.inst.ShowPlanePurchasePage ();
	}
	
	
	/// <summary>
	/// Countdown text with either the "PriceExpire" or the "Expire" prefix, chosen by
	/// InPlaneHoliday.
	/// </summary>
	EZData.Property<string> _privateSpecialPlaneExpireProperty=new EZData.Property<string>();

	public  EZData.Property<string> SpecialPlaneExpireProperty{get{return _privateSpecialPlaneExpireProperty;}}public string SpecialPlaneExpire
	{get{return SpecialPlaneExpireProperty.GetValue();}set{SpecialPlaneExpireProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privateSpecialPlaneIconProperty=new EZData.Property<string>();

	public  EZData.Property<string> SpecialPlaneIconProperty{get{return _privateSpecialPlaneIconProperty;}}public string SpecialPlaneIcon
	{get{return SpecialPlaneIconProperty.GetValue();}set{SpecialPlaneIconProperty.SetValue(value);}}
	
	
	/// <summary>
	/// Remaining festival monthly time, updated only while the card can be bought.
	/// </summary>
	EZData.Property<string> _privateMonthlyExpireProperty=new EZData.Property<string>();

	public  EZData.Property<string> MonthlyExpireProperty{get{return _privateMonthlyExpireProperty;}}public string MonthlyExpire
	{get{return MonthlyExpireProperty.GetValue();}set{MonthlyExpireProperty.SetValue(value);}}
	
	
	EZData.Property<bool> _privateHolidayVisibleProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> HolidayVisibleProperty{get{return _privateHolidayVisibleProperty;}}public bool HolidayVisible
	{get{return HolidayVisibleProperty.GetValue();}set{HolidayVisibleProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privateHolidayTitleProperty=new EZData.Property<string>();

	public  EZData.Property<string> HolidayTitleProperty{get{return _privateHolidayTitleProperty;}}public string HolidayTitle
	{get{return HolidayTitleProperty.GetValue();}set{HolidayTitleProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privateHolidayTipProperty=new EZData.Property<string>();

	public  EZData.Property<string> HolidayTipProperty{get{return _privateHolidayTipProperty;}}public string HolidayTip
	{get{return HolidayTipProperty.GetValue();}set{HolidayTipProperty.SetValue(value);}}
	
	/// <summary>
	/// A plain property without an EZData wrapper, so the view is not notified when it changes;
	/// ClickBuyMonthly reads the manager directly.
	/// </summary>
	public bool CanReceviceMonthlyReward{ get; set;}
	
	
	/// <summary>
	/// True when the monthly card is already owned, whether or not today's reward has been claimed.
	/// </summary>
	EZData.Property<bool> _privateShowMonthlyAlreadyBuyProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> ShowMonthlyAlreadyBuyProperty{get{return _privateShowMonthlyAlreadyBuyProperty;}}public bool ShowMonthlyAlreadyBuy
	{get{return ShowMonthlyAlreadyBuyProperty.GetValue();}set{ShowMonthlyAlreadyBuyProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privateMonthlyButtonSpriteProperty=new EZData.Property<string>();

	public  EZData.Property<string> MonthlyButtonSpriteProperty{get{return _privateMonthlyButtonSpriteProperty;}}public string MonthlyButtonSprite
	{get{return MonthlyButtonSpriteProperty.GetValue();}set{MonthlyButtonSpriteProperty.SetValue(value);}}
	
	
	/// <summary>
	/// Selects the holiday price variant of the plane block; it is set on every refresh while the
	/// block is visible.
	/// </summary>
	EZData.Property<bool> _privateInPlaneHolidayProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> InPlaneHolidayProperty{get{return _privateInPlaneHolidayProperty;}}public bool InPlaneHoliday
	{get{return InPlaneHolidayProperty.GetValue();}set{InPlaneHolidayProperty.SetValue(value);}}
	
	
	/// <summary>
	/// Hides the owning page; ClickPlane also uses this before opening the purchase page.
	/// </summary>
	public void ClickClose()
	{
		View.Hide ();
	}
}
