/*
 * Plays explosion effects for game events by spawning a pooled particle object and starting it,
 * and for some events also playing a sound clip at the same spot. Each public method picks a pool
 * name, and sometimes a clip, and most pass them to the private ParticleExplosion overloads. Those
 * overloads spawn from the PoolManager pool with that name and call ExplosionParticlesControl.Play
 * with the same name, so every pool's prefab must carry that component. A static instance is set
 * in Awake and cleared in OnDestroy, and other code reaches it through inst.
 */
using UnityEngine;

public class ExplosionManager : MonoBehaviour {

    /// <summary>
    /// Awake overwrites this field, so if several instances exist, whichever woke last is the one
    /// held here.
    /// </summary>
    private static ExplosionManager s_Instance = null;
    void Awake() {
        s_Instance = this;
    }

    public static ExplosionManager inst {
        get {
            // The scene search covers calls made before Awake has run or after OnDestroy has
            // cleared the field; if nothing is found it only logs, and inst returns null.
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(ExplosionManager)) as ExplosionManager;

                if (s_Instance == null) {
                    MyDebug.Debug.Log("Could not locate a ExplosionManager object. You have to have exactly one ExplosionManager in the scene.");
                }
            }
            return s_Instance;
        }
    }

    void OnDestroy() {
        // Clearing the field makes a later inst call search the scene again instead of returning a
        // destroyed object.
        s_Instance = null;
    }

    /// <summary>
    /// 播放飞机爆炸
    /// </summary>
    /// <param name="position"></param>
    public void BigExplosion(Vector3 position) {
        ParticleExplosion("BigExplosionPool",position);

        // When no GameInfo exists, the distance is measured from the world origin instead of from
        // the player.
        Vector3 playerPosition = Vector3.zero;
        if (MonoBehaviourSingleton<GameInfo>.Exist())
        {
            playerPosition = MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition;
        }

        // Squared lengths are compared so no square root is needed: the 500-unit threshold becomes
        // 250000. An explosion 300 units away gives 90000, which picks "Plane_exp_near"; one 600
        // units away gives 360000, which picks "Plane_exp_far".
        float sqrLength = (position - playerPosition).sqrMagnitude;
        float sqrDistance = 500 * 500;
        var clipName = sqrLength < sqrDistance ? 
            "Plane_exp_near" : "Plane_exp_far";

        UnitsAudioHelper.PlayClip(clipName, position);
    }

    /// <summary>
    /// 播放玩家飞机爆炸
    /// </summary>
    /// <param name="position"></param>
    public void BigExplosionPlayer(Vector3 position)
    {
        ParticleExplosion("BigExplosionPlayerPool", position);
        UnitsAudioHelper.PlayClip("PlayerPlane_exp", position);
    }

    /// <summary>
    /// 短距导弹爆炸
    /// </summary>
    /// <param name="position"></param>
    public void MissileExplosionShort(Vector3 position) {
        // The pool name must match the PoolManager key exactly, including its doubled "Pool" text.
        MissileExplosion("MissileExplosionPoolShortPool", position);
    }

    /// <summary>
    /// 短距导弹爆炸
    /// </summary>
    /// <param name="bindTrans"></param>
    public void MissileExplosionShort(Transform bindTrans) {
        MissileExplosion("MissileExplosionPoolShortPool", bindTrans);
    }

    /// <summary>
    /// 长距导弹爆炸
    /// </summary>
    /// <param name="position"></param>
    public void MissileExplosionLong(Vector3 position) {
        MissileExplosion("MissileExplosionLongPool", position);
    }
    
    /// <summary>
    /// 长距导弹爆炸
    /// </summary>
    /// <param name="bindTrans"></param>
    public void MissileExplosionLong(Transform bindTrans) {
        MissileExplosion("MissileExplosionLongPool", bindTrans);
    }

    /// <summary>
    /// 导弹爆炸
    /// </summary>
    /// <param name="position"></param>
    void MissileExplosion(string poolName, Vector3 position) {
        ParticleExplosion(poolName, position);
        UnitsAudioHelper.PlayClip("Missile_exp", position);
    }

    /// <summary>
    /// 导弹爆炸
    /// </summary>
    /// <param name="bindTrans"></param>
    void MissileExplosion(string poolName, Transform bindTrans) {
        ParticleExplosion(poolName, bindTrans);
        // The particle effect gets the transform passed on to Play, but the sound is placed once
        // at the transform's position at call time; bindTrans must not be null here.
        UnitsAudioHelper.PlayClip("Missile_exp", bindTrans.position);
    }

    /// <summary>
    /// 炮弹爆炸
    /// </summary>
    /// <param name="position"></param>
    public void CannonExplosion(Vector3 position, Quaternion rotation) {
        ParticleExplosion("CannonExplosionPool", position, rotation);
    }

    /// <summary>
    /// 导弹撞到地面爆炸
    /// </summary>
    /// <param name="position"></param>
    public void MissileToTerrainExplosion(Vector3 position) {
        // Does the same spawn and play as ParticleExplosion(string, Vector3), written inline, and
        // then adds the missile sound.
        GameObject effect = MonoSingleton<PoolManager>.inst.Pools["MissileToTerrainExplosionPool"].Spawn(position, Quaternion.identity);
        effect.GetComponent<ExplosionParticlesControl>().Play("MissileToTerrainExplosionPool");
        UnitsAudioHelper.PlayClip("Missile_exp", position);
    }

    /// <summary>
    /// Unlike the missile-on-terrain case, this plays no sound.
    /// </summary>
    public void CannonToTerrainExplosion(Vector3 position) {
        GameObject effect = MonoSingleton<PoolManager>.inst.Pools["CannonToTerrainExplosionPool"].Spawn(position, Quaternion.identity);
        effect.GetComponent<ExplosionParticlesControl>().Play("CannonToTerrainExplosionPool");
    }

    /// <summary>
    /// 炮弹打中水争爆炸
    /// </summary>
    /// <param name="position"></param>
    public void CannonToWaterExplosion(Vector3 position) {
        GameObject effect = MonoSingleton<PoolManager>.inst.Pools["CannonToWaterExplosionPool"].Spawn(position, Quaternion.identity);
        effect.GetComponent<ExplosionParticlesControl>().Play("CannonToWaterExplosionPool");
    }

    /// <summary>
    /// 地面单位爆炸
    /// </summary>
    public void GroundUnitExplosion(Vector3 position) {
        ParticleExplosion("GroundUnitExplosionPool", position);
    }

    /// <summary>
    /// 导弹打中水争爆炸
    /// </summary>
    /// <param name="position"></param>
    public void MissileToWaterExplosion(Vector3 position) {
        ParticleExplosion("MissileToWaterPool", position);
        UnitsAudioHelper.PlayClip("MissileWater_exp", position);
    }

    /// <summary>
    /// 航空母舰爆炸
    /// </summary>
    /// <param name="position"></param>
    public void CarrierExplosion(Vector3 position, Quaternion rotation) {
        // This key and "DestroyerExplosion" have no "Pool" suffix, unlike most other keys, so they
        // must be registered under exactly these names.
        ParticleExplosion("CarrierExplosion", position, rotation);
    }

    /// <summary>
    /// 驱逐舰爆炸
    /// </summary>
    /// <param name="position"></param>
    public void DestroyerExplosion(Vector3 position, Quaternion rotation) {
        ParticleExplosion("DestroyerExplosion", position, rotation);
    }

    /// <summary>
    /// 特效爆炸
    /// </summary>
    /// <param name="poolName"></param>
    /// <param name="position"></param>
    void ParticleExplosion(string poolName, Vector3 position) {
        // The effect spawns with identity rotation, and Play receives the name of the pool it was
        // spawned from.
        GameObject effect = MonoSingleton<PoolManager>.inst.Pools[poolName].Spawn(position, Quaternion.identity);
        effect.GetComponent<ExplosionParticlesControl>().Play(poolName);
    }

    /// <summary>
    /// 特效爆炸
    /// </summary>
    /// <param name="poolName"></param>
    /// <param name="bindTrans"></param>
    void ParticleExplosion(string poolName, Transform bindTrans) {
        // The effect spawns at the transform's current position, and the transform itself is also
        // handed to Play.
        GameObject effect = MonoSingleton<PoolManager>.inst.Pools[poolName].Spawn(bindTrans.position, Quaternion.identity);
        effect.GetComponent<ExplosionParticlesControl>().Play(poolName, bindTrans);
    }

    /// <summary>
    /// 特效爆炸
    /// </summary>
    /// <param name="poolName"></param>
    /// <param name="position"></param>
    void ParticleExplosion(string poolName, Vector3 position, Quaternion rotation) {
        GameObject effect = MonoSingleton<PoolManager>.inst.Pools[poolName].Spawn(position, rotation);
        effect.GetComponent<ExplosionParticlesControl>().Play(poolName);
    }

    /// <summary>
    /// 飞机着火爆炸
    /// </summary>
    /// <param name="position"></param>
    public void PlaneFireFollowExplosion(Vector3 position, Quaternion rotation) {
        ParticleExplosion("PlaneFireFollow", position, rotation);
    }

    /// <summary>
    /// A null target returns null and spawns nothing; otherwise the caller gets the smoke's control
    /// component with its target already set to the given transform.
    /// </summary>
    public PlaneSmokeControl PlaneSmoke(Transform target) {
        if (target != null) {
            GameObject smoke = MonoSingleton<PoolManager>.inst.Pools["PlaneSmoke"].Spawn(target.position, Quaternion.identity);
            PlaneSmokeControl planeSmokeControl = smoke.GetComponent<PlaneSmokeControl>();
            planeSmokeControl.target = target;
            return planeSmokeControl;
        }
        return null;
    }
}
