using UnityEngine;

/// <summary>
/// Plane states start at Owner = 1, so the default value 0 matches no member.
/// </summary>
public enum PlaneState
{
	Owner = 1,
	Unlocked,
	BuyEarly,
	Locked,
	PushBuy,
	TestFly,
	Expired
}
