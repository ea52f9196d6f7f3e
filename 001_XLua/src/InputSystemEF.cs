/*
 * Chooses between the on-screen joystick and device tilt on every call, using the profile's
 * IsControlPad flag. Init must run first so that the joystick path has its ExecuteOrder component.
 */
using UnityEngine;

[System.Serializable]
public class InputSystemEF : IInputSystem
{
    public InputAcceleration inputAcceleration;
    ExecuteOrder executeOrder;
    Vector2 joystickInput;
    Vector2 maxAcceleration;

    public void Init(GameObject player)
    {
        executeOrder = player.GetComponent<ExecuteOrder>();
    }

    public void DoUpdate()
    {
        if (MonoSingleton<LocalUserProfileManager>.inst.IsControlPad)
        {
            executeOrder.stickControl.UpdateOfJoyStickControl();
            // The joystick value is cached here, so GetInput returns the value from the last
            // DoUpdate.
            joystickInput = executeOrder.stickControl.currentAcceleration;
        }
        else
        {
            inputAcceleration.DoUpdate();
        }
    }

    public Vector2 GetInput()
    {
        if (MonoSingleton<LocalUserProfileManager>.inst.IsControlPad)
        {
            return joystickInput;
        }
        else
        {
            return inputAcceleration.currentAcceleration;
        }
    }

    public void SetParams(float sensitivity, Vector2 maxAcceleration, int inputSmoothCacheCnt)
    {
        // The value is stored in both modes, so GetMaxAcceleration reports it even when the
        // joystick is active. The tilt settings are applied only in tilt mode.
        this.maxAcceleration = maxAcceleration;
        if (MonoSingleton<LocalUserProfileManager>.inst.IsControlPad)
        {
        }
        else
        {
            inputAcceleration.maxAcceleration = maxAcceleration;
            inputAcceleration.inputSmoothCacheCnt = inputSmoothCacheCnt;
            inputAcceleration.sensitivity = sensitivity;
        }
    }

    public void SetNeutralVector()
    {
        if (MonoSingleton<LocalUserProfileManager>.inst.IsControlPad)
        {
        }
        else
        {
            inputAcceleration.SetNeutralVector();
        }
    }

    public Vector2 GetMaxAcceleration()
    {
        return maxAcceleration;
    }

    public void Reset()
    {
        // Resets only the tilt input, whichever mode is active.
        inputAcceleration.ResetInput();
    }
}
