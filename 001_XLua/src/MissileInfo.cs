using UnityEngine;

/// <summary>A missile on its way: the missile, its target and their squared distance.</summary>
public class MissileInfo
{
    public Transform srcTF;
    public Transform destTF;
    public float distanceSqrm;
}
