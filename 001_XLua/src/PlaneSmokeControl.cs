using UnityEngine;

/// <summary>Smoke trailing a damaged plane: follows its target, and returns to the "PlaneSmoke" pool once the target is gone.</summary>
public class PlaneSmokeControl : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target != null && target.gameObject.activeInHierarchy)
        {
            transform.position = target.position;
        }
        else
        {
            target = null;
            MonoSingleton<PoolManager>.inst.Unspawn("PlaneSmoke", gameObject, 0f);
        }
    }
}
