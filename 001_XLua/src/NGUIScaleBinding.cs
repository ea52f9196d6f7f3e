/*
 * Scales a widget by a boolean value. Awake records the widget's size; true sets it to that size
 * times checkScale, and false to that size times unCheckScale. By default, 100 wide becomes 110.
 */
using UnityEngine;

using EZData;

public class NGUIScaleBinding : BooleanBinding {

	public bool includeChilde;
		
	UIWidget widget;
	float width;
	float height;
	
	public float checkScale = 1.1f;
	public float unCheckScale = 1.0f;
	
	
	void Awake ()
	{
		widget = this.GetComponent<UIWidget>();
		width = widget.width;
		height = widget.height;
	}
	
	override protected void ApplyNewValue(bool newValue) {
		if (widget != null)
		{	
			if(newValue)
			{
				widget.width = Mathf.RoundToInt(width*checkScale);
				widget.height = Mathf.RoundToInt(height*checkScale);
			}else
			{
				widget.width =  Mathf.RoundToInt(width*unCheckScale);
				widget.height =  Mathf.RoundToInt(height*unCheckScale);
			}
		}
	}
}
