/*
 * Loads a texture from Resources by the formatted bound value and assigns it to the UITexture.
 * Null or empty values are ignored. A load that finds no Texture2D leaves mainTexture null and
 * skips pixel-perfect resizing.
 */
using UnityEngine;

using EZData;

[RequireComponent(typeof(UITexture))]
public class NGUITextureBinding : TextBinding, UIBinding{
	[InspectorReadOnly]
	public UITexture texture;	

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
		if (this.texture == null)
        {
			this.texture = this.gameObject.GetComponent<UITexture>();	
		}
	}

	
	override protected void ApplyNewValue(string newValue) {
		if (this.texture != null && !string.IsNullOrEmpty(newValue))
		{
			newValue = string.Format(format, newValue);
			this.texture.mainTexture = GetTexture(newValue);
			if(this.texture.mainTexture != null && this.makePixelPerfect)
			{
				this.texture.MakePixelPerfect();
				// Native size is multiplied by scale, so a 256-pixel texture at scale 0.5 ends up
				// 128 wide.
				this.texture.width = Mathf.RoundToInt(this.texture.width*this.scale);
				this.texture.height = Mathf.RoundToInt(this.texture.height*this.scale);
			}
			texture.UpdateAnchors();
		}
	}

    protected Texture GetTexture(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }

        return Resources.Load(value) as Texture2D;
    }
}
