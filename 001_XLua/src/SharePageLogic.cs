/*
 * Lets the player post a captured screenshot with a message through the Facebook helper, and shows
 * whether the plane share reward has been claimed. OnBringIn shows the texture from its
 * parameters, but ClickShare reads the texture from the page's data table and encodes it before
 * the page closes. The inPost flag blocks a second post until the callback arrives, and a
 * full-screen mask page covers the UI meanwhile. The shared flag is refreshed on bring-in and on
 * every profile update event.
 */
using UnityEngine;
using System.Collections;

public class SharePageLogic : BasePage {
	public UIInput input;
	public UITexture texture;
	bool inPost;

	/// <summary>
	/// Bound flag that stays true once the profile's SharedPlane counter is non-zero.
	/// </summary>
	EZData.Property<bool> _privateHasSharedProperty=new EZData.Property<bool>();

	public  EZData.Property<bool> HasSharedProperty{get{return _privateHasSharedProperty;}}public bool HasShared
	{get{return HasSharedProperty.GetValue();}set{HasSharedProperty.SetValue(value);}}
	
	
	EZData.Property<int> _privateCountProperty=new EZData.Property<int>();

	public  EZData.Property<int> CountProperty{get{return _privateCountProperty;}}public int Count
	{get{return CountProperty.GetValue();}set{CountProperty.SetValue(value);}}
	
	
	EZData.Property<string> _privateShareIconProperty=new EZData.Property<string>();

	public  EZData.Property<string> ShareIconProperty{get{return _privateShareIconProperty;}}public string ShareIcon
	{get{return ShareIconProperty.GetValue();}set{ShareIconProperty.SetValue(value);}}
	

    public override void OnCreate(Hashtable param)
    {
		input.defaultText = LanguageManager.inst.GetValue ("WriteAMessage");
		ShareIcon = "Icon_FB";
		Count = DataMgrSingleton<GameEtcCfgMgr>.Inst.SharePlaneReward;
    }

	public override void OnBringIn (Hashtable param)
	{
		UpdatePage ();
		input.value=string.Empty;
		// With no "texture" key the widget keeps whatever texture it already had.
		if(param.ContainsKey("texture"))
		{
			Texture2D t=(Texture2D)param["texture"];
			texture.mainTexture=t;
		}
	}

	void OnEnable()
	{
		// Paired with the removal in OnDisable, so a hidden page receives no profile events.
		Messenger.AddListener ("UserProfileUpdated", UpdatePage);
	}

	void OnDisable()
	{
		Messenger.RemoveListener ("UserProfileUpdated", UpdatePage);
	}

	void UpdatePage()
	{
		HasShared = UserProfile.inst.SharedPlane == 0 ? false : true;
	}


	public override void OnFinishDismiss (Hashtable param)
	{
		// Dropping this widget's reference first lets UnloadUnusedAssets free the screenshot.
		texture.mainTexture = null;
		Resources.UnloadUnusedAssets ();
	}

	public void ClickClose()
	{
		if(data.ContainsKey("texture"))
		{
			data.Remove("texture");
		}
		Hide();
	}

	public void ClickShare()
	{
		// A second tap while a post is pending is ignored; the flag is cleared only in the post
		// callback.
		if(inPost)
			return;
		Debug.Log ("ClickShare");
		if(data.ContainsKey("texture"))
		{
			Texture2D t=(Texture2D)data["texture"];
			// The bytes are taken here because ClickClose below removes the texture from data
			// before the post finishes.
			byte[] pictureBytes = t.EncodeToJPG ();
			inPost = true;
			MonoSingleton<PageController>.inst.ShowPopPage ("MaskPage", UIDataUtils.Hash("depth",1000,"block",true));
			FBHelper.inst.PostImage (pictureBytes, input.value, (bool success, string result) => {
				MonoSingleton<PageController>.inst.HidePage ("MaskPage", null);
				inPost = false;
				if(success)
				{
					//Post one time
					if(UserProfile.inst.SharedPlane==0)
					{
						// Sent only while SharedPlane is 0, so repeat shares report success but
						// request no reward.
						MonoSingleton<Client>.inst.Request("SharedPlaneSuccess",new object[]{});
					}
					ConfirmDialogPage.Show("Info","PostSuccess"
					                       ,"OK",null,false,null,true,false);
				}
				else
				{
					//Fail
					ConfirmDialogPage.Show("Error","PostFail"
					                       ,"OK",null,false,null,true,false);
				}
			});
		}
		// Runs whether or not a texture was found, so the page hides as soon as the post starts.
		ClickClose ();
		
	}
}
