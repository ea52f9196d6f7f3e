// The host's scene table: what each scene of the game holds, as Unity would load it.
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            Engine.Scenes["Level0"] = Level0;
        }

        /// <summary>Creates a component on an inactive object, lets the caller fill its scene references, then activates it (Awake runs).</summary>
        public static T Place<T>(string name, System.Action<T> fill) where T : Component
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            T c = go.AddComponent<T>();
            if (fill != null) fill(c);
            go.SetActive(true);
            return c;
        }

        static void Level0()
        {
            NguiRootContext view = new GameObject("View").AddComponent<NguiRootContext>();
            Place<global::Level0>("Level0", l => l.View = view);
        }
    }
}
