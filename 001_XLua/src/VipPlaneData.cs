/*
 * Stores an HP value and a speed value as a ScriptableObject asset.
 */
using UnityEngine;

public class VipPlaneData : ScriptableObject
{
    public float HP;
    public float speed;
}
