/// <summary>
/// An EZData context that declares no bound values of its own.
/// </summary>
public class UIPageIdxDotModel : EZData.Context
{
}
