/*
 * Stores a single HP value as a ScriptableObject asset, with no logic.
 */
using UnityEngine;

public class BuildingData : ScriptableObject
{
    public float HP;
}
