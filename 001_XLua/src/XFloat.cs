using System;

/// <summary>
/// A float kept away from plain memory scanners: its bits are stored masked with a key of its own.
/// </summary>
public class XFloat
{
    private readonly int key = UnityEngine.Random.Range(1, int.MaxValue);
    private int masked;

    public XFloat()
    {
        Value = 0f;
    }

    public XFloat(float value)
    {
        Value = value;
    }

    public float Value
    {
        get { return BitConverter.Int32BitsToSingle(masked ^ key); }
        set { masked = BitConverter.SingleToInt32Bits(value) ^ key; }
    }
}
