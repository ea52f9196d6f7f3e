using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ウェーブごとのユニット情報
/// </summary>
public class UnitPosCreator : ScriptableObject
{
	/// <summary>
	/// 次のウェーブまでの時間
	/// </summary>
	public float nextWaveTime;
	/// <summary>
	/// ラウンドが停止したら、敵の残りHPに係わらず、
	/// 次のウェーブの敵を生成する。
	/// </summary>
	public bool ignoreNextWaveTime;

	/// <summary>
	/// ユニットを落下させるかどうか
	/// </summary>
	public bool 			landing = false;
	
	/// <summary>
	/// Left without a comment; its meaning is not shown by this code, and it defaults to false.
	/// </summary>
	public bool			Wound;

	/// <summary>
	/// ユニットの位置回転一覧
	/// </summary>
	public System.Collections.Generic.List<UnitPos> unitList = new System.Collections.Generic.List<UnitPos>();

}
