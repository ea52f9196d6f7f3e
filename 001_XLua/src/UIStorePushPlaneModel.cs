/*
 * Holds the values a store page binds to for one pushed-plane offer. Each value lives in a
 * read-only EZData Property field. The plain property beside it reads and writes through that
 * Property's GetValue and SetValue. Code that sets PlaneIcon or Expire therefore shares one value
 * with views bound to PlaneIconProperty or ExpireProperty. PushPlaneData is an ordinary
 * auto-property kept next to the bound values, not a Property itself.
 */
using EZData;
using TableTool;

/// <summary>
/// The store's pushed-plane offer: the plane, its gifts (layout 0 without gifts, 1 with one, 2 with both), price and
/// the time it has left.
/// </summary>
public class UIStorePushPlaneModel : Context
{
    /// <summary>
    /// The offer's table data. Assigning it only stores the reference and changes none of the
    /// Property values below, so those are set on their own.
    /// </summary>
    public StorePushPlaneData PushPlaneData { get; set; }

    /// <summary>
    /// Each Property field is readonly and created with the model, so each …Property getter returns
    /// the same instance for the model's whole life.
    /// </summary>
    private readonly Property<bool> _privateVisibleProperty = new Property<bool>();
    public Property<bool> VisibleProperty { get { return _privateVisibleProperty; } }
    public bool Visible { get { return VisibleProperty.GetValue(); } set { VisibleProperty.SetValue(value); } }

    private readonly Property<string> _privatePlaneIconProperty = new Property<string>();
    public Property<string> PlaneIconProperty { get { return _privatePlaneIconProperty; } }
    public string PlaneIcon { get { return PlaneIconProperty.GetValue(); } set { PlaneIconProperty.SetValue(value); } }

    /// <summary>
    /// The only int among the bound values; every other display value is a string.
    /// </summary>
    private readonly Property<int> _privateLayoutIdxProperty = new Property<int>();
    public Property<int> LayoutIdxProperty { get { return _privateLayoutIdxProperty; } }
    public int LayoutIdx { get { return LayoutIdxProperty.GetValue(); } set { LayoutIdxProperty.SetValue(value); } }

    private readonly Property<string> _privateGiftDiamondProperty = new Property<string>();
    public Property<string> GiftDiamondProperty { get { return _privateGiftDiamondProperty; } }
    public string GiftDiamond { get { return GiftDiamondProperty.GetValue(); } set { GiftDiamondProperty.SetValue(value); } }

    private readonly Property<string> _privateGiftGoldProperty = new Property<string>();
    public Property<string> GiftGoldProperty { get { return _privateGiftGoldProperty; } }
    public string GiftGold { get { return GiftGoldProperty.GetValue(); } set { GiftGoldProperty.SetValue(value); } }

    /// <summary>
    /// The price is split in two: the sprite name of its currency here, and its amount as text in
    /// PriceValue.
    /// </summary>
    private readonly Property<string> _privatePriceSpriteProperty = new Property<string>();
    public Property<string> PriceSpriteProperty { get { return _privatePriceSpriteProperty; } }
    public string PriceSprite { get { return PriceSpriteProperty.GetValue(); } set { PriceSpriteProperty.SetValue(value); } }

    private readonly Property<string> _privatePriceValueProperty = new Property<string>();
    public Property<string> PriceValueProperty { get { return _privatePriceValueProperty; } }
    public string PriceValue { get { return PriceValueProperty.GetValue(); } set { PriceValueProperty.SetValue(value); } }

    private readonly Property<string> _privatePlaneNameProperty = new Property<string>();
    public Property<string> PlaneNameProperty { get { return _privatePlaneNameProperty; } }
    public string PlaneName { get { return PlaneNameProperty.GetValue(); } set { PlaneNameProperty.SetValue(value); } }

    private readonly Property<string> _privateExpireProperty = new Property<string>();
    public Property<string> ExpireProperty { get { return _privateExpireProperty; } }
    public string Expire { get { return ExpireProperty.GetValue(); } set { ExpireProperty.SetValue(value); } }
}
