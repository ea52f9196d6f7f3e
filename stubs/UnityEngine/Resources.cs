// Stand-in for UnityEngine.Resources and the asset types it returns, loaded from 001_XLua/Resources (copied next to the build).
// A "<path>.prefab" file is a JSON description of a GameObject hierarchy; text files give TextAssets; art and audio are
// blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { Resize(width, height); }
        public bool Resize(int w, int h) { this.width = w; this.height = h; pixels = new Color[Math.Max(0, w * h)]; return true; }
        /// <summary>
        /// Out-of-range coordinates throw here, because x and y index the flat array directly. For
        /// example, (1,1) on a 2x2 texture is index 1*2+1 = 3. Unity instead clamps or repeats them
        /// by the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
        public void Apply() { }
        /// <summary>
        /// Unity decodes PNG or JPG data and resizes the texture to fit the image. This stub only
        /// reports whether any bytes were given, and it leaves the size and pixels unchanged.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        /// <summary>Placeholder encoding: a header and the raw pixels; enough for code that sends or stores the bytes.</summary>
        public byte[] EncodeToJPG() { return Encode("JPG"); }
        /// <summary>
        /// The quality argument is ignored here, whereas Unity uses it to set the JPG compression.
        /// </summary>
        public byte[] EncodeToJPG(int quality) { return Encode("JPG"); }
        public byte[] EncodeToPNG() { return Encode("PNG"); }
        byte[] Encode(string kind)
        {
            List<byte> b = new List<byte>(System.Text.Encoding.ASCII.GetBytes(kind + width + "x" + height));
            foreach (Color32 c in pixels) { b.Add(c.r); b.Add(c.g); b.Add(c.b); b.Add(c.a); }
            return b.ToArray();
        }
    }
    public class AudioClip : Object { public float length; }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".lua", ".html", ".yaml" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(Engine.ResourcesPath, Path.GetDirectoryName(path) ?? "");
            string stem = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, stem + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != stem) continue;
                Object o;
                if (!cache.TryGetValue(file, out o) || !o)
                {
                    o = LoadFile(file);
                    if (o == null) continue;
                    o.name = stem;
                    cache[file] = o;
                }
                if (type.IsInstanceOfType(o)) return o;
                if (o is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)o).GetComponent(type);
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> r = new List<T>();
            string dir = Path.Combine(Engine.ResourcesPath, path);
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir))
                {
                    T o = Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(file)));
                    if (o != null && !r.Contains(o)) r.Add(o);
                }
            return r.ToArray();
        }

        /// <summary>
        /// Nothing is freed: loaded assets stay in the cache and the returned operation is already
        /// done, whereas Unity unloads assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
        /// <summary>
        /// Empty in this stub, whereas Unity releases the asset from memory. Here it stays cached,
        /// and Load keeps returning the same object.
        /// </summary>
        public static void UnloadAsset(Object o) { }

        static Object LoadFile(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".prefab") return Prefab.Build(File.ReadAllText(file));
            if (Array.IndexOf(TextExtensions, ext) >= 0) return new TextAsset(File.ReadAllBytes(file));
            // Every image loads as a blank 2x2 texture whatever its real size or content, unlike
            // Unity, which imports the actual pixels.
            if (ext == ".png" || ext == ".jpg" || ext == ".tga") return new Texture2D(2, 2);
            // Clips carry no samples and keep a length of 0, whereas Unity reports the clip's real
            // duration.
            if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") return new AudioClip();
            if (ext == ".anim") return new AnimationClip();
            if (ext == ".mat") return new Material((Shader)null);
            return null;
        }
    }

    /// <summary>
    /// A prefab description: {"name", "tag", "layer", "active", "position":[x,y,z], "rotation":[x,y,z] (Euler),
    /// "scale":[x,y,z], "components":["Type" or {"type":"Type","fields":{"field":value}}], "children":[...]}.
    /// A field value "@a/b" refers to the object at that path under the prefab's root (its component of the field's type).
    /// </summary>
    static class Prefab
    {
        internal static GameObject Build(string json)
        {
            bool was = Engine.buildingAsset;
            Engine.buildingAsset = true;
            List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    GameObject root = Node(doc.RootElement, null, fields);
                    foreach (KeyValuePair<Component, JsonElement> p in fields)
                        foreach (JsonProperty f in p.Value.EnumerateObject()) SetField(p.Key, root, f.Name, f.Value);
                    return root;
                }
            }
            finally { Engine.buildingAsset = was; }
        }

        static GameObject Node(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
        {
            JsonElement v;
            GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject");
            if (parent != null) go.transform.SetParent(parent, false);
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
            if (e.TryGetProperty("active", out v)) go.activeSelfFlag = v.GetBoolean();
            if (e.TryGetProperty("position", out v)) go.transform.localPosition = Vec(v);
            if (e.TryGetProperty("rotation", out v)) go.transform.localEulerAngles = Vec(v);
            if (e.TryGetProperty("scale", out v)) go.transform.localScale = Vec(v);
            if (e.TryGetProperty("components", out v))
                foreach (JsonElement c in v.EnumerateArray())
                {
                    string typeName = c.ValueKind == JsonValueKind.String ? c.GetString() : c.GetProperty("type").GetString();
                    Type t = FindType(typeName);
                    if (t == null) { Debug.LogError("Prefab component type not found: " + typeName); continue; }
                    Component comp = go.AddComponent(t);
                    JsonElement f;
                    if (c.ValueKind == JsonValueKind.Object && c.TryGetProperty("fields", out f))
                        fields.Add(new KeyValuePair<Component, JsonElement>(comp, f));
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement c in v.EnumerateArray()) Node(c, go.transform, fields);
            return go;
        }

        internal static Type FindType(string name)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name);
                if (t != null) return t;
            }
            return null;
        }

        static Vector3 Vec(JsonElement e)
        {
            float[] f = new float[3];
            int i = 0;
            foreach (JsonElement x in e.EnumerateArray()) if (i < 3) f[i++] = x.GetSingle();
            return new Vector3(f[0], f[1], f[2]);
        }

        static void SetField(Component comp, GameObject root, string name, JsonElement value)
        {
            System.Reflection.FieldInfo fi = null;
            for (Type t = comp.GetType(); t != null && fi == null; t = t.BaseType)
                fi = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                                      | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (fi == null) { Debug.LogError("Prefab field not found: " + comp.GetType().Name + "." + name); return; }
            fi.SetValue(comp, Convert(fi.FieldType, value, root));
        }

        static object Convert(Type type, JsonElement v, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("@"))
            {
                string path = v.GetString().Substring(1);
                Transform t = path.Length == 0 ? root.transform : root.transform.Find(path);
                if (t == null) return null;
                if (type == typeof(GameObject)) return t.gameObject;
                return t.gameObject.GetComponent(type);
            }
            if (type == typeof(Vector3)) return Vec(v);
            if (type == typeof(Vector2)) { Vector3 x = Vec(v); return new Vector2(x.x, x.y); }
            if (type.IsEnum) return Enum.Parse(type, v.GetString());
            if (type.IsArray)
            {
                List<object> items = new List<object>();
                foreach (JsonElement x in v.EnumerateArray()) items.Add(Convert(type.GetElementType(), x, root));
                Array a = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            // Serializable classes fill their public fields, as Unity's serializer does.
            return JsonSerializer.Deserialize(v.GetRawText(), type, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
