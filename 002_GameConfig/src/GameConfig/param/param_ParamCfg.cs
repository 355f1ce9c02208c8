/*
 * Deserializes one parameter row of three strings: Id, Value and Desc. Value is kept as text, and
 * nothing here converts it to a number.
 */
namespace GameConfig.param
{

public sealed class ParamCfg : Luban.BeanBase
{
    public ParamCfg(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadString();
        Value = _buf.ReadString();
        Desc = _buf.ReadString();
    }

    public static ParamCfg DeserializeParamCfg(Luban.ByteBuf _buf)
    {
        return new ParamCfg(_buf);
    }

    public readonly string Id;
    public readonly string Value;
    public readonly string Desc;
   
    public const int __ID__ = 326303015;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "value:" + Value + ","
        + "desc:" + Desc + ","
        + "}";
    }
}

}
