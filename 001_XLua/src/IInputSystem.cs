using UnityEngine;

/// <summary>
/// Player steering input: x is pitch and y is turn, each in -1..1.
/// </summary>
public interface IInputSystem
{
    void Init(GameObject player);

    void DoUpdate();

    Vector2 GetInput();

    void SetParams(float sensitivity, Vector2 maxAcceleration, int inputSmoothCacheCnt);

    void SetNeutralVector();

    Vector2 GetMaxAcceleration();

    void Reset();
}
