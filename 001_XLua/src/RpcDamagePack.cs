/// <summary>A hit sent to the other copies of a unit: who hit it, how hard, with what (DamageSource as int).</summary>
public class RpcDamagePack : SerializePropertyBase
{
    public string damageName;
    public float damage;
    public int ds;

    public RpcDamagePack()
    {
    }

    public RpcDamagePack(string str) : base(str) { }

    public DamageSource GetDamageSource()
    {
        return (DamageSource)ds;
    }
}
