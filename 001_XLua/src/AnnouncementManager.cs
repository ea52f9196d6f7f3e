/// <summary>
/// The announcement the server sends at login, shown once on entering the main menu.
/// </summary>
public class AnnouncementManager : Singleton<AnnouncementManager>
{
    public bool ShowAnnouncement { get; set; }

    public string AnnouncementText { get; private set; }

    public void SetAnnouncement(object text)
    {
        AnnouncementText = (string)text;
        ShowAnnouncement = !string.IsNullOrEmpty(AnnouncementText);
    }
}
