/*
 * An EZData context with two string properties. Each is exposed both as a Property object and as a
 * plain getter and setter that read and write through that object, so both forms always share one
 * value.
 */
using EZData;

/// <summary>
/// One row of a CommonModel's table: a name and a sprite.
/// </summary>
public class CommonItemModel : Context
{
    /// <summary>
    /// Readonly, so each Property instance lasts the object's lifetime and only its value changes.
    /// </summary>
    private readonly Property<string> _privateItemNameProperty = new Property<string>();
    private readonly Property<string> _privateItemSpriteNameProperty = new Property<string>();

    public Property<string> ItemNameProperty { get { return _privateItemNameProperty; } }
    public string ItemName { get { return ItemNameProperty.GetValue(); } set { ItemNameProperty.SetValue(value); } }

    public Property<string> ItemSpriteNameProperty { get { return _privateItemSpriteNameProperty; } }
    public string ItemSpriteName { get { return ItemSpriteNameProperty.GetValue(); } set { ItemSpriteNameProperty.SetValue(value); } }
}
