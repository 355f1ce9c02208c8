/*
 * Deserializes a stage row that carries only an integer Id. ResolveRef is empty and ToString
 * prints just that Id.
 */
namespace GameConfig.battle
{

public sealed class BtStage : Luban.BeanBase
{
    public BtStage(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
    }

    public static BtStage DeserializeBtStage(Luban.ByteBuf _buf)
    {
        return new BtStage(_buf);
    }

    public readonly int Id;
   
    public const int __ID__ = -705190725;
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
