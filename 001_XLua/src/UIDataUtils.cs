using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// What the pages show for the game's data: sprite and texture names, texts by language key, time spans.
/// </summary>
public static class UIDataUtils
{
    /// <summary>
    /// The tint of a widget shown as unavailable.
    /// </summary>
    public static readonly Color COLOR_GRAYSCALE = new Color(0.5f, 0.5f, 0.5f, 1f);

    /// <summary>
    /// A table from key, value, key, value...
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Seconds as hh:mm:ss (hours not wrapped, so 90000 gives 25:00:00); below zero shows 00:00:00.
    /// </summary>
    public static string ConvertToTime(double seconds)
    {
        long total = seconds > 0 ? (long)seconds : 0;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", total / 3600, total / 60 % 60, total % 60);
    }

    public static string GetHolidayTip(string holidayName)
    {
        return LanguageManager.inst.GetValue("HolidayTip_" + holidayName);
    }

    public static string GetHolidayTitle(string holidayName)
    {
        return LanguageManager.inst.GetValue("HolidayTitle_" + holidayName);
    }

    public static string GetCostSprite(CostType type)
    {
        return "Icon_" + type;
    }

    /// <summary>
    /// The Resources path of a plane's picture.
    /// </summary>
    public static string GetPlaneTexture(string planeName)
    {
        return "Textures/Planes/" + planeName;
    }

    public static string GetIAPSprite(string iapId)
    {
        return "IAP_" + iapId;
    }

    public static string GetWeaponSprite(string weaponName)
    {
        return "Weapon_" + weaponName;
    }

    public static string GetGameModeName(GameModes mode)
    {
        return LanguageManager.inst.GetValue("GameMode_" + mode);
    }

    public static string GetPhotonServerAlias(CloudServerRegion region)
    {
        return LanguageManager.inst.GetValue("PhotonServer_" + region);
    }

    public static string GetNavalBattleMissionName_UppderCase(int missionID)
    {
        return LanguageManager.inst.GetValue("NavalBattleMission_" + missionID).ToUpperInvariant();
    }
}
