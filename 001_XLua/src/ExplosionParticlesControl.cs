using UnityEngine;

/// <summary>
/// A pooled effect: plays the particle systems under it, follows a bound transform while that lives, and returns
/// to its pool after lifeTime seconds.
/// </summary>
public class ExplosionParticlesControl : MonoBehaviour
{
    public float lifeTime = 3f;

    private Transform bindTrans;

    public void Play(string poolName)
    {
        Play(poolName, null);
    }

    public void Play(string poolName, Transform bindTrans)
    {
        this.bindTrans = bindTrans;
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>())
        {
            particles.Play();
        }
        MonoSingleton<PoolManager>.inst.Unspawn(poolName, gameObject, lifeTime);
    }

    void LateUpdate()
    {
        if (bindTrans != null)
        {
            transform.position = bindTrans.position;
        }
    }
}
