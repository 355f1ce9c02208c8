/*
 * Deserializes one equipment row: Id, Power, AtkMln, MulDamageType, and result_attr, a map from
 * int keys to strings.
 */
namespace GameConfig.item
{

public sealed class Equip : Luban.BeanBase
{
    public Equip(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Power = _buf.ReadInt();
        AtkMln = _buf.ReadInt();
        // MulDamageType is kept as a raw int and is not cast to DamageType, so callers receive the
        // stored number unchanged.
        MulDamageType = _buf.ReadInt();
        // Each entry is an int key followed by a string value, and the count is capped at
        // _buf.Size. A key repeated within one row throws from Dictionary.Add and aborts the table
        // load.
        result_attr = new System.Collections.Generic.Dictionary<int, string>();{int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);for(var i0 = 0 ; i0 < n0 ; i0++) { int _k0; _k0 = _buf.ReadInt(); string _v0; _v0 = _buf.ReadString(); result_attr.Add(_k0, _v0); }}
    }

    public static Equip DeserializeEquip(Luban.ByteBuf _buf)
    {
        return new Equip(_buf);
    }

    public readonly int Id;
    public readonly int Power;
    public readonly int AtkMln;
    public readonly int MulDamageType;
    public readonly System.Collections.Generic.Dictionary<int, string> result_attr;
   
    public const int __ID__ = -536009170;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "power:" + Power + ","
        + "atkMln:" + AtkMln + ","
        + "mulDamageType:" + MulDamageType + ","
        + "result_attr:" + Luban.StringUtil.CollectionToString(result_attr) + ","
        + "}";
    }
}

}
