/*
 * Tints the UIWidget grayscale when the bound bool is true and restores the color captured in
 * Awake when it is false.
 */
using MyDebug;
using UnityEngine;


public class NguiGrayscaleBinding : NguiBooleanBinding
{
    private UIWidget _widget;

    public override void Awake() {
        base.Awake();
        _widget = base.GetComponent<UIWidget>();
        if(_widget != null)
              originColor = _widget.color;
    }

    Color originColor = Color.white;
    protected override void ApplyNewValue(bool newValue) {
        if (_widget != null) {
            _widget.color = newValue ? UIDataUtils.COLOR_GRAYSCALE : originColor;
        }

    }
}
