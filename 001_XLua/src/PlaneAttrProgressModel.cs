/// <summary>
/// Empty EZData context; it declares no members of its own.
/// </summary>
public class PlaneAttrProgressModel : EZData.Context
{
}
