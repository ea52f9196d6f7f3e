using UnityEngine;

/// <summary>
/// 低通滤波器
/// </summary>
public class LowPassFilter
{
    public float filteredValue;

    private float tau;
    private int iteration;

    /// <summary>
    /// tau is the time constant in seconds; larger values react more slowly. It must not be zero.
    /// </summary>
    public LowPassFilter(float tau)
    {
        this.tau = tau;
    }

    /// <summary>
    /// filtered_y_k = (tau/(tau + h)) * filtered_y_k-1 + (h/(tau+h)) * raw_y
    /// 
    /// a = tau/(tau + h) = exp(-h/tau)
    /// b = h/(tau+h) = 1-a
    /// 
    /// h: delta time
    /// tau : time coefficient
    /// 
    /// </summary>
    /// <param name="h"></param>
    /// <param name="raw"></param>
    /// <returns></returns>
    public float NextStep(float h, float raw)
    {
        // The first sample is taken as it is, so the output does not ramp up from zero.
        if (iteration == 0)
        {
            filteredValue = raw;
        }
        else
        {
            // Exact exponential form. Example: h 0.02 and tau 0.1 give a of about 0.819, so each
            // step moves the output about 18% toward raw.
            float a = Mathf.Exp(-h / tau);
            filteredValue = (1.0f - a) * raw + a * filteredValue;
        }

        iteration++;
        return filteredValue;
    }

    /// <summary>
    /// Only the counter is cleared; the next NextStep overwrites filteredValue with its raw value.
    /// </summary>
    public void Reset()
    {
        iteration = 0;
    }
}
