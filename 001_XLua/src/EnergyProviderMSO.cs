/*
 * Energy provider that never drains: ReduceEnergy always reports energy left.
 */
using UnityEngine;

public class EnergyProviderMSO : IEnergyProvider {
    #region IEnergyProvider implementation

    public void Init(GameObject player) {}

    public bool ReduceEnergy() {
        return true;//do nothing;
    }

    #endregion
}
