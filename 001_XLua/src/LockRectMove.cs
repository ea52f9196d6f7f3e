using UnityEngine;

/// <summary>
/// The closing frame of a missile lock on a target's HUD frame: it shrinks from the start scale to its own size
/// over the lock time.
/// </summary>
public class LockRectMove : MonoBehaviour
{
    public float startScale = 3f;

    private float lockTime;
    private float startTime;

    public void StartMove(float distance, float time)
    {
        lockTime = time;
        startTime = Time.time;
        transform.localScale = Vector3.one * startScale;
    }

    void Update()
    {
        float t = lockTime > 0 ? Mathf.Clamp01((Time.time - startTime) / lockTime) : 1f;
        transform.localScale = Vector3.one * Mathf.Lerp(startScale, 1f, t);
    }
}
