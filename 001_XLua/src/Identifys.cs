/*
 * Keeps three persistent identifiers in Unity PlayerPrefs, each cached in a static field and
 * loaded or created on first read. The user id falls back to the device id. The device id comes
 * from SystemInfo.deviceUniqueIdentifier, normalized to 32 characters, and the install id is a new
 * GUID. Setters save a value, or delete its key when given null. CheckId and UnSetId read through
 * the getters, so calling them can create and save ids as a side effect.
 */
using System;
using System.Text;
using UnityEngine;

public class Identifys
{
    private const string UserIdKey = "UserId";
    private const string DeviceIdKey = "DeviceId";
    private static string userId = null;
    private static string deviceId = null;
    private static string installId = null;

    private const string specialMD5 = "cd9e459ea708a948d5c2f5a6ca8838cf";

    public static string UserId
    {
        get
        {
            if (string.IsNullOrEmpty(Identifys.userId))
            {
                if (PlayerPrefs.HasKey(UserIdKey))
                {
                    Identifys.userId = PlayerPrefs.GetString(UserIdKey);
                }
                else
                {
                    // With no saved user id, the device id is copied in and saved at once.
                    Identifys.userId = Identifys.DeviceId;
                    PlayerPrefs.SetString(UserIdKey, Identifys.userId);
                    PlayerPrefs.Save();
                }
            }

            return userId;
        }
        set
        {
            userId = value;
            if (userId != null)
            {
                PlayerPrefs.SetString(UserIdKey, Identifys.userId);
                PlayerPrefs.Save();
            }
            else
            {
                // Removing the key makes the next read rebuild the user id from DeviceId.
                PlayerPrefs.DeleteKey(UserIdKey);
                PlayerPrefs.Save();
            }
        }
    }

    public static string DeviceId
    {
        get
        {
            if (string.IsNullOrEmpty(Identifys.deviceId))
            {
                if (PlayerPrefs.HasKey(DeviceIdKey))
                {
                    Identifys.deviceId = PlayerPrefs.GetString(DeviceIdKey);
                }
                else
                {
                    if (string.IsNullOrEmpty(Identifys.deviceId))
                    {
                        Identifys.deviceId = SystemInfo.deviceUniqueIdentifier;
                    }

                    // Hyphens are removed and the id is forced to 32 characters: longer ones are
                    // cut and shorter ones right-padded with '0', so 'AB-12' becomes 'AB12' plus
                    // 28 zeros.
                    Identifys.deviceId = Identifys.deviceId.Replace("-", string.Empty);
                    if (Identifys.deviceId.Length > 32)
                    {
                        Identifys.deviceId = Identifys.deviceId.Substring(0, 32);
                    }
                    else
                    {
                        Identifys.deviceId = Identifys.deviceId.PadRight(32, '0');
                    }
                    PlayerPrefs.SetString(DeviceIdKey, Identifys.deviceId);
                    PlayerPrefs.Save();
                }
            }
            return deviceId;
        }
        set
        {
            Identifys.deviceId = value;
            if (Identifys.deviceId != null)
            {
                PlayerPrefs.SetString(DeviceIdKey, Identifys.deviceId);
                PlayerPrefs.Save();
            }
            else
            {
                // Clearing the key lets the next read derive a fresh device id.
                PlayerPrefs.DeleteKey(DeviceIdKey);
                PlayerPrefs.Save();
            }
        }
    }

    public static string InstallId
    {
        get
        {
            if (string.IsNullOrEmpty(installId))
            {
                if (PlayerPrefs.HasKey("InstallId"))
                {
                    installId = PlayerPrefs.GetString("InstallId");
                }
                else
                {
                    // Format 'N' yields 32 hex digits without hyphens.
                    installId = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString("InstallId", installId);
                    PlayerPrefs.Save();
                }
            }

            return installId;
        }
    }

    public static void UnSetId()
    {
        // Only an id equal to the fixed constant is cleared; the next read of that id generates a
        // new one.
        if (UserId == specialMD5)
            UserId = null;
        if (DeviceId == specialMD5)
            DeviceId = null;
    }

    public static bool CheckId()
    {
        if (UserId == specialMD5 || DeviceId == specialMD5)
        {
            return true;
        }
        return false;
    }
}
