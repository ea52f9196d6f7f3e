using UnityEngine;


/// <summary>
/// Static facade over AndroidToolsBinding; every call forwards directly, so off Android each
/// returns that binding's defaults: "en", empty key, permissions true.
/// </summary>
public class PlatformToolsBinding {

    // Get the language code of the device's default locale
    public static string GetCurrentLanguage()
    {
        return AndroidToolsBinding.GetCurrentLanguage();
    }

    // Get the Google key from the native plugin
    public static string GetGoogleKey()
    {
        
        return AndroidToolsBinding.GetGoogleKey();
    }

    // Run the native consistency check
    public static void CheckDllConsistency()
    {
        AndroidToolsBinding.CheckDllConsistency();
    }

    // Check if we have been granted the permissions
    public static bool CheckPermissions()
    {
        return AndroidToolsBinding.CheckPermissions();
    }

    // If permissions are missing request them up front
    public static void GrantPermissions()
    {
        AndroidToolsBinding.GrantPermissions();
    }

    /// <summary>
    /// Does nothing on any platform; callers get no dialog or button result.
    /// </summary>
    public static void ShowAlert(string title, string message, string positiveButton, string negativeButton)
    {
        AndroidToolsBinding.ShowAlert(title, message, positiveButton, negativeButton);
    }
	// Restart the application
	public static void Restart()
	{
		AndroidToolsBinding.Restart();
	}

}
