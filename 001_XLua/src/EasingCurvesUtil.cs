/// <summary>
/// Easing functions: each maps value (0..1 over the move) to start..end. They do not clamp value.
/// </summary>
public class EasingCurvesUtil
{
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeInOutCubic
    }

    public static float Ease(EaseType type, float start, float end, float value)
    {
        switch (type)
        {
            case EaseType.easeInQuad:
                return easeInQuad(start, end, value);
            case EaseType.easeInOutCubic:
                return easeInOutCubic(start, end, value);
            // Any other value, including a cast integer outside the enum, falls back to linear.
            default:
                return linear(start, end, value);
        }
    }

    public static float linear(float start, float end, float value)
    {
        return start + (end - start) * value;
    }

    public static float easeInQuad(float start, float end, float value)
    {
        // Starts slowly: with start 0, end 10 and value 0.5 the result is 2.5.
        return start + (end - start) * value * value;
    }

    public static float easeInOutCubic(float start, float end, float value)
    {
        // Doubling splits the move into two halves. The first half eases in with a cube. The
        // second half, shifted to the range -1..0, eases out. Value 0.5 gives exactly the
        // midpoint, and 0.25 gives one sixteenth of the way.
        value *= 2f;
        if (value < 1f)
        {
            return start + (end - start) * 0.5f * value * value * value;
        }
        value -= 2f;
        return start + (end - start) * 0.5f * (value * value * value + 2f);
    }
}
