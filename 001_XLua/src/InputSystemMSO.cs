/*
 * Provides tilt-only input: every call forwards to inputAcceleration, and Init ignores the player
 * object.
 */
using UnityEngine;

[System.Serializable]
public class InputSystemMSO : IInputSystem
{
    public InputAcceleration inputAcceleration;

    public void Init(GameObject player)
    {
    }

    public void DoUpdate()
    {
        inputAcceleration.DoUpdate();
    }

    public Vector2 GetInput()
    {
        return inputAcceleration.currentAcceleration;
    }

    public void Reset()
    {
        inputAcceleration.ResetInput();
    }

    public void SetParams(float sensitivity, Vector2 maxAcceleration, int inputSmoothCacheCnt)
    {
        inputAcceleration.maxAcceleration = maxAcceleration;
        inputAcceleration.inputSmoothCacheCnt = inputSmoothCacheCnt;
        inputAcceleration.sensitivity = sensitivity;
    }

    public void SetNeutralVector()
    {
        inputAcceleration.SetNeutralVector();
    }

    public Vector2 GetMaxAcceleration()
    {
        // Returns the live value inside inputAcceleration, so it reflects the last SetParams call
        // or the inspector default.
        return inputAcceleration.maxAcceleration;
    }
}
