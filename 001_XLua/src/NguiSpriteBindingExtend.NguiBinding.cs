/*
 * Binds a UISprite's name to the data-context property at Path, which may be a string or an int.
 * Bind looks up both typed properties and subscribes to whichever exist, and Unbind unsubscribes
 * from them and nulls them. On each change the value goes through the localized format to build
 * the sprite name. When makePixelPerfect is set, the sprite is then resized to its native size
 * times a per-sprite or default scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using EZData;
using EZData.Mail;
using Debug = MyDebug.Debug;

public class NguiSpriteBindingExtend : NguiBinding {
	private UISprite _UiSpriteReceiver;
	public string format = "{0}";
	public bool makePixelPerfect = true;

	public List<string> spriteNames = new List<string>();
	public List<float> spriteScales = new List<float>();
	public float scale = 1.0f;

	private readonly Dictionary<Type, Property> _properties = new Dictionary<Type, Property>();

	public override void Awake() {
		base.Awake();
		// Both keys are inserted with null so that OnChange can index them before Bind without
		// throwing a missing-key exception.
		_properties.Add(typeof(string), null);
		_properties.Add(typeof(int), null);
		_UiSpriteReceiver = gameObject.GetComponent<UISprite>();
	}

	protected override void Unbind() {
		base.Unbind();

		// Every bound property is unsubscribed. Assigning to the dictionary while enumerating it
		// makes the enumerator invalid, so the loop runs over a copy of the keys.
		foreach (var key in new List<Type>(_properties.Keys)) {
			if (_properties[key] != null) {
				_properties[key].OnChange -= OnChange;
				_properties[key] = null;
			}
		}
	}

	protected override void Bind() {
		base.Bind();

		var context = GetContext(Path);
		if (context == null) {
			Debug.LogWarning("NguiSpriteBinding.UpdateBinding - context is null");
			return;
		}

		_properties[typeof(string)] = context.FindProperty<string>(Path, this);
		_properties[typeof(int)] = context.FindProperty<int>(Path, this);

		foreach (var pair in _properties) {
			if (pair.Value != null) {
				pair.Value.OnChange += OnChange;
			}
		}
	}

	protected override void OnChange() {
		base.OnChange();

		string rawValue = string.Empty;
		if (_properties[typeof(string)] != null) {
			rawValue = ((Property<string>)_properties[typeof(string)]).GetValue();
		}
		// If both a string and an int property exist, the int value wins because it is read
		// second.
		if (_properties[typeof(int)] != null) {
			rawValue = ((Property<int>)_properties[typeof(int)]).GetValue().ToString();
		}

		if (_UiSpriteReceiver != null) {
			float spriteScale = 1.0f;
			_UiSpriteReceiver.spriteName = MakeSpriteName(rawValue);
			if (makePixelPerfect) {
				_UiSpriteReceiver.MakePixelPerfect();

				if (spriteNames.Contains(_UiSpriteReceiver.spriteName)) {
					// spriteScales is matched to spriteNames by index, so the two lists must stay
					// aligned; a name that isn't listed uses scale.
					spriteScale = spriteScales[spriteNames.IndexOf(_UiSpriteReceiver.spriteName)];
				} else {
					spriteScale = scale; 
				}
				_UiSpriteReceiver.width = Mathf.RoundToInt(_UiSpriteReceiver.width * spriteScale);
				_UiSpriteReceiver.height = Mathf.RoundToInt(_UiSpriteReceiver.height * spriteScale);
			}
		}
	}

	protected virtual string MakeSpriteName(string value) {
		return string.Format(NguiUtils.LocalizeFormat(format), value);
	}
}
