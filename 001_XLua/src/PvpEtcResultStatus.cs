using UnityEngine;

/// <summary>
/// Extra result reasons for a match; Other is 0 and is the default.
/// </summary>
public enum PvpEtcResultStatus
{
	Other,
	LocalDisconnected,
	RemoteDisconnected,
	CancelWaitRemote
}
