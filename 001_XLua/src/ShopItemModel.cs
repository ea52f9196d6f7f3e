/*
 * Holds one row of the shop list as bindable properties, filled in by the shop page logic either
 * from an IAP product or from an exchange rate. The same class serves both kinds of row, and
 * IsExchange decides which path Click takes. For exchange rows Click opens the crystal exchange
 * page, first checking the player's funds when the rate converts gold to dark crystal. For product
 * rows it starts an in-app purchase with ProductId. Each value sits in an EZData property so the
 * bound view updates when it is set.
 */
using TableTool;

public class ShopItemModel : CommonItemModel
{
	EZData.Property<string> _privateTargetAmountProperty=new EZData.Property<string>();

	public  EZData.Property<string> TargetAmountProperty{get{return _privateTargetAmountProperty;}}public string TargetAmount
	{get{return TargetAmountProperty.GetValue();}set{TargetAmountProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privateTargetIconProperty=new EZData.Property<string>();

	public  EZData.Property<string> TargetIconProperty{get{return _privateTargetIconProperty;}}public string TargetIcon
	{get{return TargetIconProperty.GetValue();}set{TargetIconProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privatePriceProperty=new EZData.Property<string>();

	public  EZData.Property<string> PriceProperty{get{return _privatePriceProperty;}}public string Price
	{get{return PriceProperty.GetValue();}set{PriceProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privatePriceIconProperty=new EZData.Property<string>();

	public  EZData.Property<string> PriceIconProperty{get{return _privatePriceIconProperty;}}public string PriceIcon
	{get{return PriceIconProperty.GetValue();}set{PriceIconProperty.SetValue(value);}}
	
	
	/// <summary>
	/// True for rate rows, false for IAP rows; Click reads erData only when this is true.
	/// </summary>
	EZData.Property<bool> _privateIsExchangeProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> IsExchangeProperty{get{return _privateIsExchangeProperty;}}public bool IsExchange
	{get{return IsExchangeProperty.GetValue();}set{IsExchangeProperty.SetValue(value);}}
	

	EZData.Property<bool> _privateIsTargetCrystalProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> IsTargetCrystalProperty { get { return _privateIsTargetCrystalProperty; } }
	public bool IsTargetCrystal { get { return IsTargetCrystalProperty.GetValue(); } set { IsTargetCrystalProperty.SetValue(value); } }

	/// <summary>
	/// Store product identifier passed to the purchase call; the page sets it to an empty string
	/// for exchange rows.
	/// </summary>
	public string ProductId{ get; set;}
	/// <summary>
	/// Rate record for exchange rows; it must be non-null whenever IsExchange is true, because
	/// Click reads it unguarded.
	/// </summary>
	public ExchangeRateData erData{ get; set;}
	
	public void Click()
	{
		if(IsExchange)
		{
			if(erData.IsGoldToDarkCrystal)
			{
				// Builds the cost from the rate's source type and amount, e.g. a rate of 500 gold
				// checks for 500 gold.
				Cost cost=new Cost(erData.fromType, erData.fromAmount);
				if(UserProfile.inst.IsMoneyEnough(cost, false))
				{
					MonoSingleton<PageController>.inst.ShowCrystalExchangePage(erData.id, true, 1);
				}
				else
				{
					string message = LanguageManager.inst.GetValue ("NotEnoughGold");
					string desc = LanguageManager.inst.GetValue("NeedMoreGold");
					string confirmKey = LanguageManager.inst.GetValue ("OK");
					MonoSingleton<PageController>.inst.ShowConfirmDialogPage(
						message, desc, confirmKey, null, false, true, true);
				}
			}
			else
			{
				// Rates that are not gold to dark crystal open the exchange page without a balance
				// check.
				MonoSingleton<PageController>.inst.ShowCrystalExchangePage(erData.id, true, 1);
			}
		}
		else
		{
			Singleton<IAPManager>.inst.PurchaseProduct(ProductId, 1);
		}
	}
	
	
	/// <summary>
	/// Shown only when the holiday addition for this row is positive; rate rows always hide it.
	/// </summary>
	EZData.Property<bool> _privateExtraVisibleProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> ExtraVisibleProperty{get{return _privateExtraVisibleProperty;}}public bool ExtraVisible
	{get{return ExtraVisibleProperty.GetValue();}set{ExtraVisibleProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privateExtraTargetAmountProperty=new EZData.Property<string>();

	public  EZData.Property<string> ExtraTargetAmountProperty{get{return _privateExtraTargetAmountProperty;}}public string ExtraTargetAmount
	{get{return ExtraTargetAmountProperty.GetValue();}set{ExtraTargetAmountProperty.SetValue(value);}}
	
}
