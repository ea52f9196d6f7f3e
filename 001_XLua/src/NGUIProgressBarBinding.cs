/*
 * Pushes a bound numeric value into the progress bar's value, cast to float. The bar component is
 * found on Awake unless it is already assigned in the inspector.
 */
using UnityEngine;

using EZData;

[RequireComponent(typeof(UIProgressBar))]
public class NGUIProgressBarBinding : CustomBoundsNumericBinding, UIBinding{

	[InspectorReadOnly]
	public UIProgressBar progressBar;

	
	void Awake()
	{
		this.SetUIComponnent ();
	}
	
	public void SetUIComponnent()
    {
		if (this.progressBar == null)
        {
			this.progressBar = this.gameObject.GetComponent<UIProgressBar>();	
		}
	}
	
	override protected void ApplyNewCustomBoundsValue(double val) {

		if (progressBar != null)
		{
			progressBar.value = (float)val;
		}
	}

}
