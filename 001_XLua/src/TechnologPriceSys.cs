using UnityEngine;

/// <summary>
/// Two price system options: T1 is 0 and T2 is 1.
/// </summary>
public enum TechnologPriceSys
{
	T1,
	T2
}
