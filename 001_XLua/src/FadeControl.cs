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

    /// <summary>
    /// Darkens the screen to black over the duration.
    /// </summary>
    public void Fadeout(float duration)
    {
        StopAllCoroutines();
        StartCoroutine(FadeOut(duration));
    }

    /// <summary>
    /// Darkens the screen and clears it again, each over half the duration.
    /// </summary>
    public void FadeoutThenFadein(float duration)
    {
        StopAllCoroutines();
        StartCoroutine(FadeOutThenIn(duration / 2f));
    }

    private IEnumerator FadeOutThenIn(float half)
    {
        yield return StartCoroutine(FadeOut(half));
        yield return StartCoroutine(FadeIn(half));
    }

    private IEnumerator FadeOut(float duration)
    {
        while (Alpha < 1f)
        {
            yield return null;
            Alpha = Mathf.Min(1f, Alpha + Time.deltaTime / duration);
        }
    }

    private IEnumerator FadeIn()
    {
        return FadeIn(FadeInTime);
    }

    private IEnumerator FadeIn(float duration)
    {
        while (Alpha > 0f)
        {
            yield return null;
            Alpha = Mathf.Max(0f, Alpha - Time.deltaTime / duration);
        }
    }
}
