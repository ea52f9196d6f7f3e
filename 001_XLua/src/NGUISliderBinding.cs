/*
 * Two-way numeric binding for a slider. GetValue supplies the slider's current value for polling,
 * or 0 when no slider is found. Bound values are written into the slider as floats.
 */
using UnityEngine;

using EZData;

[RequireComponent(typeof(UISlider))]
public class NGUISliderBinding : PollingCustomBoundsNumericBinding, UIBinding{

	[InspectorReadOnly]
	public UISlider slider;
	
	void Awake()
	{
		this.SetUIComponnent ();
	}
	
	public void SetUIComponnent()
    {
		if (this.slider == null)
        {
			this.slider = this.gameObject.GetComponent<UISlider>();	
		}
	}

	override protected double GetValue()
    {
		return (slider != null) ? slider.value : 0;
	}

	override protected void ApplyNewPollingCustomBoundsValue(double val) {
		if (slider != null)
		{
			slider.value = (float)val;
		}
	}

}
