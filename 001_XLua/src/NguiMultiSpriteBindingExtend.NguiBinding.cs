/*
 * Shows a sprite on a UIMultiSprite whose name is built from a bound string or int value. Bind
 * looks up both types at Path and subscribes OnChange to whichever exist. Unbind detaches them and
 * resets the entries to null. OnChange formats the value into a sprite name and, when
 * makePixelPerfect is set, resizes the sprite to its native size times scale.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using MyDebug;
using UnityEngine;


public class NguiMultiSpriteBindingExtend : NguiBinding
{
    private UIMultiSprite _UiSpriteReceiver;
    public string format = "{0}";
    public bool makePixelPerfect = true;
    public float scale = 1f;

    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();
    
    public override void Awake(){
        base.Awake();
        // Both keys exist from Awake on, so the lookups in OnChange never miss a key, even before
        // Bind.
        _properties.Add(typeof(string), null);
        _properties.Add(typeof(int), null);
        _UiSpriteReceiver = base.gameObject.GetComponent<UIMultiSprite>();
    }

    protected override void Unbind()
    {
        base.Unbind();
        // Detaches every bound property; the keys are copied because the loop writes the dictionary.
        foreach (var key in new List<Type>(_properties.Keys)) {
            if (_properties[key] != null) {
                _properties[key].OnChange -= OnChange;
                _properties[key] = null;
            }
        }
    }

    protected override void Bind()
    {
        base.Bind();

        var context = GetContext(Path);
        if (context == null)
        {
            MyDebug.Debug.LogWarning("NguiSpriteBinding.UpdateBinding - context is null");
            return;
        }
        _properties[typeof(string)] = context.FindProperty<string>(Path, this);
        _properties[typeof(int)] = context.FindProperty<int>(Path, this);
        

        foreach (var item in _properties) {
            if (item.Value != null) {
                item.Value.OnChange += OnChange;
            }
        }
    }

    protected override void OnChange()
    {
        base.OnChange();
        string value = string.Empty;
        if (_properties[typeof(string)] != null) {
            value = ((EZData.Property<string>)_properties[typeof (string)]).GetValue();
        }

        // When both properties are bound the int value wins; with neither bound, the name is built
        // from an empty string.
        if (_properties[typeof (int)] != null) {
            value = ((EZData.Property<int>)_properties[typeof(int)]).GetValue().ToString();
        }

        if (_UiSpriteReceiver != null) {
            _UiSpriteReceiver.SetSprite(this.MakeSpriteName(value));
            if (this.makePixelPerfect) {
                _UiSpriteReceiver.MakePixelPerfect();
                // A native 100x40 sprite with scale 0.8 ends up at 80x32.
                _UiSpriteReceiver.width = Mathf.RoundToInt(_UiSpriteReceiver.width * scale);
                _UiSpriteReceiver.height = Mathf.RoundToInt(_UiSpriteReceiver.height * scale);
            }
        }                           
    }

    protected virtual string MakeSpriteName(string value)
    {
        // Format 'icon_{0}' with int 3 gives 'icon_3' if localization keeps the format.
        return string.Format(NguiUtils.LocalizeFormat(this.format), value);
    }
    
}
