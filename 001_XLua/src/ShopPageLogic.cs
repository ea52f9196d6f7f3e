/*
 * Drives the shop page: it builds a ShopPageModel, binds it as the view context, and keeps it
 * filled from product, exchange rate, monthly card, festival and store-push data. UpdatePage runs
 * on bring-in, on profile updates and on ad availability changes. It rewrites the table rows in a
 * fixed order: IAP products first, then three exchange rates. UpdateHolidayInfo also runs every
 * second from Awake, refreshing the monthly, holiday and festival plane blocks. The store-push
 * block has its own one-second timer that RefreshStorePushPlane starts and cancels.
 */
using System.Collections;
using UnityEngine;
using TableTool;
using UI;
using MyDebug;

public class ShopPageLogic : BasePage {
    private ShopPageModel model;
	public UIGrid grid;
	public UIScrollView scrollView;

	/// <summary>
	/// Grid child count seen at the previous refresh, used to detect a changed list and reset the
	/// scroll.
	/// </summary>
	int lastTableItemCnt;
	/// <summary>
	/// Row count written by the last UpdatePage, used to centre on the final row.
	/// </summary>
	int allIndexNum;
	bool firstInit = true;

	void Awake()
	{
		firstInit = true;
		model = new ShopPageModel(this);
		View.SetContext (model);
		// Unsubscribed in OnDestroy, not OnDisable, so ad changes arrive while the page is hidden
		// and are filtered in the handler.
		MonoSingleton<PointsWall>.inst.onAdAvailabilityChange += onAdAvailabilityChange;
		// First run after one second, then once per second, so countdown texts stay current.
		InvokeRepeating("UpdateHolidayInfo", 1, 1);
	}

	public override void OnCreate (Hashtable param)
	{

	}
	
	public override void OnBringIn (Hashtable param)
	{
		base.OnBringIn (param);
		UpdatePage ();
	}

	public override void OnFinishBringIn (Hashtable param)
	{
		base.OnFinishBringIn (param);
		object missType = MonoSingleton<TempData>.inst.Pop("ShopMissType");
		// Only a "ShopMissType" value of 6 scrolls to the end; Pop takes the value, so it acts
		// once. With 5 products the table holds 8 rows and row 7, the last exchange rate, is
		// centred.
		if(missType != null && (int)missType == 6){
			grid.repositionNow  = true;
			model.Table.Center(allIndexNum - 1, 0.2f);
		}
	}

	void UpdateHolidayInfo()
	{
		IAPProduct monthProduct = DataMgrSingleton<IAPProductManager>.Inst.GetMonthlyProduct ();
		model.monthlyId = monthProduct.id;
		model.monthlyProductId = monthProduct.productId;
		// The monthly block shows if a reward can be claimed, days remain, or the festival manager
		// reports it visible.
		model.MonthlyVisible = Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward 
				|| Singleton<MonthlyManager>.inst.LeftReceiveDays > 0
				|| DataMgrSingleton<FestivalMonthlyDataMgr>.Inst.MonthlyVisible ();
		if(model.MonthlyVisible)
		{
			// Branches are checked in priority order: claimable reward, then days left after
			// today's claim, then purchase. If none applies, the monthly fields keep their
			// previous values.
			if(Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward)
			{
				model.CanReceviceMonthlyReward = Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward;
				model.ShowMonthlyAlreadyBuy = true;
				model.MonthlyPrice = LanguageManager.inst.GetValue ("Receive");
				model.MonthlyPriceColor = new Color32 (255, 230, 0, 255);
				model.MonthlyLeftDay = LanguageManager.inst.GetValue (
					"MonthlyLeftDays", Singleton<MonthlyManager>.inst.LeftReceiveDays);
				model.MonthlyButtonSprite = "Bottom_Inside";
			}
			else if(Singleton<MonthlyManager>.inst.LeftReceiveDays > 0)
			{
				model.ShowMonthlyAlreadyBuy = true;
				model.CanReceviceMonthlyReward = false;
				model.MonthlyPrice = LanguageManager.inst.GetValue ("TodayReceived");
				model.MonthlyPriceColor = new Color32(255, 255, 255, 153);
				model.MonthlyLeftDay = LanguageManager.inst.GetValue (
					"MonthlyLeftDays", Singleton<MonthlyManager>.inst.LeftReceiveDays);
				model.MonthlyButtonSprite = "Bottom_Inside";
			}
			else if(Singleton<MonthlyManager>.inst.CanBuyMonthly)
			{
				model.ShowMonthlyAlreadyBuy = false;
				model.MonthlyButtonSprite = "Bottom_Inside";
				model.CanReceviceMonthlyReward = Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward;
				model.MonthlyPrice = monthProduct.price;
				model.MonthlyPriceColor = Color.white;
				model.MonthlyExpire = UIDataUtils.ConvertToTime (DataMgrSingleton<FestivalMonthlyDataMgr>.Inst.GetLeftTime());
			}
		}

		model.HolidayVisible = DataMgrSingleton<FestivalShopAddDataMgr>.Inst.HasShopAddition ();
		string holidayName = DataMgrSingleton<FestivalShopAddDataMgr>.Inst.GetCurrentHolidayName();
		if(model.HolidayVisible)
		{
			model.HolidayTip = UIDataUtils.GetHolidayTip(holidayName);
			model.HolidayTitle = UIDataUtils.GetHolidayTitle(holidayName);
		}
		
		string planeName = DataMgrSingleton<FestivalPlaneDataMgr>.Inst.GetActivePlaneInFestival();
		// An empty or null festival plane name hides the plane block, and planeName keeps its last
		// value.
		model.PlaneVisible = !string.IsNullOrEmpty(planeName);
		if(model.PlaneVisible)
		{
			bool inPlaneHoliday = false;
			int leftTime;
			Cost planeCost=DataMgrSingleton<FestivalPlaneDataMgr>.Inst.GetPlaneCost(out leftTime, out inPlaneHoliday);
			model.PlanePrice = planeCost.CostValue;
			model.PlaneCostIcon = UIDataUtils.GetCostSprite(planeCost.CostType);
			MyDebug.Debug.Log(planeName);
			model.SpecialPlaneIcon= UIDataUtils.GetPlaneTexture(planeName);
			model.planeName = planeName;
			// The label prefix switches between the "PriceExpire" and "Expire" texts; both use the
			// same leftTime countdown.
			if(inPlaneHoliday)
			{
				model.InPlaneHoliday = true;
				model.SpecialPlaneExpire = LanguageManager.inst.GetValue ("PriceExpire") 
						+ ":" + UIDataUtils.ConvertToTime(leftTime);
			}
			else
			{
				model.InPlaneHoliday = false;
				model.SpecialPlaneExpire = LanguageManager.inst.GetValue ("Expire")
						+ ":" + UIDataUtils.ConvertToTime(leftTime);
			}
		}
		grid.repositionNow = true;
	}

	void UpdatePage()
	{
		model.Title = LanguageManager.inst.GetValue ("Store");
		model.PointsWallVisible = MonoSingleton<PointsWall>.inst.PointsWallAvailable;
		UpdateHolidayInfo ();
		RefreshStorePushPlane ();
		FestivalShopAddDataMgr.FestivalShopAddCfgItem addItem = DataMgrSingleton<FestivalShopAddDataMgr>.Inst.GetShopAddition ();
		int itemCnt = 0;
		// Rows 0 to n-1 mirror productOfIAP in order, and GetOrCreateItem reuses existing rows, so
		// each refresh overwrites rather than appends.
		for(int i = 0; i < DataMgrSingleton<IAPProductManager>.Inst.productOfIAP.Count; i++)
		{
			ShopItemModel itemModel = GetOrCreateItem(i);
			
			IAPProduct product = DataMgrSingleton<IAPProductManager>.Inst.productOfIAP[i];
			
			itemModel.ItemName = LocalizeUtils.GetIAPName (product.id);
			itemModel.ItemSpriteName= UIDataUtils.GetIAPSprite (product.id);
			itemModel.TargetAmount = product.diamond.ToString();
			// diamondAdd is matched to products by index. A missing entry, or a value of 0 or
			// less, hides the extra amount; for example [0, 50] shows "50" only on the second
			// product.
			if(i < addItem.diamondAdd.Count)
			{
				if(addItem.diamondAdd[i] > 0)
				{
					itemModel.ExtraTargetAmount = addItem.diamondAdd[i].ToString();
					itemModel.ExtraVisible = true;
				}
				else
				{
					itemModel.ExtraVisible = false;
				}
			}
			else
			{
				itemModel.ExtraVisible = false;
			}
			itemModel.TargetIcon =UIDataUtils. GetCostSprite(CostType.diamond);
			itemModel.Price = product.price;
			itemModel.ProductId = product.productId;
			itemModel.IsExchange = false;
			itemModel.IsTargetCrystal = VL.Utils.IsCrystal (CostType.diamond);
		
			itemCnt++;
		}

		ExchangeRateData er1 = DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(ExchangeRateID.e4);
		ExchangeRateData er2 = DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(ExchangeRateID.e5);
		ExchangeRateData er3 = DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(ExchangeRateID.e6);
		ExchangeRateData[] erList = {er1,er2,er3};
		// The three rates always follow the products, so with n products they fill rows n, n+1 and
		// n+2.
		foreach(ExchangeRateData er in erList)
		{
			ShopItemModel itemModel = GetOrCreateItem(itemCnt);
			//旗标为1的,是促销永久汇率
			if(er.flag == 1)
			{
				itemModel.ItemName = LanguageManager.inst.GetValue("ONSALE");
			}
			else
			{
				itemModel.ItemName = string.Empty;
			}
			if(er.targetType == CostType.gold)
			{
				itemModel.ItemSpriteName = "Gold_pile";
			}
			else
			{
				itemModel.ItemSpriteName = UIDataUtils.GetCostSprite(er.targetType);
			}
			itemModel.ExtraVisible = false;
			itemModel.erData = er;
			itemModel.TargetAmount = er.targetAmount.ToString();
			itemModel.TargetIcon = UIDataUtils.GetCostSprite(er.targetType);
			itemModel.Price = er.fromAmount.ToString();
			itemModel.PriceIcon = UIDataUtils.GetCostSprite(er.fromType);
			itemModel.ProductId = string.Empty;
			itemModel.IsExchange = true;
			itemModel.IsTargetCrystal = VL.Utils.IsCrystal(er.targetType);
			itemCnt++;
		}
		grid.repositionNow = true;
		int visibleItemCnt = getVisibleChildCount ();
		// The first refresh always centres row 0. Later refreshes reset the scroll and centre only
		// when the grid's child count differs from the last one.
		if (firstInit)
		{
			firstInit = false;
			model.Table.Center(0, 0.2f);
		}
		else if (lastTableItemCnt != visibleItemCnt)
		{
			scrollView.transform.localPosition = Vector3.zero;
			model.Table.Center(0, 0.2f);
		}
		lastTableItemCnt = visibleItemCnt;
		allIndexNum = itemCnt;
	}

	int getVisibleChildCount()
	{
		return grid.GetChildList().size;
	}

	ShopItemModel GetOrCreateItem(int idx)
	{
		ShopItemModel targetModel;
		// A row is reused when the table already holds index idx, otherwise one is appended. Rows
		// are never removed here, so the table only grows.
		if(model.Table.Count >= idx + 1)
		{
			targetModel = (ShopItemModel)model.Table.GetItem(idx);
		}
		else
		{
			targetModel = new ShopItemModel();
			model.Table.Add(targetModel);
		}
		return targetModel;
	}

	void OnEnable()
	{
		Messenger.AddListener ("UserProfileUpdated", OnUserProfileUpdated);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener ("UserProfileUpdated", OnUserProfileUpdated);
	}
	void OnDestroy()
	{
		// Skips unsubscribing when the PointsWall singleton no longer exists.
		if(MonoSingleton<PointsWall>.Exist())
		{
			MonoSingleton<PointsWall>.inst.onAdAvailabilityChange -= onAdAvailabilityChange;
		}
	}
	
	void onAdAvailabilityChange()
	{
		// Inactive pages skip the refresh; OnBringIn runs UpdatePage again when the page is shown.
		if(gameObject.activeInHierarchy)
		{
			UpdatePage();
		}
	}
	
	void OnUserProfileUpdated()
	{
		UpdatePage ();
	}

	//storePush plane
	void RefreshStorePushPlane()
	{
		// Cancelling first keeps repeated refreshes from stacking several one-second expire
		// tickers.
		CancelInvoke ("UpdateStorePushSustain");
		// A negative remaining time, or no current push plane or config, hides the block and
		// leaves the ticker stopped.
		double diff = StorePushPlaneRecordMgr.Inst.GetOpenSustainSeconds ();
		if(diff < 0)
		{
			model.StorePush.Visible = false;
			return;
		}
		string pushPlane=StorePushPlaneRecordMgr.Inst.GetCurrentPushPlane();
		if(string.IsNullOrEmpty(pushPlane))
		{
			model.StorePush.Visible = false;
			return;
		}
		model.StorePush.Visible = true;
		StorePushPlaneData storePushPlaneData = DataMgrSingleton<StorePushPlaneDataMgr>.Inst.GetStorePushPlaneDataByPlane (pushPlane);
		model.StorePush.PushPlaneData = storePushPlaneData;
		if (storePushPlaneData == null) {
			model.StorePush.Visible = false;
			return;
		}
		model.StorePush.PlaneIcon = UIDataUtils.GetPlaneTexture (pushPlane);
		string gift = storePushPlaneData.gift;

		// Gift is a comma list of key:value pairs, e.g. "diamond:100,gold:500". Only "diamond" and
		// "gold" entries count. LayoutIdx is 0 with no gift string, 1 with exactly one counted
		// entry, and 2 otherwise.
		if(string.IsNullOrEmpty(gift))
		{
			model.StorePush.LayoutIdx = 0;
		}
		else
		{
			string[] gifts = gift.Split(',');
			int giftCount = 0;
			foreach(string s in gifts)
			{
				string[] giftKV = s.Split(':');
				if(giftKV[0] == "diamond")
				{
					model.StorePush.GiftDiamond = giftKV[1];
					giftCount ++;
				}
				else if(giftKV[0] == "gold")
				{
					model.StorePush.GiftGold = giftKV[1];
					giftCount ++;
				}
			}
			if(giftCount == 1){
				model.StorePush.LayoutIdx = 1;
			}
			else{
				model.StorePush.LayoutIdx = 2;
			}
		}

		string priceInfo = storePushPlaneData.priceInfo;
		// priceInfo is "type:value". "gold:300" shows the gold sprite with "300", while "iap:key"
		// takes the price text from the IAP product and leaves PriceSprite unchanged.
		string[] infos = priceInfo.Split (':');
		if(infos[0] == "gold")
		{
			model.StorePush.PriceSprite = UIDataUtils.GetCostSprite(CostType.gold);
			model.StorePush.PriceValue = infos[1];
		}
		else if(infos[0] == "diamond")
		{
			model.StorePush.PriceSprite = UIDataUtils.GetCostSprite(CostType.diamond);
			model.StorePush.PriceValue = infos[1];
		}
		else if(infos[0] == "iap")
		{
			string configKey = infos[1];
			IAPProduct iapProduct = DataMgrSingleton<IAPProductManager>.Inst.GetProductByProductConfigKey(configKey);
			model.StorePush.PriceValue = iapProduct.price;
		}
		
		model.StorePush.PlaneName = LanguageManager.inst.GetValue("StorePushPlane_" + pushPlane);
		InvokeRepeating ("UpdateStorePushSustain", 0, 1);
	}

	void UpdateStorePushSustain()
	{
		double diff = StorePushPlaneRecordMgr.Inst.GetOpenSustainSeconds ();
		model.StorePush.Expire = LanguageManager.inst.GetValue ("Expire") + ":" + UIDataUtils.ConvertToTime ((float)diff);
		// Once the countdown goes negative, the refresh hides the block and its CancelInvoke stops
		// this ticker.
		if (diff < 0) {
			RefreshStorePushPlane();
		}
	}
}
