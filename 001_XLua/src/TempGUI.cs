using UnityEngine;

/// <summary>
///　テストでGUIを表示するためのクラス
/// </summary>
public class TempGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

}
