/*
 * Shows a hint page whose localized title and message are exposed as bindable string properties. A
 * "ChangePlane" message closes it after 0.6 seconds, and a tap closes it at once.
 */
using UnityEngine;
using System.Collections;

public class WarnSwitchPlanePage : BasePage {
	private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateMsgProperty = new EZData.Property<string>();
		
	public WarnSwitchPlanePage()
	{

	}

	public EZData.Property<string> TitleProperty
	{
		get
		{
			return _privateTitleProperty;
		}
	}
	public string Title
	{
		get
		{
			return TitleProperty.GetValue();
		}
		set
		{
			TitleProperty.SetValue(value);
		}
	}

	public EZData.Property<string> MsgProperty
	{
		get
		{
			return _privateMsgProperty;
		}
	}
	public string Msg
	{
		get
		{
			return MsgProperty.GetValue();
		}
		set
		{
			MsgProperty.SetValue(value);
		}
	}

	public override void OnCreate(Hashtable param)
	{
		Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Hint");
		Msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SwipeScreenSwitchPlane");
	}
	void OnEnable()
	{
		// The listener is held only while enabled and removed in OnDisable, so a disabled page
		// gets no ChangePlane calls.
		Messenger<string>.AddListener("ChangePlane", OnChangePlane);
	}
	void OnDisable()
	{
		Messenger<string>.RemoveListener("ChangePlane", OnChangePlane);
	}

	void OnChangePlane( string plane )
	{
		// Invoke calls ClosePage by name, so renaming that method breaks the delayed close.
		this.Invoke("ClosePage", 0.6f);
	}
	
	public void OnTapClose()
	{
		ClosePage();
	}
	
	void ClosePage()
	{
		// A pending Invoke can still fire after the component is disabled, and this check skips
		// Hide in that case.
		if(enabled)
			Hide();
	}
}
