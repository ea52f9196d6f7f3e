using UnityEngine;

/// <summary>
/// アナリティクスマネージャー.
/// </summary>
public class AnalyticsManager : MonoSingleton<AnalyticsManager>
{
	// UMGameAnalytics で初期化された時のコールバックに渡される値
	private const string analyticsLongString = "YOUR_ANALYTICS_LONG_STRING";

	/// <summary>初期化</summary>
	public void Init( object obj )
	{
	}

	/// <summary>破棄</summary>
	public override void Release()
	{
	}
}
