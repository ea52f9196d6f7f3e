// Stand-ins for Unity's rendering, audio, physics and animation components: they hold what is set and do nothing else,
// except Camera's projection maths and the 2D point overlap, which the scripts' results depend on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f, aspect = 16f / 9f;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor;
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.AllComponents(typeof(Camera), false)) if (c.CompareTag("MainCamera")) return (Camera)c;
                return null;
            }
        }
        /// <summary>
        /// Returns the same camera as main, whereas Unity's Camera.current is the camera now
        /// rendering and null outside rendering callbacks.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            // The aspect ratio comes from Screen width over height, so the aspect field is ignored
            // here; Unity projects with the camera's own aspect.
            float a = (float)Screen.width / Screen.height;
            if (orthographic)
                return new Vector3(0.5f + l.x / (2f * orthographicSize * a), 0.5f + l.y / (2f * orthographicSize), l.z);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3(0.5f + l.x / (2f * z * h * a), 0.5f + l.y / (2f * z * h), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float a = (float)Screen.width / Screen.height;
            Vector3 l;
            if (orthographic) l = new Vector3((v.x - 0.5f) * 2f * orthographicSize * a, (v.y - 0.5f) * 2f * orthographicSize, v.z);
            else
            {
                float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                l = new Vector3((v.x - 0.5f) * 2f * v.z * h * a, (v.y - 0.5f) * 2f * v.z * h, v.z);
            }
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        /// <summary>
        /// Empty in this stub; Unity renders the camera on this call.
        /// </summary>
        public void Render() { }
    }


    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader, even for an unknown name; Unity returns null when no shader
        /// of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        /// <summary>
        /// Returns the string's hash code, not an ID issued by Unity.
        /// </summary>
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public int renderQueue;
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Copies only the shader, colour and main texture, not the values set through SetFloat,
        /// SetColor and the like; Unity's copy constructor copies all properties.
        /// </summary>
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
        public void SetFloat(string name, float v) { props[name] = v; }
        public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) ? (float)v : 0f; }
        public void SetColor(string name, Color v) { props[name] = v; }
        public Color GetColor(string name) { object v; return props.TryGetValue(name, out v) ? (Color)v : Color.white; }
        public void SetTexture(string name, Texture v) { props[name] = v; }
        public Texture GetTexture(string name) { object v; return props.TryGetValue(name, out v) ? (Texture)v : null; }
        public void SetVector(string name, Vector4 v) { props[name] = v; }
        /// <summary>
        /// True only for names set on this object; Unity asks the shader whether it declares the
        /// property.
        /// </summary>
        public bool HasProperty(string name) { return props.ContainsKey(name); }
        public void SetTextureOffset(string name, Vector2 o) { props[name + "_ST"] = o; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// A field independent of sharedMaterial; Unity's material property makes an instance of
        /// the shared material on first access.
        /// </summary>
        public Material material = new Material((Shader)null);
        public Material sharedMaterial;
        public Material[] materials = new Material[0], sharedMaterials = new Material[0];
        /// <summary>
        /// Fixed at true unless a caller sets it; Unity computes it from what the cameras see.
        /// </summary>
        public bool isVisible = true;
        public bool castShadows, receiveShadows;
        public Bounds bounds;
        public int sortingOrder;
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time, startWidth, endWidth; }
    public class MeshFilter : Component { }
    public class Light : Behaviour { public float intensity = 1f, range = 10f; public Color color = Color.white; }
    public class Skybox : Behaviour { public Material material; }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop, playOnAwake = true;
        public float duration = 5f, startSpeed, startSize, startLifetime, emissionRate, playbackSpeed = 1f;
        public Color startColor = Color.white;
        public bool enableEmission = true;
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        /// <summary>
        /// Returns only the play flag, since no particles are simulated; Unity reports true while
        /// any particles are still alive.
        /// </summary>
        public bool IsAlive() { return isPlaying; }
    }

    public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time, minDistance = 1f, maxDistance = 500f, spatialBlend, panStereo, dopplerLevel = 1f;
        public bool loop, playOnAwake = true, mute, ignoreListenerVolume, ignoreListenerPause;
        public int priority = 128;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Once started, isPlaying stays true until Stop or Pause, because the clip never ends on
        /// its own here, unlike in Unity.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        /// <summary>
        /// The delay is ignored and playback starts at once, unlike Unity.
        /// </summary>
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 p, float volume) { }
    }

    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public class AnimationClip : Object
    {
        public float length = 1f, frameRate = 30f;
        public WrapMode wrapMode;
        public bool legacy = true;
        public void SetCurve(string path, Type type, string property, AnimationCurve curve) { }
    }
    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time, speed = 1f, weight, normalizedTime;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return clip != null ? clip.length : 0f; } }
    }

    /// <summary>Legacy Animation: keeps clips and a play queue; a clip plays for its length in game time.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly Queue<AnimationState> queue = new Queue<AnimationState>();
        AnimationState playing;
        float playStart;
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
        public void AddClip(AnimationClip c, string name)
        {
            RemoveClip(name);
            states.Add(new AnimationState { clip = c, name = name });
        }
        public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }
        public void RemoveClip(AnimationClip c) { states.RemoveAll(s => s.clip == c); }

        public bool isPlaying
        {
            get
            {
                Advance();
                return playing != null;
            }
        }
        public bool IsPlaying(string name) { return isPlaying && playing.name == name; }

        void Advance()
        {
            while (playing != null && playing.wrapMode != WrapMode.Loop && Time.time - playStart >= playing.length)
            {
                float end = playStart + playing.length;
                playing.enabled = false;
                playing = queue.Count > 0 ? queue.Dequeue() : null;
                if (playing != null) { playing.enabled = true; playStart = end; }
            }
        }

        public bool Play() { return clip != null ? Play(clip.name) : states.Count > 0 && Play(states[0].name); }
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) { if (clip != null && clip.name == name) { AddClip(clip, name); s = this[name]; } else return false; }
            queue.Clear();
            playing = s; s.enabled = true; playStart = Time.time;
            return true;
        }
        public bool Play(string name, PlayMode mode) { return Play(name); }
        public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
        public AnimationState PlayQueued(string name, QueueMode mode)
        {
            AnimationState s = this[name];
            if (s == null) return null;
            if (mode == QueueMode.PlayNow || !isPlaying) { Play(name); return s; }
            queue.Enqueue(s);
            return s;
        }
        public void CrossFade(string name) { Play(name); }
        /// <summary>
        /// Switches straight to the clip with no blending, and the fade time is ignored.
        /// </summary>
        public void CrossFade(string name, float fade) { Play(name); }
        public void Stop() { playing = null; queue.Clear(); }
        public void Stop(string name) { if (playing != null && playing.name == name) Stop(); }
        public void Sample() { }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
    }


    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        /// <summary>
        /// Built from the transform's position and lossy scale, whatever the collider's center,
        /// size or radius; Unity uses the collider's actual shape.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }
    public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
    public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
    public class Collider2D : Behaviour { public bool isTrigger; public Vector2 offset; }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true, detectCollisions = true;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// Empty in this stub, so velocity and position never change from forces; Unity's physics
        /// integrates them.
        /// </summary>
        public void AddForce(Vector3 f) { }
        public void AddTorque(Vector3 t) { }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void Sleep() { }
        public void WakeUp() { }
    }

    /// <summary>No physics world: only the layer collision matrix the trigger overlaps read.</summary>
    public static class Physics
    {
        /// <summary>The layer collision matrix (a project setting): pairs of layers whose colliders never meet.</summary>
        public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { Triggers.IgnoreLayers(a, b, ignore); }
    }
    public static class Physics2D
    {
        /// <summary>An enabled, active box collider on the mask's layers whose box (offset, size) holds the world point; null when none does.</summary>
        public static Collider2D OverlapPoint(Vector2 p, int layerMask)
        {
            foreach (Component c in Engine.AllComponents(typeof(BoxCollider2D), false))
            {
                BoxCollider2D box = (BoxCollider2D)c;
                Vector3 local = box.transform.InverseTransformPoint(p);
                if ((layerMask & (1 << box.gameObject.layer)) != 0
                    && Math.Abs(local.x - box.offset.x) <= box.size.x * 0.5f && Math.Abs(local.y - box.offset.y) <= box.size.y * 0.5f)
                    return box;
            }
            return null;
        }
    }


    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 c, float r) { }
        public static void DrawSphere(Vector3 c, float r) { }
        public static void DrawWireCube(Vector3 c, Vector3 s) { }
        public static void DrawCube(Vector3 c, Vector3 s) { }
    }
}
