/*
 * A lazily created singleton that keeps reports as a JSON array of sender and time objects in one
 * PlayerPrefs string. Each report reads the whole list, appends, serializes everything again and
 * saves. Each IsBadnessChat call deserializes the list again and compares sender and timestamp
 * exactly, so its cost grows with the number of reports.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The chat messages the player reported, known by sender and time. They are kept in PlayerPrefs, so a
/// reported message stays hidden in later runs; ChatHistoryMgr leaves them out of the saved history.
/// </summary>
public class ChatManager
{
    private const string REPORT_KEY = "ReportBadnessMsg";

    private static ChatManager _inst = null;
    public static ChatManager Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new ChatManager();
            }
            return _inst;
        }
    }

    public void ReportBadnessChat(string sender, string msgTimestamp)
    {
        List<ReportBadnessMsg> reports = LoadReports();
        // Duplicates are not checked, so reporting the same message twice stores two entries.
        // IsBadnessChat still answers the same.
        reports.Add(new ReportBadnessMsg(sender, msgTimestamp));

        List<object> list = new List<object>();
        foreach (ReportBadnessMsg report in reports)
        {
            list.Add(new Dictionary<string, string>() { { "sender", report.sender }, { "time", report.msgTimestamp } });
        }
        PlayerPrefs.SetString(REPORT_KEY, Json.Serialize(list));
        // Save writes the preferences to disk at once instead of waiting for the application to
        // quit.
        PlayerPrefs.Save();
    }

    public bool IsBadnessChat(string sender, string time)
    {
        foreach (ReportBadnessMsg report in LoadReports())
        {
            if (report.sender == sender && report.msgTimestamp == time)
            {
                return true;
            }
        }
        return false;
    }

    List<ReportBadnessMsg> LoadReports()
    {
        List<ReportBadnessMsg> reports = new List<ReportBadnessMsg>();
        // The "[]" default gives an empty list when nothing has been stored. Text that is not a
        // JSON array makes list null, which counts as no reports.
        List<object> list = Json.Deserialize(PlayerPrefs.GetString(REPORT_KEY, "[]")) as List<object>;
        if (list != null)
        {
            foreach (object obj in list)
            {
                Dictionary<string, object> report = obj as Dictionary<string, object>;
                if (report != null)
                {
                    // A value that is not a string becomes null here and matches no string sender.
                    reports.Add(new ReportBadnessMsg(report["sender"] as string, report["time"] as string));
                }
            }
        }
        return reports;
    }
}
