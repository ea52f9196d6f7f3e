using UnityEngine;

/// <summary>
/// Drains energy at 5 units per second each time ReduceEnergy is called.
/// </summary>
public class EnergyProviderEF : IEnergyProvider {
    private PlayerPlaneAction playerPlaneAction;

    public void Init(GameObject player) {
        ExecuteOrder executeOrder = player.GetComponent<ExecuteOrder>();
        playerPlaneAction = executeOrder.playerPlaneAction;
    }

    public bool ReduceEnergy() {
        playerPlaneAction.planeProperty.nowEnergy -= Time.deltaTime * 5;
        // OutOfEnergy is broadcast on every call while energy is at or below zero.
        if (playerPlaneAction.planeProperty.nowEnergy <= 0) {
            Messenger.Broadcast("OutOfEnergy");
            return false;
        }
        return true;
    }
}
