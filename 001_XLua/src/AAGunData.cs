/*
 * Stores HP, cannon damage, distance, interval, range and a move vector as a ScriptableObject
 * asset.
 */
using UnityEngine;

public class AAGunData : ScriptableObject
{
    public float HP;
    public float cannonDamage;  
    public float attackDistance;
    public float interval;
    public float range;
    public Vector3 targetMoveVec;
}
