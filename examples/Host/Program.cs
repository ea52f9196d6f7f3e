// The host: does Unity's part. It loads a scene by name (first argument, default Level0), then runs frames until
// Application.Quit or the frame limit (--frames N), printing what the scripts log and each scene it loads. It runs
// the game server stand-in meanwhile. --lua-flight [file] applies a Lua flight script to the player's plane after the
// first frame. pvp starts an online match in the main menu (Online.cs). Level4 <mode> <mission> plays a mission
// (Mission.cs; up to 30000 frames unless --frames is given). --store opens the main menu's store, prints its rows and
// taps each kind of row (Shopper.cs). --chat [text] chats on the main
// menu (ChatPage.cs). A Level1 run with none of these looks at the menu plane and double-taps the close-up area (Viewer.cs).
using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string scene = args.Length > 0 && !args[0].StartsWith("--") && args[0] != "pvp" ? args[0] : "Level0";
            int frames = 3000;
            int i = Array.IndexOf(args, "--frames");
            if (i >= 0 && i + 1 < args.Length) frames = int.Parse(args[i + 1]);

            Scenes.Register();
            foreach (string name in new System.Collections.Generic.List<string>(Engine.Scenes.Keys))
            {
                Action build = Engine.Scenes[name];
                Engine.Scenes[name] = () => { Console.WriteLine("[host] scene " + name); build(); };
            }
            // The game server stand-in, at the port of the configured server URL (GameConfig.json or GAME_SERVER_URL).
            // This device's player is a returning one (tutorial done) unless --new-player is given.
            GameServer.LocalGameServer server = new GameServer.LocalGameServer(
                new Uri(MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.URL).Port, Engine.ResourcesPath);
            if (Array.IndexOf(args, "--new-player") < 0)
            {
                server.GetAccount(Identifys.UserId).Profile["TutorialStage"] = "[0]";
                server.GetAccount(Identifys.UserId).Profile["OwnerPlanes"] = "[\"F-16\", \"Su-27\"]";
                server.GetAccount(Identifys.UserId).Profile["MissileGr"] =
                    "{\"Missile\": {\"active\": \"STDM\", \"amount\": {}}, \"MissileGr\": {\"active\": \"STGM\", \"amount\": {}}}";
            }
            bool pvp = Array.IndexOf(args, "pvp") >= 0, store = Array.IndexOf(args, "--store") >= 0;
            if (pvp) Online.StartMatchInMainMenu(args);
            if (store) Shopper.Shop(server.GetAccount(Identifys.UserId));
            bool mission = scene == "Level4" && Mission.Setup(args);
            if (mission && i < 0) frames = 30000;
            int chat = Array.IndexOf(args, "--chat");
            if (chat >= 0) ChatPage.Setup(server, chat + 1 < args.Length && !args[chat + 1].StartsWith("--") ? args[chat + 1] : "Hello");
            if (scene == "Level1" && !pvp && !store && chat < 0) Viewer.View();
            Application.LoadLevel(scene);
            if (scene == "Level4" && !mission) Battle.Fight();
            int lua = Array.IndexOf(args, "--lua-flight");
            if (lua >= 0)
            {
                Engine.Frame();
                frames--;
                LuaFlight.Apply(lua + 1 < args.Length && !args[lua + 1].StartsWith("--") ? args[lua + 1] : null);
            }
            int ran = Engine.Run(frames);
            // A run ended by its frame limit closes the game as the player would (Application.Quit already did).
            if (!Engine.QuitRequested) Engine.Close();
            server.Dispose();
            Console.WriteLine(string.Format("[host] {0} frames, {1:F2} s of game time, scene {2}{3}", ran, Time.time,
                Application.loadedLevelName, Engine.QuitRequested ? ", quit by Application.Quit" : ""));
            Console.WriteLine("[host] PlayerPrefs Version = " + PlayerPrefs.GetString("Version"));
            return 0;
        }
    }
}
