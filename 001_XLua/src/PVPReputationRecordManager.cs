using UnityEngine;

/// <summary>
/// Reputation changes from PVP not yet given to the server. They are kept in PlayerPrefs (per user),
/// so a penalty recorded when a fight starts still counts if the game is killed before it ends.
/// </summary>
public class PVPReputationRecordManager : MonoSingleton<PVPReputationRecordManager>
{
    private static string Key
    {
        get { return Identifys.UserId + "_PVPReputationRecord"; }
    }

    public void Record(int change)
    {
        PlayerPrefs.SetInt(Key, PlayerPrefs.GetInt(Key, 0) + change);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sends the changes kept ("PostReputation") and forgets them.
    /// </summary>
    public void PostRecord()
    {
        int change = PlayerPrefs.GetInt(Key, 0);
        if (change == 0)
        {
            return;
        }
        MonoSingleton<Client>.inst.RequestWithoutMask("PostReputation", change);
        PlayerPrefs.DeleteKey(Key);
        PlayerPrefs.Save();
    }
}
