using System;
using System.Collections.Generic;

/// <summary>
/// A platform's social service (sign-in, friends, achievements), as SocialManager uses it.
/// </summary>
public interface ISocial
{
    void Authenticate(Action<bool, string> callback);

    void Logout();

    void LoadFriends(Action<bool, List<string>> callback);

    void ShowAchievement();

    void ReportAchievement(string achievementId, float percent = 100.0f);

    string GetUserId();

    bool Authed();
}
