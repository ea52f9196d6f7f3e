/*
 * Sets the color of the attached UIWidget from a boolean binding: true shows activeColor and false
 * shows normalColor.
 */
using UnityEngine;

public class NguiActiveColorBinding : NguiBooleanBinding
{
	private UIWidget widget;
    public Color activeColor;
    public Color normalColor;
    public string activeColorPath;
    public string normalColorPath;
	
	public override void Awake()
	{
        // A path without an '@Color/' or '@color/' prefix gets '@Color/' added, so 'red' becomes
        // '@Color/red'.
        if (!string.IsNullOrEmpty(activeColorPath) && !activeColorPath.StartsWith("@Color/") && !activeColorPath.StartsWith("@color/"))
        {
            this.activeColorPath = "@Color/" + this.activeColorPath;
        }
        if (!string.IsNullOrEmpty(normalColorPath) && !normalColorPath.StartsWith("@Color/") && !normalColorPath.StartsWith("@color/"))
        {
            this.normalColorPath = "@Color/" + this.normalColorPath;
        }
        // The paths are parsed only when both are set; otherwise the colors assigned on the
        // component stay in use.
        if (!string.IsNullOrEmpty(activeColorPath) && !string.IsNullOrEmpty(normalColorPath))
       {
            this.activeColor = StyleUtils.ParseColor(this.activeColorPath);
            this.normalColor = StyleUtils.ParseColor(this.normalColorPath);
        } 
        
		base.Awake();
		this.widget = base.GetComponent<UIWidget>();
	}
	
	protected override void ApplyNewValue(bool newValue)
	{
		if(newValue)
		   widget.color = activeColor;
        else
            widget.color = normalColor;
	}
}
