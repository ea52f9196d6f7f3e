/// <summary>
/// Holds the sender of a reported message and that message's timestamp as a string.
/// </summary>
public class ReportBadnessMsg
{
    public string sender;
    public string msgTimestamp;

    public ReportBadnessMsg(string sender, string msgTimestamp)
    {
        this.sender = sender;
        this.msgTimestamp = msgTimestamp;
    }
}
