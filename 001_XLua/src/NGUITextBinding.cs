/*
 * Writes a bound text value into a label through format; the format is localized on first use and
 * then cached. Null becomes empty, and non-empty results pass through case conversion set by
 * textCase.
 */
using UnityEngine;

using EZData;

[RequireComponent(typeof(UILabel))]
public class NGUITextBinding : TextBinding, UIBinding{
    public TextCase textCase;
	
	/// <summary>
	/// Stays null until the first value arrives, so later edits to format are not picked up.
	/// </summary>
	string localizedFormat = null;
	
	[InspectorReadOnly]
	public UILabel label;	

	[UnityEngine.Serialization.FormerlySerializedAs("Format")]
	public string format = "{0}";
	void Awake()
	{
		this.SetUIComponnent ();
	}
	
	public void SetUIComponnent()
    {
		if (this.label == null)
        {
			this.label = this.gameObject.GetComponent<UILabel>();	
		}
	}
	
	override protected void ApplyNewValue(string newValue) {
		if (label != null)
		{
			if (localizedFormat == null)
			{
				localizedFormat = NguiUtils.LocalizeFormat(format);
			}

			if (newValue == null)
			{
				newValue = string.Empty;
			}
			newValue = string.Format(localizedFormat, newValue);

			if (newValue.Length > 0)
			{
				label.text = NguiUtils.GetTextWithCase (newValue, this.textCase);
			}
			else
			{
				// empty string doesn't rely on case change and the grammar setting
				label.text = newValue;
			}
		}
	}
}
