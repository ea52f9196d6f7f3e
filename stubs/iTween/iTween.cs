// Replacement for the iTween script: the members the game calls.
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

    /// <summary>Draws the path through the points as gizmo lines in the colour given.</summary>
    public static void DrawPath(Vector3[] path, Color color)
    {
        Gizmos.color = color;
        for (int i = 1; i < path.Length; i++) Gizmos.DrawLine(path[i - 1], path[i]);
    }
}
