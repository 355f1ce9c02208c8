/*
 * Deserializes one orbit row keyed by a string Key. It holds a Dt string, vectors O, Turn and
 * Size, a Follow string, and __Turn__, a list of JSON arrays parsed from a string during
 * construction.
 */
namespace GameConfig.orbit
{

public sealed class OrbitCnf : Luban.BeanBase
{
    public OrbitCnf(Luban.ByteBuf _buf) 
    {
        Key = _buf.ReadString();
        Dt = _buf.ReadString();
        O = new vector3(_buf);
        Follow = _buf.ReadString();
        Turn = new vector3(_buf);
        // __Turn__ is read right after Turn from a separate JSON string, independent of the
        // vector. Malformed JSON throws from JsonConvert and stops the table load.
        __Turn__ = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<Newtonsoft.Json.Linq.JArray>>(_buf.ReadString());
        Size = new vector3(_buf);
    }

    public static OrbitCnf DeserializeOrbitCnf(Luban.ByteBuf _buf)
    {
        return new OrbitCnf(_buf);
    }

    public readonly string Key;
    public readonly string Dt;
    public readonly GameConfig.vector3 O;
    public readonly string Follow;
    public readonly GameConfig.vector3 Turn;
    public readonly System.Collections.Generic.List<Newtonsoft.Json.Linq.JArray> __Turn__;
    public readonly GameConfig.vector3 Size;
   
    public const int __ID__ = -2067559622;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "key:" + Key + ","
        + "dt:" + Dt + ","
        + "o:" + O + ","
        + "follow:" + Follow + ","
        + "turn:" + Turn + ","
        + "__turn__:" + Luban.StringUtil.CollectionToString(__Turn__) + ","
        + "size:" + Size + ","
        + "}";
    }
}

}
