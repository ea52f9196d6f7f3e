// The host's part in Lua flight tuning (--lua-flight [file]): it puts the game's FlyParamsEdiorHelper on the player's
// plane with a Lua flight script (the file, or the config's luaScript_FlyArgsSetter), as a developer does in the
// editor, and prints the plane's parameters before and after the helper applies the script.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class LuaFlight
    {
        public static void Apply(string scriptFile)
        {
            FlyController plane = UnityEngine.Object.FindObjectOfType<FlyController>();
            TextAsset script = scriptFile == null ? Resources.Load<TextAsset>("Config/luaScript_FlyArgsSetter") : new TextAsset(File.ReadAllText(scriptFile));
            FlyParamsEdiorHelper helper = Scenes.Place<FlyParamsEdiorHelper>("FlyParamsEditor", h =>
            {
                h.flyController = plane;
                h.lua_FlyArgsSetter = script;
            });
            Print("before", plane);
            helper.ApplyDynamicArgs();
            Print("after", plane);
        }

        static void Print(string when, FlyController plane)
        {
            FlyParams p = plane.flyParams;
            Console.WriteLine(string.Format("[host] flight parameters {0} the Lua script: agility {1}, planeSpeed {2}, planeMinSpeed {3}, planeMaxSpeed {4}, sensitivity {5}",
                when, plane.agility, p.planeSpeed, p.planeMinSpeed, p.planeMaxSpeed, p.sensitivity));
        }
    }
}
