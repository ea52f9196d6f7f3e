using System;
using UnityEngine;

/// <summary>
/// Where and what a unit of a level is: pose, kind, camp, grade and whether it is a mission target.
/// </summary>
[Serializable]
public class UnitPos
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public SpecificType specificType;
    public Camps camp;
    public int grade;
    public bool isTarget;
    public NpcPlaneAttrType planeAttrType;
    public string unitCode;
}
