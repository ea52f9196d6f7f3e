using System.Collections;
using UnityEngine;

/// <summary>
/// The black layer over the whole screen (Alpha 0 is clear, 1 is black).
/// </summary>
public class FadeControl : MonoSingleton<FadeControl>
{
    public const float FadeInTime = 1f;

    public float Alpha { get; private set; }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Turns the screen black at once, then clears it over FadeInTime.
    /// </summary>
    public void SetToBlack()
    {
        StopAllCoroutines();
        Alpha = 1f;
        StartCoroutine(FadeIn());
    }

    private IEnumerator FadeIn()
    {
        while (Alpha > 0f)
        {
            yield return null;
            Alpha = Mathf.Max(0f, Alpha - Time.deltaTime / FadeInTime);
        }
    }
}
