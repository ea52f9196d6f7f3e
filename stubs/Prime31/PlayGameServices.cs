// Stand-in for Prime31's Google Play Game Services plugin (PlayGameServices, GPGManager): a local sign-in service.
// The player of this device signs in when asked; silent sign-in succeeds once the player has signed in before
// on this device (remembered in PlayerPrefs), as the real service does after the first consent.
using System;
using UnityEngine;

namespace Prime31
{
    public enum GPGToastPlacement
    {
        Top,
        Bottom,
        Center
    }

    public class GPGPlayerInfo
    {
        public string playerId;
    }

    public static class GPGManager
    {
        public static event Action<string> authenticationSucceededEvent;
        public static event Action<string> authenticationFailedEvent;

        internal static void SignedIn(string playerId)
        {
            if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
        }

        internal static void SignInFailed(string error)
        {
            if (authenticationFailedEvent != null) authenticationFailedEvent(error);
        }
    }

    public static class PlayGameServices
    {
        const string ConsentKey = "Prime31.GPG.SignedInBefore";
        static GPGPlayerInfo player;

        public static void enableDebugLog(bool shouldEnable) { }

        /// <summary>Signs in without asking when the player consented on this device before; else reports a failure.</summary>
        public static void attemptSilentAuthentication()
        {
            if (PlayerPrefs.GetInt(ConsentKey, 0) == 1) authenticate();
            else GPGManager.SignInFailed("silent sign-in needs a first interactive sign-in");
        }

        /// <summary>The interactive sign-in: the player of this device accepts.</summary>
        public static void authenticate()
        {
            string device = SystemInfo.deviceUniqueIdentifier;
            player = new GPGPlayerInfo { playerId = "g" + device.Substring(0, 20) };
            PlayerPrefs.SetInt(ConsentKey, 1);
            GPGManager.SignedIn(player.playerId);
        }

        public static bool isSignedIn() { return player != null; }

        public static void signOut() { player = null; }

        public static GPGPlayerInfo getLocalPlayerInfo() { return player ?? new GPGPlayerInfo(); }

        public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset) { }

        public static void setAchievementToastSettings(GPGToastPlacement placement, int offset) { }

        public static void showAchievements() { }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { }

        public static void showLeaderboards() { }
    }
}
