/*
 * On an NGUI click, opens the URL found in a UILabel at the last touched world position, using the
 * label on the same GameObject when none is assigned.
 */
using System.Diagnostics;

using MyDebug;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("NGUI/NData/OnClickURL Binding")]
public class NguiOnClickUrlBinding : MonoBehaviour
{
    public UILabel label;

    void Awake()
    {
        if (label == null)
            label = this.GetComponent<UILabel>();
    }

    private void OnClick() {
        if (label != null) {
            string url = this.label.GetUrlAtPosition(UICamera.lastWorldPosition);            
            if (!string.IsNullOrEmpty(url)) {
                MyDebug.Debug.Log(url);
                Application.OpenURL(url);
            }
        }
    }
}
