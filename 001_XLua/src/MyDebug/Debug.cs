/*
 * Routes the game's logging through one static class; each member passes its argument straight to
 * the matching UnityEngine.Debug call, so console output and the debug-build flag are Unity's own.
 */
namespace MyDebug
{
    /// <summary>
    /// The game's logger: forwards to Unity's console.
    /// </summary>
    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return UnityEngine.Debug.isDebugBuild; }
        }

        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
