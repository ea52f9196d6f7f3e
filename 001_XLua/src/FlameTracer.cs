using UnityEngine;

/// <summary>
/// A decoy flare: released behind a plane, it falls away for lifeTime seconds and draws the missiles chasing that
/// plane onto itself, then returns to the "FlameTracerPool".
/// </summary>
public class FlameTracer : MonoBehaviour
{
    public float lifeTime = 3f;
    public float speed = 80f;

    private float leftTime;

    public void BeginMove(UnitActionBase owner)
    {
        leftTime = lifeTime;
        MissileManager.Decoy(owner.transform, transform);
    }

    void Update()
    {
        if (leftTime <= 0)
        {
            return;
        }
        transform.position += (-transform.forward + Vector3.down) * (speed * Time.deltaTime);
        leftTime -= Time.deltaTime;
        if (leftTime <= 0)
        {
            MonoSingleton<PoolManager>.inst.Unspawn("FlameTracerPool", gameObject, 0f);
        }
    }
}
