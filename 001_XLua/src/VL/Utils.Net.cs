using System.Reflection;
using System.Text.Json;

namespace VL
{
    public static partial class Utils
    {
        static readonly JsonSerializerOptions netOptions = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>The object's public fields and properties as a string to send over the network (JSON).</summary>
        public static string NetToString(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), netOptions);
        }

        /// <summary>Sets the object's public fields and properties from a string made by NetToString.</summary>
        public static void NetStringConstruct(object obj, string str)
        {
            using (JsonDocument doc = JsonDocument.Parse(str))
            {
                foreach (JsonProperty member in doc.RootElement.EnumerateObject())
                {
                    FieldInfo field = obj.GetType().GetField(member.Name);
                    PropertyInfo property = obj.GetType().GetProperty(member.Name);
                    if (field != null)
                    {
                        field.SetValue(obj, JsonSerializer.Deserialize(member.Value.GetRawText(), field.FieldType, netOptions));
                    }
                    else if (property != null && property.CanWrite)
                    {
                        property.SetValue(obj, JsonSerializer.Deserialize(member.Value.GetRawText(), property.PropertyType, netOptions));
                    }
                }
            }
        }

        /// <summary>Whether units tagged so are on opposite sides ("Enemy" and "Friend").</summary>
        public static bool IsEnemyTag(string damagerTag, string targetTag, GameModes gameMode)
        {
            return (damagerTag == "Enemy" && targetTag == "Friend") || (damagerTag == "Friend" && targetTag == "Enemy");
        }
    }
}
