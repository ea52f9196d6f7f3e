using EZData;

/// <summary>
/// The model of a page that shows a title over a table of rows.
/// </summary>
public class CommonModel : Context
{
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    private readonly Collection<CommonItemModel> _privateTable = new Collection<CommonItemModel>(false);

    public Property<string> TitleProperty { get { return _privateTitleProperty; } }
    public string Title { get { return TitleProperty.GetValue(); } set { TitleProperty.SetValue(value); } }

    public Collection<CommonItemModel> Table { get { return _privateTable; } }
}
