using System.Collections.Generic;

/// <summary>
/// Hands the player's role data (id, alias, avatar, level) to the analytics service after login.
/// </summary>
public static class RoleDataManager
{
    public static void SubmitUserData()
    {
        Dictionary<string, object> role = new Dictionary<string, object>();
        role["id"] = UserProfile.inst.id;
        role["alias"] = UserProfile.inst.UserAlias;
        role["avatar"] = UserProfile.inst.UserAvatar;
        role["level"] = UserProfile.inst.Level;
        MonoSingleton<AnalyticsManager>.inst.Init(role);
    }
}
