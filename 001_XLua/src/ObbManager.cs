using System.Collections;

/// <summary>
/// Expansion files (OBB) are fetched only by the Android store build; this build ships all its
/// content, so there is nothing to download.
/// </summary>
public static class ObbManager
{
    public static IEnumerator DownloadOBB()
    {
        yield break;
    }
}
