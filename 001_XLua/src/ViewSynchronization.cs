/// <summary>
/// View synchronization modes; Off is 0 and therefore the default.
/// </summary>
public enum ViewSynchronization
{
	Off,
	ReliableDeltaCompressed,
	Unreliable,
	UnreliableOnChange
}
