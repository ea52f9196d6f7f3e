// Stand-ins for Unity's services: Time (advanced by the host's frames), Input (values set by the host or a test),
// Screen, SystemInfo, QualitySettings, Caching, Debug (to the console), Application and PlayerPrefs (kept in a file).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float timeScaleValue = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// No smoothing: Unity averages recent frame times, while this returns the last deltaTime
        /// as is.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// fixedTime just mirrors time here. Unity advances it in steps of fixedDeltaTime, so there
        /// it can lag time by up to one step.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float maximumDeltaTime = 0.333f;
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get { return timeScaleValue; } set { timeScaleValue = Math.Max(0f, value); } }
        static float levelLoadTime;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // This advances by the host's dt, not the wall clock as in Unity. So it stands still
            // while the host pauses, and after a Reset it always equals unscaledTime.
            realtimeSinceStartup += dt;
            // maximumDeltaTime is never applied here, so one long frame passes through whole: dt
            // 1.0 at timeScale 1 gives deltaTime 1.0. Unity caps deltaTime at maximumDeltaTime.
            deltaTime = dt * timeScaleValue;
            time += deltaTime;
        }
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = levelLoadTime = 0f;
            frameCount = 0; timeScaleValue = 1f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    /// <summary>Holds the input state; the host's scripted input or a test sets it.</summary>
    public static class Input
    {
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static bool multiTouchEnabled = true;
        public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int i) { return touches[i]; }
        public static void ResetInputAxes() { }
        internal static void Reset()
        {
            acceleration = Vector3.zero; mousePosition = Vector3.zero; touches = new Touch[0];
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 160f;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
        public static bool fullScreen = true;
        /// <summary>
        /// The change takes effect at once here, whereas Unity applies a new resolution at the end
        /// of the frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }


    public static class SystemInfo
    {
        static string id;
        /// <summary>A stable 32-hex id of this machine (not the all-zero placeholder).</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    string seed = "device:" + Environment.MachineName;
                    try { if (File.Exists("/etc/machine-id")) seed += File.ReadAllText("/etc/machine-id").Trim(); } catch (IOException) { }
                    using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
                        id = BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(seed))).Replace("-", "").ToLowerInvariant();
                }
                return id;
            }
        }
        public static string deviceModel = "StandIn";
        public static string deviceName = Environment.MachineName;
        public static string operatingSystem = Environment.OSVersion.ToString();
        public static int systemMemorySize = 4096;
        public static int processorCount = Environment.ProcessorCount;
        public static string graphicsDeviceName = "StandIn";
    }

    public static class QualitySettings
    {
        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int level = 3;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int i) { level = i; }
        public static void SetQualityLevel(int i, bool applyExpensiveChanges) { level = i; }
        public static int antiAliasing, vSyncCount;
    }

    public static class Caching
    {
        /// <summary>Clears the download cache folder under persistentDataPath.</summary>
        public static bool CleanCache()
        {
            string dir = Path.Combine(Application.persistentDataPath, "Cache");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            return true;
        }
        /// <summary>
        /// This always reports nothing cached, unlike Unity, which checks its cache for that url
        /// and version.
        /// </summary>
        public static bool IsVersionCached(string url, int version) { return false; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild = true;
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }
        public static void LogException(Exception e, Object context) { Write(LogType.Exception, e); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float duration) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
        public static void Break() { }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.WriteLine(prefix + text);
            // Only exceptions pass a stack trace to listeners here, while Unity can supply one for
            // other log types too.
            Application.RaiseLog(text, type == LogType.Exception ? ((Exception)message).StackTrace ?? "" : "", type);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string text, string stack, LogType type) { if (logMessageReceived != null) logMessageReceived(text, stack, type); }

        public static int targetFrameRate = -1;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
        public static bool runInBackground;
        /// <summary>
        /// Fixed to LinuxPlayer whatever OS the host runs on, where Unity reports the actual
        /// platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        /// <summary>The stand-in is no genuine build: the check is available and always fails.</summary>
        public static bool genuineCheckAvailable { get { return true; } }
        public static bool genuine { get { return false; } }
        public static string version = "1.0";
        public static string bundleIdentifier = "com.example.game";
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(Engine.PersistentDataPath); return Engine.PersistentDataPath; }
        }
        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "Cache"); } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string loadedLevelName { get { return Engine.loadedLevelName; } }
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static bool isLoadingLevel { get { return false; } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name, false, false); }
        public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, false, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestLoad(name, true, true); }
        /// <summary>Ends the host's frame loop at the end of this frame.</summary>
        public static void Quit() { Engine.Quit(); }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        /// <summary>
        /// Writes no file, unlike Unity, which saves a screenshot to the given path.
        /// </summary>
        public static void CaptureScreenshot(string file) { }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.txt, one "type key value" line per entry (escaped).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                // When persistentDataPath changes, the entries are reread from the new file and
                // unsaved changes to the old ones are dropped. Unity's preference store does not
                // follow persistentDataPath.
                if (values == null || loadedFrom != FilePath) Reload();
                return values;
            }
        }

        internal static void Reload()
        {
            values = new Dictionary<string, object>();
            loadedFrom = FilePath;
            if (!File.Exists(loadedFrom)) return;
            foreach (string line in File.ReadAllLines(loadedFrom))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "i") values[key] = int.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
                else if (p[0] == "f") values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
                else values[key] = v;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s)
        {
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
                else b.Append(s[i]);
            }
            return b.ToString();
        }

        /// <summary>
        /// Only this method writes the file, so changes made without calling Save are lost when the
        /// process ends. Unity also writes them when the application quits.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in Values)
            {
                string t = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string v = p.Value is float ? ((float)p.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture)
                    : Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture);
                lines.Add(t + "\t" + Escape(p.Key) + "\t" + Escape(v));
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void SetInt(string key, int v) { Values[key] = v; }
        public static void SetFloat(string key, float v) { Values[key] = v; }
        public static void SetString(string key, string v) { Values[key] = v; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int d) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : d; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float d) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : d; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string d) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : d; }
    }
}
