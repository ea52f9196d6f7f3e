/// <summary>
/// An int kept away from plain memory scanners: it is stored masked with a key of its own.
/// </summary>
public class XInt
{
    private readonly int key = UnityEngine.Random.Range(1, int.MaxValue);
    private int masked;

    public XInt()
    {
        Value = 0;
    }

    public XInt(int value)
    {
        Value = value;
    }

    public int Value
    {
        get { return masked ^ key; }
        set { masked = value ^ key; }
    }
}
