using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Calls an action after a delay in real seconds, which pausing or slowing the game does not
/// stretch.
/// </summary>
public class RealTimeInvoker : MonoSingleton<RealTimeInvoker>
{
    public static void InvokeDelay(Action action, float delay)
    {
        inst.StartCoroutine(inst.InvokeAfter(action, delay));
    }

    private IEnumerator InvokeAfter(Action action, float delay)
    {
        float end = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
        action();
    }
}
