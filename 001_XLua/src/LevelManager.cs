/// <summary>
/// Remembers the level (scene script) that is running.
/// </summary>
public static class LevelManager
{
    public static string CurrentLevel { get; private set; }

    public static void SetCurrentLevel(string levelName)
    {
        CurrentLevel = levelName;
    }
}
