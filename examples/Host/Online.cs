// The online match as the game's menu (not in the files) starts it once the main menu (Level2) is up: the Photon cloud
// stand-in runs on each region's address (ServerSettings) unless --photon-stopped is given, PvP mode with 1v1 (or
// --2v2) is chosen, and PhotonMatchingManager.ConnectToServer(true) looks for a room.
using System;
using UnityEngine;

namespace Host
{
    public static class Online
    {
        public const int Port = 5055;

        public static void StartMatchInMainMenu(string[] args)
        {
            Action build = Engine.Scenes["Level2"];
            bool started = false;
            Engine.Scenes["Level2"] = () =>
            {
                build();
                if (!started) StartMatch(args);
                started = true;
            };
        }

        static void StartMatch(string[] args)
        {
            if (Array.IndexOf(args, "--photon-stopped") < 0)
            {
                StartCloud();
            }
            BeforeGameInfo info = MonoSingleton<BeforeGameInfo>.inst;
            info.PvpMode = true;
            info.GameMode = Array.IndexOf(args, "--2v2") >= 0 ? GameModes.PHOTON_VER_2V2 : GameModes.PHOTON_VER_1V1;
            Console.WriteLine("[host] PvP " + info.GameMode + (LoopbackCloud.Find(ServerSettings.FindServerAddressForRegion(0)) == null ? ", Photon server stopped" : ""));
            MonoSingleton<PhotonMatchingManager>.inst.ConnectToServer(true);
        }

        /// <summary>The Photon server of each region, the American one nearer (40 ms) than the Chinese one (150 ms).</summary>
        public static void StartCloud()
        {
            LoopbackCloud.Start(ServerSettings.FindServerAddressForRegion(CloudServerRegion.American), Port, 40);
            LoopbackCloud.Start(ServerSettings.FindServerAddressForRegion(CloudServerRegion.China), Port, 150);
        }
    }
}
