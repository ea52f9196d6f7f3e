/// <summary>
/// DFM (delayed missile) states: None when it is off, Idle while the missile is stored, Following
/// once it tracks the locked target.
/// </summary>
public enum DfmStateEnum
{
    None,
    Idle,
    Following
}
