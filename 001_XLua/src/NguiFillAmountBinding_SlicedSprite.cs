/*
 * Sets a sliced UISprite's width from a bounded numeric binding and, while twoWay holds, writes
 * the sprite's fillAmount back into the binding.
 */
using MyDebug;
using UnityEngine;

[AddComponentMenu("NGUI/NData/FillAmout Binding")]
public class NguiFillAmountBinding_SlicedSprite : NguiCustomBoundsNumericBinding {
    public Vector2 spriteBasicSize;

    public bool twoWay = true;

    private UISprite _UiSpriteReceiver;

    public override void Awake() {
        base.Awake();
        _UiSpriteReceiver = base.gameObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// Starts at -1 so the first Update sees a difference; once a frame shows no change, Update
    /// disables the component.
    /// </summary>
    private float _prevValue = -1;

    private void Update() {
        if (twoWay && _UiSpriteReceiver != null && _prevValue != _UiSpriteReceiver.fillAmount) {
            _prevValue = _UiSpriteReceiver.fillAmount;

            SetCustomBoundsNumericValue(_UiSpriteReceiver.fillAmount);
        }
        else {
            enabled = false;
        }
    }

    protected override void ApplyNewCustomBoundsValue(double val) {
        if (_UiSpriteReceiver == null) return;
        // The width scales from the basic size: 200 times 0.25 gives 50.
        _UiSpriteReceiver.width = (int) (spriteBasicSize.x * val);
    }
}
