/// <summary>A missile launch sent to the other copies of its shooter: the missile, its target and shooter by name, and how it was fired.</summary>
public class RpcMissilePack : SerializePropertyBase
{
    public MissileProperty missileProperty;
    public string targetStr;
    public string firerStr;
    public Camps camp;
    public int viewID;
    public string gameObjectName;
    public bool isLeft;
    public string plane;

    public RpcMissilePack()
    {
    }

    public RpcMissilePack(string str) : base(str) { }
}
