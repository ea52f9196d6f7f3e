/*
 * Starts and stops the speed-line effect held by the player's ExecuteOrder component.
 */
using UnityEngine;

public class SpeedingEffectEF : ISpeedingEffect {
    private SpeedLineManager speedLineManager;
    private FlyController flyController;

	public SpeedingEffectEF(FlyController flyController) {
        this.flyController = flyController;
        ExecuteOrder executeOrder = flyController.gameObject.GetComponent<ExecuteOrder>();
        speedLineManager = executeOrder.speedLineManager;
    }

    /// <summary>
    /// During an aerobatic a start request stops the effect instead; otherwise it starts only if
    /// not already active.
    /// </summary>
    public void StartSpeedUpEffect() {
        if (flyController.isAerobatic) {
            StopSpeedUpEffect();
        } else if (speedLineManager != null && !speedLineManager.isActive) {
            speedLineManager.BeginSpeedLine();
        }
    }

    public void StopSpeedUpEffect() {
        // Stopping also broadcasts ShakeCameraEnd for the speed-up shake, only when lines were
        // active.
        if (speedLineManager != null && speedLineManager.isActive) {
            speedLineManager.StopSpeedLine();
            Messenger<ShakeType>.Broadcast("ShakeCameraEnd", ShakeType.UpSpeed);
        }
    }
}
