/// <summary>
/// A part of a page: the PageController creates and shows it with the page it sits in; it can also be shown on its
/// own like any page.
/// </summary>
public class SubPage : BasePage
{
}
