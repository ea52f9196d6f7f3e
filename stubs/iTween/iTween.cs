// Replacement for the iTween script: the members the game calls (MoveTo tweens linearly).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>Pairs of name and value into a Hashtable.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    Vector3 from, to;
    float duration, elapsed;
    bool local;

    /// <summary>
    /// Moves the object to args "position" over args "time" seconds (default 1), in local space when "islocal" is
    /// true; a later MoveTo on the same object replaces it.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>()) Destroy(old);
        iTween t = target.AddComponent<iTween>();
        t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        t.from = t.local ? target.transform.localPosition : target.transform.position;
        t.to = (Vector3)args["position"];
        t.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 p = Vector3.Lerp(from, to, duration <= 0f ? 1f : elapsed / duration);
        if (local) transform.localPosition = p;
        else transform.position = p;
        if (elapsed >= duration) Destroy(this);
    }

    /// <summary>Draws the path through the points as gizmo lines in the colour given.</summary>
    public static void DrawPath(Vector3[] path, Color color)
    {
        Gizmos.color = color;
        for (int i = 1; i < path.Length; i++) Gizmos.DrawLine(path[i - 1], path[i]);
    }
}
