/// <summary>
/// Declares no members, so its instances carry no data of their own.
/// </summary>
public class DisplayTextMsg
{
}
