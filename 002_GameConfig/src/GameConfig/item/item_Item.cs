namespace GameConfig
{

public sealed class Item : Luban.BeanBase
{
    public Item(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
    }

    public static Item DeserializeItem(Luban.ByteBuf _buf)
    {
        return new Item(_buf);
    }

    public readonly int Id;
   
    public const int __ID__ = 1763312612;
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
