using UnityEngine;

/// <summary>Marks a trail effect that places itself; planes that mount a trail themselves remove it.</summary>
public class TrailControl : MonoBehaviour
{
}
