using UnityEngine;

/// <summary>
/// Drains energy at 5 units per second each time ReduceEnergy is called, down to zero.
/// </summary>
public class EnergyProviderEF : IEnergyProvider {
    private PlayerPlaneAction playerPlaneAction;

    public void Init(GameObject player) {
        ExecuteOrder executeOrder = player.GetComponent<ExecuteOrder>();
        playerPlaneAction = executeOrder.playerPlaneAction;
    }

    public bool ReduceEnergy() {
        playerPlaneAction.planeProperty.nowEnergy -= Time.deltaTime * 5;
        // Energy stops at zero; OutOfEnergy is broadcast on every call while there is none.
        if (playerPlaneAction.planeProperty.nowEnergy <= 0) {
            playerPlaneAction.planeProperty.nowEnergy = 0;
            Messenger.Broadcast("OutOfEnergy");
            return false;
        }
        return true;
    }
}
