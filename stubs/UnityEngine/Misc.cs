// Stand-ins for Unity's attributes, WWW (plain HTTP through HttpClient), the legacy networking RPC attribute and
// AndroidJavaObject/AndroidJavaClass, which hold what they are given: there is no JVM.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    /// <summary>
    /// The height is dropped in this stub, unlike Unity, which keeps it in a public height field.
    /// </summary>
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t2) { m_Type0 = t; m_Type1 = t2; }
        public RequireComponent(Type t, Type t2, Type t3) { m_Type0 = t; m_Type1 = t2; m_Type2 = t3; }
    }
    /// <summary>Marks a method callable by a remote peer (Unity 4's legacy networking; Photon uses it too).</summary>
    [AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }

    /// <summary>An HTTP request that runs in the background; isDone turns true when the answer (or the error) is in.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly System.Threading.Tasks.Task task;
        byte[] result;
        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1, unlike Unity, which reports the fraction downloaded
        /// so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public Dictionary<string, string> responseHeaders { get; private set; }

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            responseHeaders = new Dictionary<string, string>();
            task = Send(url, postData, headers);
            lock (pending) pending.Add(task);
        }

        static readonly List<System.Threading.Tasks.Task> pending = new List<System.Threading.Tasks.Task>();

        /// <summary>While a request is in flight a frame lasts as long as a player's frame (or until an answer is in),
        /// so frames do not race past the network as they would when run back to back.</summary>
        internal static void WaitForAnswers(TimeSpan frame)
        {
            System.Threading.Tasks.Task[] inFlight;
            lock (pending)
            {
                pending.RemoveAll(t => t.IsCompleted);
                inFlight = pending.ToArray();
            }
            if (inFlight.Length > 0) System.Threading.Tasks.Task.WaitAny(inFlight, frame);
        }

        async System.Threading.Tasks.Task Send(string u, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, u);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null) foreach (KeyValuePair<string, string> h in headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false);
                result = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                // Only the response's own headers are copied, so content headers such as
                // Content-Type and Content-Length never appear, unlike Unity, where they are
                // included.
                foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }

        public string text { get { return result == null ? "" : System.Text.Encoding.UTF8.GetString(result); } }
        public byte[] bytes { get { return result ?? new byte[0]; } }
        /// <summary>
        /// This always returns a fresh blank 2×2 texture and never decodes the downloaded bytes,
        /// unlike Unity, which builds the texture from the image data.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        public void AddField(string name, string value) { fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value ?? "")); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
        public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }

    /// <summary>No JVM here: an object holds the fields set on it; calls return the default of their type.</summary>
    public partial class AndroidJavaObject : IDisposable
    {
        protected readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        public readonly string className;
        public readonly object[] constructorArgs;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; constructorArgs = args; }
        public void Call(string method, params object[] args) { }
        public T Call<T>(string method, params object[] args) { return default(T); }
        public void CallStatic(string method, params object[] args) { }
        public T CallStatic<T>(string method, params object[] args) { return default(T); }
        public T Get<T>(string field) { object v; return fields.TryGetValue(field, out v) ? (T)v : default(T); }
        public void Set<T>(string field, T value) { fields[field] = value; }
        /// <summary>
        /// Static fields share the same per-object dictionary as instance fields, so a value set on
        /// one object is not seen through another object of the same Java class, as it would be on
        /// a real JVM.
        /// </summary>
        public T GetStatic<T>(string field) { return Get<T>(field); }
        public void SetStatic<T>(string field, T value) { Set(field, value); }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
