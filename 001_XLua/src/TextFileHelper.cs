using System.IO;
using System.Text;

/// <summary>
/// Reads and writes a whole text file (UTF-8).
/// </summary>
public static class TextFileHelper
{
    /// <summary>
    /// Returns an empty string when the file does not exist yet.
    /// </summary>
    public static string ReadTextFromFile(string path)
    {
        if (!File.Exists(path))
        {
            return string.Empty;
        }
        return File.ReadAllText(path, Encoding.UTF8);
    }

    public static void SaveTextToFile(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text, new UTF8Encoding(false));
    }
}
