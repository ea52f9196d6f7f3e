/*
 * Sets a sprite's name from a bound text value passed through format, then optionally sizes the
 * sprite pixel-perfect and refreshes its anchors. Null or empty values are skipped, so the
 * previous sprite stays.
 */
using UnityEngine;

using EZData;

[RequireComponent(typeof(UISprite))]
public class NGUISpriteBinding : TextBinding, UIBinding{
	[InspectorReadOnly]
	public UISprite sprite;	

	[UnityEngine.Serialization.FormerlySerializedAs("Format")]
	public string format = "{0}";
	
	public bool makePixelPerfect = true;
	

	void Awake()
	{
		this.SetUIComponnent ();
	}
	
	public void SetUIComponnent()
    {
		if (this.sprite == null)
        {
			this.sprite = this.gameObject.GetComponent<UISprite>();	
		}
	}

	
	override protected void ApplyNewValue(string newValue) {
		if (sprite != null && !string.IsNullOrEmpty(newValue))
		{
			newValue = string.Format(format, newValue);
			sprite.spriteName = newValue;
			if (makePixelPerfect)
			{
				sprite.MakePixelPerfect();
			}
			sprite.UpdateAnchors();
		}
	}
}
