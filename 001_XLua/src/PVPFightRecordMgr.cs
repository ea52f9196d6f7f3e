using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The record of the PVP fight being played, kept in PlayerPrefs (per user) until it is posted, so a
/// fight left by closing the game is still reported; and what happened to the device meanwhile.
/// </summary>
public class PVPFightRecordMgr
{
    private static PVPFightRecordMgr _inst;

    private string ip;
    private int ipFrame = -1;

    public static PVPFightRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new PVPFightRecordMgr();
            }
            return _inst;
        }
    }

    /// <summary>
    /// The device's address changed during the fight, so a lost connection counts as leaving.
    /// </summary>
    public bool MyDeviceIpChanged { get; set; }

    /// <summary>
    /// The game is being closed.
    /// </summary>
    public bool IsExitGame { get; set; }

    /// <summary>
    /// This fight's record has been posted.
    /// </summary>
    public bool IsPost { get; set; }

    private static string Key
    {
        get { return Identifys.UserId + "_PVPFightRecord"; }
    }

    /// <summary>
    /// The device's network address (read once a frame).
    /// </summary>
    public string getIp()
    {
        if (ipFrame != Time.frameCount)
        {
            ipFrame = Time.frameCount;
            ip = Network.player.ipAddress;
        }
        return ip;
    }

    public void Record(PVPFightRecord record)
    {
        Dictionary<string, object> saved = new Dictionary<string, object>();
        saved["myScore"] = record.myScore;
        saved["enemyScore"] = record.enemyScore;
        saved["isEscape"] = record.isEscape;
        saved["isNetBreak"] = record.isNetBreak;
        saved["isWin"] = record.isWin;
        saved["reputation"] = record.reputation;
        PlayerPrefs.SetString(Key, Json.Serialize(saved));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The record kept, or null.
    /// </summary>
    public PVPFightRecord GetRecord()
    {
        Dictionary<string, object> saved = Json.Deserialize(PlayerPrefs.GetString(Key, "")) as Dictionary<string, object>;
        if (saved == null)
        {
            return null;
        }
        return new PVPFightRecord(Convert.ToInt32(saved["myScore"]), Convert.ToInt32(saved["enemyScore"]), (bool)saved["isEscape"],
            (bool)saved["isNetBreak"], (bool)saved["isWin"], Convert.ToInt32(saved["reputation"]));
    }
}
