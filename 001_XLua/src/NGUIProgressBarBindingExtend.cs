/*
 * Two-way numeric binding for a UIProgressExtend. GetValue reads the bar's value for polling and
 * returns 0 when no bar is found. New bound values are written back as floats.
 */
using UnityEngine;

using EZData;

public class NGUIProgressBarBindingExtend : PollingCustomBoundsNumericBinding, UIBinding{

	[InspectorReadOnly]
	public UIProgressExtend progressBar;
	
	void Awake()
	{
		this.SetUIComponnent ();
	}
	
	public void SetUIComponnent()
    {
		if (this.progressBar == null)
        {
			this.progressBar = this.gameObject.GetComponent<UIProgressExtend>();	
		}
	}

	override protected double GetValue()
    {
		return (progressBar != null) ? progressBar.value : 0;
	}

	override protected void ApplyNewPollingCustomBoundsValue(double val) {
		if (progressBar != null)
		{
			progressBar.value = (float)val;
		}
	}

}
