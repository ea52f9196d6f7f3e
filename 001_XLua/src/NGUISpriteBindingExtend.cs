/*
 * Works like its base but uses the raw value as the sprite name, without format or an empty check.
 * When pixel-perfect is on, the native size is scaled by the spriteScales entry paired with that
 * name in spriteNames, or else by scale.
 */
using UnityEngine;

using System.Collections.Generic;

public class NGUISpriteBindingExtend : NGUISpriteBinding 
{
	
	public List<string> spriteNames = new List<string>();
	public List<float> spriteScales = new List<float>();

	public float scale=1;

	protected override void ApplyNewValue (string newValue)
	{
		if(sprite != null)
		{
			sprite.spriteName = newValue;
			if(makePixelPerfect)
			{
				float spriteScale = 1f;
				sprite.MakePixelPerfect();
				if(spriteNames.Contains(sprite.spriteName))
				{
					spriteScale = spriteScales[spriteNames.IndexOf(sprite.spriteName)];
				}else
				{
					spriteScale = scale;
				}
				
				sprite.width = Mathf.RoundToInt(sprite.width*spriteScale);
				sprite.height = Mathf.RoundToInt(sprite.height*spriteScale);
			}
			sprite.UpdateAnchors();
		}	
	}
}
