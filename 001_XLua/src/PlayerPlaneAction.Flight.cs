using UnityEngine;

/// <summary>
/// Stand-in for PlayerPlaneAction.cs until the battle-units issue (5) brings that file into the
/// build: only the members the flight reads. Delete this file when PlayerPlaneAction.cs compiles.
/// </summary>
public class PlayerPlaneAction : MonoBehaviour
{
    public PlaneProperty planeProperty;

    string planeName;

    public string PlaneName { get { return planeName; } }
}
