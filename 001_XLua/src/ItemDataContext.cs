/// <summary>
/// The data context of one view of a recycling list (ListItemContent); the list's owner sets the row it shows.
/// </summary>
public class ItemDataContext : NguiItemDataContext
{
}
