// Stand-in for the Unity player loop: the host (or a test) registers scenes by name, loads one, and runs frames.
// Awake when a component is added, OnEnable, Start before the first Update, FixedUpdate/Update/LateUpdate,
// coroutines, Invoke, deferred Destroy with OnDisable/OnDestroy, scene loading and Application.Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scene builders by name: each creates the objects that scene holds.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Seconds of game time each frame advances.</summary>
        public static float FrameInterval = 1f / 30f;
        public static bool QuitRequested { get; private set; }
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PersistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
            ?? System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");

        internal static bool buildingAsset;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<SceneLoad> pendingLoads = new List<SceneLoad>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal static string loadedLevelName = "";
        internal static int loadedLevel;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at, rate; }
        class SceneLoad { public string name; public bool additive, sync; public AsyncOperation op; public int frames; }

        /// <summary>Destroys every object and clears time, input and pending work: a fresh process, for tests.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parentTransform == null) DestroyNow(go, false);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); pendingLoads.Clear();
            QuitRequested = false;
            Triggers.Reset();
            loadedLevelName = ""; loadedLevel = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Loads a scene at once: destroys every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void LoadScene(string name) { LoadScene(name, false); }

        static void LoadScene(string name, bool additive)
        {
            Action build;
            if (!Scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive)
            {
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parentTransform == null && !go.persistent && !go.isAsset) DestroyNow(go, true);
                loadedLevelName = name;
                // The build index here is the scene's position among the keys of Scenes, not an
                // entry in Unity's build settings.
                loadedLevel = Scenes.Keys.ToList().IndexOf(name);
                Time.LevelLoaded();
            }
            build();
            if (!additive)
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (Live(b) && b.gameObject.activeInHierarchy) CallMessage(b, "OnLevelWasLoaded", loadedLevel, false);
        }

        internal static AsyncOperation RequestLoad(string name, bool additive, bool async)
        {
            SceneLoad l = new SceneLoad { name = name, additive = additive, op = new AsyncOperation() };
            l.sync = !async;
            pendingLoads.Add(l);
            return l.op;
        }

        internal static void Quit() { QuitRequested = true; }

        /// <summary>Runs frames until Application.Quit or the frame limit; returns the number of frames run.</summary>
        public static int Run(int maxFrames)
        {
            int n = 0;
            while (!QuitRequested && n < maxFrames) { Frame(); n++; }
            return n;
        }

        /// <summary>Runs frames until the condition holds (checked after each frame) or the limit, even after a quit; true if it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int n = 0; n < maxFrames; n++)
            {
                Frame();
                if (condition()) return true;
            }
            return condition();
        }

        public static void Frame()
        {
            // Each frame waits up to one frame interval for pending WWW requests before game time
            // advances by a fixed FrameInterval.
            WWW.WaitForAnswers(TimeSpan.FromSeconds(FrameInterval));
            Time.Advance(FrameInterval);
            ProcessLoads();
            MonoBehaviour[] snap = behaviours.ToArray();
            foreach (MonoBehaviour b in snap)
                if (Eligible(b) && !b.started)
                {
                    b.started = true;
                    object r = InvokeMethod(b, "Start", null, false);
                    if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, "Start");
                }
            // FixedUpdate runs exactly once per frame, just before Update; Unity may run it zero
            // or several times a frame to keep its fixed timestep.
            foreach (MonoBehaviour b in snap) if (Eligible(b) && b.started) CallMessage(b, "FixedUpdate", null, false);
            Triggers.Step();
            foreach (MonoBehaviour b in snap) if (Eligible(b) && b.started) CallMessage(b, "Update", null, false);
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour b in snap) if (Eligible(b) && b.started) CallMessage(b, "LateUpdate", null, false);
            RunCoroutines(true);
            RunDestroys();
            // At the end of the quitting frame, objects are left as they are, so no OnDisable or
            // OnDestroy is sent; Unity sends these to the remaining objects when the player quits.
            if (QuitRequested) Close();
        }

        /// <summary>What the player does when the game closes: OnApplicationQuit to every live script, then PlayerPrefs saved.</summary>
        public static void Close()
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (Live(b)) CallMessage(b, "OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        /// <summary>Sends OnApplicationPause(paused) to every live script, as the player does when the app goes to the background.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Live(b) && b.gameObject.activeInHierarchy) CallMessage(b, "OnApplicationPause", paused, false);
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.go != null && !b.go.destroyed; }
        static bool Eligible(MonoBehaviour b) { return Live(b) && b.awakened && b.enabledFlag && b.go.activeInHierarchy; }

        static void ProcessLoads()
        {
            foreach (SceneLoad l in pendingLoads.ToArray())
            {
                l.frames++;
                // Progress rises by 0.45 each frame and stops at 0.9, so an async load reaches 0.9
                // on its second frame. It completes on that frame or later, once activation is
                // allowed. A sync load completes at the start of the next frame.
                l.op.progressValue = Math.Min(0.9f, l.op.progressValue + 0.45f);
                if (l.sync || (l.frames >= 2 && l.op.activation))
                {
                    pendingLoads.Remove(l);
                    LoadScene(l.name, l.additive);
                    l.op.done = true;
                }
            }
        }

        // ---------------- objects ----------------
        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.isAsset) yield return go;
        }
        internal static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in AllGameObjects()) if (go.transform.parentTransform == null) yield return go;
        }
        internal static IEnumerable<Component> AllComponents(Type type, bool includeInactive)
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour) || ((Behaviour)c).enabledFlag))
                        yield return c;
            }
        }
        internal static void Collect<T>(Transform t, Type type, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !t.go.activeInHierarchy && !t.go.isAsset) return;
            foreach (Component c in t.go.components) if (!c.destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
            foreach (Transform child in t.children.ToArray()) Collect(child, type, includeInactive, into);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && go.GetComponent(req) == null) AddComponent(go, req);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            return c;
        }

        static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (go.activeInHierarchy) AwakeAndEnable(b);
        }

        static void AwakeAndEnable(MonoBehaviour b)
        {
            if (!b.awakened)
            {
                b.awakened = true;
                CallMessage(b, "Awake", null, false);
            }
            if (Live(b) && b.enabledFlag && b.go.activeInHierarchy) CallMessage(b, "OnEnable", null, false);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            Triggers.Forget(go);
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(go.transform, typeof(MonoBehaviour), true, list);
            foreach (MonoBehaviour b in list)
            {
                if (b.destroyed || b.go.isAsset) continue;
                bool active = b.go.activeInHierarchy;
                if (nowActive && active) AwakeAndEnable(b);
                else if (!nowActive && !active)
                {
                    if (b.awakened && b.enabledFlag) CallMessage(b, "OnDisable", null, false);
                    StopCoroutines(b, c => true);
                }
            }
        }

        internal static void ParentChanged(Transform t, bool wasActive)
        {
            bool now = t.go != null && t.go.activeInHierarchy;
            if (t.go != null && now != wasActive) ActivationChanged(t.go, now);
        }

        internal static void EnabledChanged(Behaviour c, bool value)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || !Live(b) || !b.go.activeInHierarchy) return;
            if (value) AwakeAndEnable(b);
            else if (b.awakened) CallMessage(b, "OnDisable", null, false);
        }

        internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
                if (p.Value <= Time.time)
                {
                    pendingDestroy.Remove(p);
                    // A destroy that is due runs after LateUpdate and the end-of-frame coroutines.
                    // A delay of 0 therefore removes the object at the end of the current frame.
                    if (p.Key) DestroyNow(p.Key);
                }
        }

        internal static void DestroyNow(Object obj) { DestroyNow(obj, true); }

        static void DestroyNow(Object obj, bool callbacks)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject, callbacks);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, active, callbacks);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                DestroyComponent(comp, comp.go != null && comp.go.activeInHierarchy, callbacks);
                if (comp.go != null) comp.go.components.Remove(comp);
                return;
            }
            // Objects that are neither GameObjects nor components are only flagged as destroyed;
            // nothing else is released.
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active, bool callbacks)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.destroyed)
            {
                if (callbacks && active && b.awakened && b.enabledFlag) CallMessage(b, "OnDisable", null, false);
                if (callbacks && b.awakened) CallMessage(b, "OnDestroy", null, false);
                StopCoroutines(b, x => true);
                invokes.RemoveAll(i => i.owner == b);
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        // ---------------- Instantiate ----------------
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopySerialized(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = buildingAsset;
            buildingAsset = true;
            GameObject cloneGo;
            try { cloneGo = CloneTree(srcGo, map); }
            finally { buildingAsset = wasBuilding; }
            foreach (KeyValuePair<Object, Object> p in map.ToArray())
                if (p.Key is Component && !(p.Key is Transform)) CopySerialized(p.Key, p.Value, map);
            cloneGo.name = srcGo.name + "(Clone)";
            Transform ct = cloneGo.transform;
            if (parent != null) ct.SetParent(parent, false);
            if (position.HasValue) ct.position = position.Value;
            if (rotation.HasValue) ct.rotation = rotation.Value;
            MarkLive(cloneGo);
            // Awake and OnEnable of the clones are sent here, after the copied fields, the parent,
            // the position and the rotation have been applied, and only when the clone is active
            // in the hierarchy.
            if (cloneGo.activeInHierarchy) ActivationChanged(cloneGo, true);
            return original is GameObject ? (Object)cloneGo : map[original];
        }

        static void MarkLive(GameObject go)
        {
            go.isAsset = false;
            foreach (Transform c in go.transform.children) MarkLive(c.gameObject);
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag; go.layer = src.layer; go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour) ((Behaviour)nc).enabledFlag = ((Behaviour)c).enabledFlag;
                nc.go = go;
                go.components.Add(nc);
                if (nc is MonoBehaviour) behaviours.Add((MonoBehaviour)nc);
                map[c] = nc;
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = t;
                t.children.Add(cc.transform);
            }
            return go;
        }

        /// <summary>Copies what Unity serializes: public fields and [SerializeField] ones of serializable types.</summary>
        static void CopySerialized(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly and [NonSerialized] fields are skipped, so a clone keeps whatever
                    // its own constructor gave it for those fields.
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
            return t.IsSerializable && !t.IsGenericType && !t.IsAbstract;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            Object uo = v as Object;
            if (uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
            Array arr = v as Array;
            if (arr != null)
            {
                Array na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map), i);
                return na;
            }
            IList list = v as IList;
            if (list != null)
            {
                IList nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in list) nl.Add(CopyValue(o, map));
                return nl;
            }
            if (v.GetType().IsValueType) return v;
            object copy = Activator.CreateInstance(v.GetType(), true);
            CopySerialized(v, copy, map);
            return copy;
        }

        // ---------------- messages ----------------
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a method by name as Unity does (any access, declared in a base class too); exceptions are logged.</summary>
        internal static object InvokeMethod(MonoBehaviour b, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && withArg)
            {
                MethodInfo one = FindWithOneParam(b.GetType(), name);
                if (one != null) { m = one; ps = m.GetParameters(); }
            }
            try
            {
                // A method that takes one parameter but is called without an argument receives
                // null, or the default value of a value type.
                return m.Invoke(b, ps.Length == 0 ? null : new[] { arg ?? DefaultOf(ps[0].ParameterType) });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindWithOneParam(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 1);
                if (m != null) return m;
            }
            return null;
        }

        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        /// <summary>Returns true when the script has a method of that name.</summary>
        internal static bool CallMessage(MonoBehaviour b, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null && withArg) m = FindWithOneParam(b.GetType(), name);
            if (m == null) return false;
            object r = InvokeMethod(b, name, arg, withArg || arg != null);
            if (r is IEnumerator && name != "Start") StartCoroutine(b, (IEnumerator)r, name);
            return true;
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            while (!c.done)
            {
                if (c.stack.Count == 0) { Finish(c); return; }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (!moved) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine && ((Coroutine)y).done) continue;
                if (y is AsyncOperation && ((AsyncOperation)y).isDone) continue;
                c.waitFor = y;
                if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!Live(c.owner) || !c.owner.go.activeInHierarchy) { Finish(c); continue; }
                // Yielding null or any other value not tested below resumes after the next frame's
                // Update. Unity resumes WaitForFixedUpdate after FixedUpdate instead, but here it
                // has no special timing.
                object w = c.waitFor;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame || c.steppedFrame == Time.frameCount) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= c.resumeAt;
                else if (w is Coroutine) ready = ((Coroutine)w).done;
                else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
                else if (w is WWW) ready = ((WWW)w).isDone;
                else ready = true;
                if (ready) Step(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.owner == owner && which(c)) Finish(c);
        }

        // ---------------- Invoke ----------------
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == owner && (method == null || i.method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (!Live(i.owner)) { invokes.Remove(i); continue; }
                if (Time.time < i.at) continue;
                // A repeating invoke is called at most once per frame, even when several periods
                // have passed. A rate of 0 or less makes it a single call.
                if (i.rate > 0f) i.at += i.rate; else invokes.Remove(i);
                // When the method is missing, nothing is called and nothing is logged; Unity logs
                // an error when an invoked method cannot be called.
                InvokeMethod(i.owner, i.method, null, false);
            }
        }
    }
}
