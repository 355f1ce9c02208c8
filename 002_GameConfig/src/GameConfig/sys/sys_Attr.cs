/*
 * Deserializes one attribute row: Id, Name, a SortingBase int, and PowerFormula, read in that
 * order.
 */
namespace GameConfig.sys
{

public sealed class Attr : Luban.BeanBase
{
    public Attr(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Name = _buf.ReadString();
        SortingBase = _buf.ReadInt();
        // PowerFormula is stored as plain text, and nothing here parses or evaluates it.
        PowerFormula = _buf.ReadString();
    }

    public static Attr DeserializeAttr(Luban.ByteBuf _buf)
    {
        return new Attr(_buf);
    }

    public readonly int Id;
    public readonly string Name;
    public readonly int SortingBase;
    public readonly string PowerFormula;
   
    public const int __ID__ = -1846578658;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "name:" + Name + ","
        + "sortingBase:" + SortingBase + ","
        + "powerFormula:" + PowerFormula + ","
        + "}";
    }
}

}
