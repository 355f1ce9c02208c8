/*
 * Deserializes a chapter row that carries only an integer Id. ResolveRef is empty and ToString
 * prints just that Id.
 */
namespace GameConfig.battle
{

public sealed class BtChapter : Luban.BeanBase
{
    public BtChapter(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
    }

    public static BtChapter DeserializeBtChapter(Luban.ByteBuf _buf)
    {
        return new BtChapter(_buf);
    }

    public readonly int Id;
   
    public const int __ID__ = 1504401396;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "}";
    }
}

}
