using UnityEngine;

/// <summary>Missile attack of an ordinary AI plane: it fires with its fire chance.</summary>
public class AIFireState : FireState
{
    protected override bool WillFire(AIEntity entity)
    {
        return Random.value < entity.fireProb;
    }
}
