/*
 * Deserializes one row of five ints, read in declaration order: Id, Weight, const_, coef and cap.
 */
namespace GameConfig.rdm
{

public sealed class Rdm : Luban.BeanBase
{
    public Rdm(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Weight = _buf.ReadInt();
        const_ = _buf.ReadInt();
        coef = _buf.ReadInt();
        cap = _buf.ReadInt();
    }

    public static Rdm DeserializeRdm(Luban.ByteBuf _buf)
    {
        return new Rdm(_buf);
    }

    public readonly int Id;
    public readonly int Weight;
    public readonly int const_;
    public readonly int coef;
    public readonly int cap;
   
    public const int __ID__ = 74316070;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    /// <summary>
    /// ToString prints const_ under the key "const", so the printed key differs from the field
    /// name. Every other key matches its field.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "weight:" + Weight + ","
        + "const:" + const_ + ","
        + "coef:" + coef + ","
        + "cap:" + cap + ","
        + "}";
    }
}

}
