/*
 * Binds a text value to a multi-sprite: the value is formatted with format and set as the sprite.
 * When makePixelPerfect is on, the sprite is resized to its native size times scale, so 64 wide at
 * scale 1.5 becomes 96.
 */
using UnityEngine;

using EZData;

[RequireComponent(typeof(UIMultiSprite))]
public class NGUIMultiSpriteBindingExtend : TextBinding, UIBinding{
	[InspectorReadOnly]
	public UIMultiSprite multiSprite;	

	[UnityEngine.Serialization.FormerlySerializedAs("Format")]
	public string format = "{0}";
	
	public bool makePixelPerfect = true;
	public float scale=1;
	

	void Awake()
	{
		this.SetUIComponnent ();
	}
	
	public void SetUIComponnent()
    {
		if (this.multiSprite == null)
        {
			this.multiSprite = this.gameObject.GetComponent<UIMultiSprite>();	
		}
	}

	
	override protected void ApplyNewValue(string newValue) {
		if (multiSprite != null)
		{
			newValue = string.Format(format, newValue);
			multiSprite.SetSprite(newValue);
			if (makePixelPerfect)
			{
				multiSprite.MakePixelPerfect();
				multiSprite.width = Mathf.RoundToInt(multiSprite.width*scale);
				multiSprite.height = Mathf.RoundToInt(multiSprite.height*scale);
			}
		}
	}
}
