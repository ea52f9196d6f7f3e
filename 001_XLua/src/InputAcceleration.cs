/*
 * Turns device tilt into a 2D input in [-1, 1]. Each update averages the raw accelerometer reading
 * and projects it onto the two axes captured by SetNeutralVector. It then swaps and negates the
 * results, scales them by sensitivity, flips x when the profile's IsRevertY is set, divides by
 * maxAcceleration and clamps.
 */
using UnityEngine;

[System.Serializable]
public class InputAcceleration
{
    public float sensitivity = 1f;

    public Vector2 currentAcceleration;
    public Vector2 maxAcceleration = new Vector2(0.3946309f, 0.4369127f);

    [Range(-1f, 1f)]
    public float manualX = 0;
    [Range(-1f, 1f)]
    public float manualY = 0;

    public int inputSmoothCacheCnt = 6;

    /// <summary>
    /// Both axes stay zero until SetNeutralVector runs, so the input is zero until then.
    /// </summary>
    Vector3 ax = new Vector3();
    Vector3 az = new Vector3();

    Vector3 cacheResult;

    public void DoUpdate()
    {
        currentAcceleration = GetAcceleration();

        currentAcceleration.x = Mathf.Clamp(currentAcceleration.x, -1, 1);
        currentAcceleration.y = Mathf.Clamp(currentAcceleration.y, -1, 1);
    }

    Vector2 GetAcceleration()
    {
        Vector3 currentInput = StripNoise(Input.acceleration);
        Vector2 retVal = Vector2.zero;

        retVal.x = -Vector3.Dot(currentInput, ax);
        retVal.y = -Vector3.Dot(currentInput, az);

        var temp = retVal.x;
        retVal.x = -retVal.y;
        retVal.y = -temp;

        retVal = retVal * sensitivity;

        if (MonoSingleton<LocalUserProfileManager>.inst.IsRevertY)
        {
            retVal.x = -retVal.x;
        }

        retVal.x = retVal.x / maxAcceleration.x;
        retVal.y = retVal.y / maxAcceleration.y;

        return new Vector2(-retVal.x, retVal.y);
    }

    public void SetNeutralVector()
    {
        Vector3 input = Input.acceleration;

        // Both axes are perpendicular to the neutral gravity reading, so once smoothing settles,
        // holding the device in that pose gives zero input.
        az = Vector3.Cross(input, new Vector3(1, 0, 0)).normalized;
        ax = Vector3.Cross(az, input).normalized;
    }

    public void ResetInput()
    {
        Input.ResetInputAxes();
        currentAcceleration = Vector2.zero;
        cacheResult = Vector3.zero;
    }

    Vector3 StripNoise(Vector3 currentInput)
    {
        // Keeps a running average: with a count of 6, the result moves one sixth of the way toward
        // each new reading.
        cacheResult = (cacheResult * (inputSmoothCacheCnt - 1) + currentInput) / inputSmoothCacheCnt;
        return cacheResult;
    }
}
