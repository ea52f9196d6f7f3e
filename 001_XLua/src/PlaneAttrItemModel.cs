/// <summary>
/// Empty data-binding context with no properties of its own.
/// </summary>
public class PlaneAttrItemModel : EZData.Context
{
}
