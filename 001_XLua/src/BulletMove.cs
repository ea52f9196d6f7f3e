/*
 * Pooled cannon projectile: InitBullet sets it up from an attacker and a CannonProperty,
 * MoveForward arms it, and Update moves it along its local forward axis until its flight time runs
 * out. Only a local bullet handles triggers. On its first valid hit it skips its own shooter,
 * plays a water or terrain effect or applies damage, and then returns to the "CannonPool". Ending
 * the flight, or a "PreLoadLevel" message for "Level2", clears the references it holds to the
 * attacker, the target and the property.
 */
using MyDebug;
using UnityEngine;

public class BulletMove : MonoBehaviour
{
    public Transform myTransform;

    public BoxCollider myCollider;

    public float bulletSpeed = 2000f;

    public float damage = 5f;

    public Transform attackerTrans;

    public string damageName;

    public float flyTime;

    public float distance = 1500f;

    public bool isLocal;

    private bool move = true;

    public float colliderSize = 20f;

    private UnitManager targetUnitManger;
    public string alias;
    private string damagerTag;

    private CannonProperty cannonProperty;
    private bool isHit;

    private void Awake()
    {
        Messenger<string>.AddListener("PreLoadLevel", OnPreLoadLevel);
    }

    private void OnDestroy()
    {
        Messenger<string>.RemoveListener("PreLoadLevel", OnPreLoadLevel);
    }

    /// <summary>
    /// Call this after InitBullet, because it reads colliderSize, distance and bulletSpeed as
    /// InitBullet left them.
    /// </summary>
    public void MoveForward()
    {
        myCollider.size = Vector3.one * colliderSize;
        // With the defaults, 1500 / 2000 gives 0.75 seconds of flight.
        flyTime = distance / bulletSpeed;
        // Resetting both flags lets a reused pooled instance fly and hit again.
        isHit = false;
        move = true;
    }

    private void Update()
    {
        if (move)
        {
            if (flyTime > 0f)
            {
                if (!isHit)
                {
                    myTransform.Translate(0f, 0f, bulletSpeed * Time.deltaTime);
                }
                flyTime -= Time.deltaTime;
            }
            else
            {
                move = false;
                // A bullet that runs out of time is unspawned with no explosion.
                EndMoveForward();
            }
        }
    }

    private void Release()
    {
        cannonProperty = null;
        attackerTrans = null;
        targetUnitManger = null;
    }

    private void OnPreLoadLevel(string levelName)
    {
        if (levelName == "Level2")
        {
            Release();
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // Non-local bullets only fly; they do no hit handling or damage here.
        if (!isLocal)
            return;

        if (BattleManager.IsGameOver)
            return;

        // Colliders whose root is the attacker, or the attacker itself, are ignored so the shot
        // does not hit its shooter.
        if (col.transform.root == attackerTrans || col.transform == attackerTrans)
        {
            return;
        }
        
        //海战模式下，炮台伤害修正
        if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.LABS_NAVAL_BATTLE)
        {
            if (col.gameObject.layer == 9)//home层排除
                return;

            // Layer 10 colliders with the shooter's tag that are cannon or missile batteries let
            // the bullet pass through.
            if (col.gameObject.layer == 10 && damagerTag == col.tag)
            {
                var unit = col.GetComponent<UnitManager>();
                if (unit != null)
                {
                    if (unit.unitAction.specificType == SpecificType.CannonBattery || unit.unitAction.specificType == SpecificType.MissileBattery)
                        return;
                }
            }

        }

        if (!isHit)
        {
            // Only the first trigger counts, since the bullet is unspawned right after.
            isHit = true;
            if (col.gameObject.layer == 4)
            {
                var pos = myTransform.position;
                // The water effect sits one unit above the water collider's height, at the
                // bullet's x and z.
                pos.y = col.transform.position.y + 1;
                ExplosionManager.inst.CannonToWaterExplosion(pos);
            }
            else
            if (col.gameObject.layer == 11)
            {
                ExplosionManager.inst.CannonToTerrainExplosion(myTransform.position);
            }
            else
            {
                bool isEnemy = VL.Utils.IsEnemyTag(damagerTag, col.tag, MonoSingleton<BeforeGameInfo>.inst.GameMode);
                // If the collider's own tag is not hostile, the root's tag is tried, so child
                // colliders of a tagged unit still count.
                if (!isEnemy && col.transform.root!=null)
                {
                    isEnemy = VL.Utils.IsEnemyTag(damagerTag, col.transform.root.tag, MonoSingleton<BeforeGameInfo>.inst.GameMode);
                }
                if (isEnemy  && MonoSingleton<PhotonMatchingManager>.inst.LocalNetWorkUnblock())
                { 
                    ApplyDamage(col.transform);
                    // No cannon explosion is spawned on the player; otherwise it is offset
                    // randomly by up to 10 units.
                    if (col.transform.root.gameObject != MonoBehaviourSingleton<GameInfo>.inst.Player)
                    { 
                        ExplosionManager.inst.CannonExplosion(col.transform.position + Random.insideUnitSphere * 10f, base.transform.rotation);
                    }
                }
            }
            // Any first hit ends the flight, even one that deals no damage.
            EndMoveForward();
        }
    }

    //造成伤害
    private void ApplyDamage(Transform target)
    {
        Transform unitTrans;
        // The UnitManager comes from the hit transform if it has one, otherwise from its root.
        if (target.GetComponent<UnitManager>() != null)
        {
            unitTrans = target;
        }
        else
        {
            unitTrans = target.root;
        }
        targetUnitManger = unitTrans.GetComponent<UnitManager>();
        if (targetUnitManger == null)
        {
            MyDebug.Debug.LogWarning("bullet hit null target : " + target.gameObject.name + "       tran :" + target + unitTrans.gameObject.name + "   " + unitTrans.gameObject.GetInstanceID());
            return;
        }
        targetUnitManger.ApplyDamage(damageName, GetDamage(), DamageSource.Cannon);
        if (targetUnitManger.gameObject == MonoBehaviourSingleton<GameInfo>.inst.Player)
        {
            Messenger<ShakeType>.Broadcast("ShakeCameraBegin", ShakeType.ShootByCannon);
            Messenger.Broadcast("PlayerBeHitByCannon");
        }
        if (attackerTrans != null && attackerTrans.gameObject == MonoBehaviourSingleton<GameInfo>.inst.Player)
        {
            Messenger.Broadcast("PlayerCannonHitTarget");
        }
    }

    private void EndMoveForward()
    {
        move = false;
        Release();
        // Release has cleared cannonProperty, so InitBullet must run again before a reused bullet
        // can hit, because GetDamage reads it.
        MonoSingleton<PoolManager>.inst.Unspawn("CannonPool", base.gameObject, 0f);
    }
    private float GetDamage()
    {
        var damage = this.damage;
        // Example: with damage 5, pierce damage 3 and a pierce rate of 0.2, about one hit in five
        // deals 8.
        if (cannonProperty.cannonPierceDamage != 0 && Random.Range(0f, 1f) < DataMgrSingleton<PlaneCommonAttr>.Inst.CannonPierceRate)
        {
            damage += cannonProperty.cannonPierceDamage;
        }
        return damage;
    }

    public void InitBullet(Transform attackerTrans, CannonProperty cannonProperty, bool isLocal)
    {
        this.cannonProperty = cannonProperty;
        damage = cannonProperty.damage;
        this.isLocal = isLocal;
        bulletSpeed = cannonProperty.speed;
        this.attackerTrans = attackerTrans;
        distance = cannonProperty.distance;
        colliderSize = cannonProperty.colliderSize;
        // The name and tag are copied now, so the shot keeps them even after attackerTrans is
        // released.
        damageName = attackerTrans.name;
        damagerTag = attackerTrans.tag;
         

        alias = string.Empty;
    }
}
