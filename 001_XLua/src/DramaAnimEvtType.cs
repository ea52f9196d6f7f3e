/// <summary>
/// Events a drama camera clip sends while it plays.
/// </summary>
public enum DramaAnimEvtType
{
    StartDisplayMsg
}
