/*
 * Switches the UISprite on the same GameObject between two sprite names according to a boolean
 * binding, optionally resizing it to pixel-perfect.
 */
using UnityEngine;

public class NguiActiveSpriteBinding : NguiBooleanBinding
{
    private UISprite _UiSpriteReceiver;
    public string format = "{0}";
    public string activeSpriteName;
    public string deActiveSpriteName;
    public bool makePixelPerfect = true;

    public override void Awake(){
        base.Awake();
        _UiSpriteReceiver = base.gameObject.GetComponent<UISprite>();
    }

    protected override void ApplyNewValue(bool newValue)
    {
        // Without a UISprite the value change is ignored.
        if (_UiSpriteReceiver != null)
        {
            if (newValue)
            {
                _UiSpriteReceiver.spriteName = this.MakeSpriteName(this.activeSpriteName);
            }
            else
            {
                _UiSpriteReceiver.spriteName = this.MakeSpriteName(this.deActiveSpriteName);
            }

            if (this.makePixelPerfect)
            {
                _UiSpriteReceiver.MakePixelPerfect();
            }
        }
    }

    protected virtual string MakeSpriteName(string value)
    {
        // The format is localized first and then filled with the name, so format 'btn_{0}' and
        // 'on' give 'btn_on' when localization leaves the format unchanged.
        return string.Format(NguiUtils.LocalizeFormat(this.format), value);
    }
}
