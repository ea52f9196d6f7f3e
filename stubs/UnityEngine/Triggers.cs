// Stand-in for the trigger part of Unity's physics: each frame, after FixedUpdate, two enabled colliders of active
// objects that start to overlap, at least one of them a trigger and one with a Rigidbody, get OnTriggerEnter(other)
// on their objects' scripts (disabled ones too, as in Unity), unless the layer collision matrix parts their layers.
// Overlap is between world-axis boxes around the colliders, swept over the frame's motion (continuous detection),
// so fast shells do not pass through planes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Triggers
    {
        static readonly Dictionary<Collider, Vector3> lastCenters = new Dictionary<Collider, Vector3>();
        static readonly HashSet<long> touching = new HashSet<long>();
        static readonly HashSet<int> ignoredLayers = new HashSet<int>();

        internal static void IgnoreLayers(int a, int b, bool ignore)
        {
            if (ignore) { ignoredLayers.Add(a * 32 + b); ignoredLayers.Add(b * 32 + a); }
            else { ignoredLayers.Remove(a * 32 + b); ignoredLayers.Remove(b * 32 + a); }
        }

        internal static bool Ignored(int a, int b) { return ignoredLayers.Contains(a * 32 + b); }

        internal static void Reset()
        {
            lastCenters.Clear();
            touching.Clear();
        }

        /// <summary>An object (de)activated, by a pool for instance, starts afresh: no sweep from where it was.</summary>
        internal static void Forget(GameObject go)
        {
            foreach (Collider c in new List<Collider>(lastCenters.Keys))
                if (!c || c.transform.IsChildOf(go.transform)) lastCenters.Remove(c);
        }

        internal static void Step()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (Component c in Engine.AllComponents(typeof(Collider), false))
                if (((Collider)c).enabled) colliders.Add((Collider)c);

            Dictionary<Collider, Vector3> centers = new Dictionary<Collider, Vector3>();
            Dictionary<Collider, Vector3> extents = new Dictionary<Collider, Vector3>();
            foreach (Collider c in colliders)
            {
                Vector3 center, extent;
                WorldBox(c, out center, out extent);
                centers[c] = center;
                extents[c] = extent;
            }

            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    if (Ignored(a.gameObject.layer, b.gameObject.layer)) continue;
                    Rigidbody ra = Body(a), rb = Body(b);
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    Vector3 end = centers[a] - centers[b];
                    Vector3 lastA, lastB;
                    Vector3 start = lastCenters.TryGetValue(a, out lastA) && lastCenters.TryGetValue(b, out lastB) ? lastA - lastB : end;
                    if (!SegmentHitsBox(start, end, extents[a] + extents[b])) continue;
                    long key = Key(a, b);
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    if (b.gameObject.activeInHierarchy && a.gameObject.activeInHierarchy)
                        b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
            touching.Clear();
            touching.UnionWith(now);
            lastCenters.Clear();
            foreach (Collider c in colliders) if (c && c.gameObject.activeInHierarchy) lastCenters[c] = WorldCenter(c);
        }

        static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody r = t.GetComponent<Rigidbody>();
                if (r != null) return r;
            }
            return null;
        }

        static Vector3 WorldCenter(Collider c)
        {
            Vector3 center, extent;
            WorldBox(c, out center, out extent);
            return center;
        }

        /// <summary>The centre and half size of the world-axis box around the collider.</summary>
        static void WorldBox(Collider c, out Vector3 center, out Vector3 extent)
        {
            Transform t = c.transform;
            Vector3 scale = t.lossyScale;
            Vector3 localCenter = Vector3.zero, half = Vector3.zero;
            BoxCollider box = c as BoxCollider;
            SphereCollider sphere = c as SphereCollider;
            if (box != null) { localCenter = box.center; half = box.size * 0.5f; }
            else if (sphere != null) { localCenter = sphere.center; half = Vector3.one * sphere.radius; }
            half = new Vector3(Math.Abs(half.x * scale.x), Math.Abs(half.y * scale.y), Math.Abs(half.z * scale.z));
            center = t.TransformPoint(localCenter);
            Vector3 ax = t.rotation * Vector3.right, ay = t.rotation * Vector3.up, az = t.rotation * Vector3.forward;
            extent = new Vector3(
                Math.Abs(ax.x) * half.x + Math.Abs(ay.x) * half.y + Math.Abs(az.x) * half.z,
                Math.Abs(ax.y) * half.x + Math.Abs(ay.y) * half.y + Math.Abs(az.y) * half.z,
                Math.Abs(ax.z) * half.x + Math.Abs(ay.z) * half.y + Math.Abs(az.z) * half.z);
        }

        /// <summary>Whether the segment from p to q meets the box of half size e around the origin (slab test).</summary>
        static bool SegmentHitsBox(Vector3 p, Vector3 q, Vector3 e)
        {
            float t0 = 0f, t1 = 1f;
            Vector3 d = q - p;
            for (int k = 0; k < 3; k++)
            {
                if (Math.Abs(d[k]) < 1e-7f)
                {
                    if (Math.Abs(p[k]) > e[k]) return false;
                    continue;
                }
                float ta = (-e[k] - p[k]) / d[k], tb = (e[k] - p[k]) / d[k];
                if (ta > tb) { float s = ta; ta = tb; tb = s; }
                t0 = Math.Max(t0, ta);
                t1 = Math.Min(t1, tb);
                if (t0 > t1) return false;
            }
            return true;
        }
    }
}
