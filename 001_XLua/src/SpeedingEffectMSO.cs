/*
 * Speeding effect that shows nothing: both calls do nothing.
 */
using UnityEngine;

public class SpeedingEffectMSO : ISpeedingEffect {
    public void StartSpeedUpEffect() {}

    public void StopSpeedUpEffect() {}
}
