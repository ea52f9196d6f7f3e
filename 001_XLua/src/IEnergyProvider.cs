using UnityEngine;

/// <summary>
/// Energy spent while boosting; ReduceEnergy returns false once there is none left.
/// </summary>
public interface IEnergyProvider
{
    void Init(GameObject player);

    bool ReduceEnergy();
}
