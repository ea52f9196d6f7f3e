/// <summary>
/// What the player sees while boosting.
/// </summary>
public interface ISpeedingEffect
{
    void StartSpeedUpEffect();

    void StopSpeedUpEffect();
}
