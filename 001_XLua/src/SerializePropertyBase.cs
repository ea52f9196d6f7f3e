/*
 * Base class whose string constructor and ToString both pass the object to VL.Utils, one to fill
 * it from a string and the other to write it out.
 */
using UnityEngine;

public class SerializePropertyBase
{
    public SerializePropertyBase()
    {
    }
    public SerializePropertyBase(string str)
    {
        VL.Utils.NetStringConstruct(this, str);
    }
    public override string ToString()
    {
        return VL.Utils.NetToString(this);
    }
}
