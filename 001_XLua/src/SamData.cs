/*
 * Stores HP, missile damage, turn-angle limits, attack distance and timing values as a
 * ScriptableObject asset.
 */
using UnityEngine;

public class SamData : ScriptableObject
{
    public float HP;
    public float missileDamage;
    public float missileMaxRotateAngle;
    public float limitRotateAngle;
    public float attackDistance;
    public float attackInteval;
    public float beforeAttackTime;
}
