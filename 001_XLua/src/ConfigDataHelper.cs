using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the game's config files by name: the text of Resources/Config/&lt;name&gt;, or null when
/// there is none.
/// </summary>
public static class ConfigDataHelper
{
    private static readonly List<Action> releases = new List<Action>();

    internal static void OnConfigCreated(Action release)
    {
        releases.Add(release);
    }

    /// <summary>
    /// Releases every loaded table; each loads again from the config files on its next use.
    /// </summary>
    public static void ReloadAllConfig()
    {
        foreach (Action release in releases)
        {
            release();
        }
        releases.Clear();
    }

    public static string ReadFileContent(string fileName)
    {
        TextAsset asset = Resources.Load<TextAsset>("Config/" + fileName);
        if (asset == null)
        {
            MyDebug.Debug.LogError(fileName + " not exit");
            return null;
        }
        return asset.text;
    }

    /// <summary>
    /// Reads a JSON config file into T: public fields and properties by name, enums by name, numbers in the
    /// invariant form JSON uses.
    /// </summary>
    public static T ReadJson<T>(string fileName)
    {
        string content = ReadFileContent(fileName);
        return content == null ? default(T) : System.Text.Json.JsonSerializer.Deserialize<T>(content, JsonOptions());
    }

    /// <summary>
    /// Fills the public fields of a table object from the same-named members of the JSON object in the config
    /// file; fields the file does not name keep their values.
    /// </summary>
    public static void ReadJsonInto(object table, string fileName)
    {
        string content = ReadFileContent(fileName);
        if (content == null)
        {
            return;
        }
        System.Text.Json.JsonSerializerOptions options = JsonOptions();
        using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(content, new System.Text.Json.JsonDocumentOptions { CommentHandling = System.Text.Json.JsonCommentHandling.Skip }))
        {
            foreach (System.Text.Json.JsonProperty member in doc.RootElement.EnumerateObject())
            {
                System.Reflection.FieldInfo field = table.GetType().GetField(member.Name);
                if (field == null)
                {
                    MyDebug.Debug.LogError(fileName + ": unknown entry " + member.Name);
                    continue;
                }
                field.SetValue(table, System.Text.Json.JsonSerializer.Deserialize(member.Value.GetRawText(), field.FieldType, options));
            }
        }
    }

    static System.Text.Json.JsonSerializerOptions JsonOptions()
    {
        System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
        {
            IncludeFields = true,
            ReadCommentHandling = System.Text.Json.JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };
        options.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());
        return options;
    }
}
