/// <summary>
/// Time spans as the UI writes them.
/// </summary>
public static class TimeFormatter
{
    public enum TimeUnitType
    {
        /// <summary>
        /// Hours, minutes and seconds: 01:02:05.
        /// </summary>
        t1
    }

    /// <summary>
    /// The time until the PvP bonus package resets (below zero shows as zero).
    /// </summary>
    public static string FormatTimeForPvpBounds(double seconds, TimeUnitType type)
    {
        return UIDataUtils.ConvertToTime(seconds);
    }
}
