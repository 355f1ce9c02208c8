/*
 * Deserializes one inventory row of five fields: Id, Level, SlotNumber, UpgradeTimeTick, and a
 * sort mode stored as an int.
 */
namespace GameConfig.inventory
{

public sealed class Inventory : Luban.BeanBase
{
    public Inventory(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Level = _buf.ReadInt();
        SlotNumber = _buf.ReadInt();
        UpgradeTimeTick = _buf.ReadInt();
        // InventorySortMode has no 0 member, since Free = 1, so a stored 0 casts to an unnamed
        // value. Stored 6 through 12 map to EArrangeByTime through Pos.
        SortMode = (GameConfig.inventory.InventorySortMode)_buf.ReadInt();
    }

    public static Inventory DeserializeInventory(Luban.ByteBuf _buf)
    {
        return new Inventory(_buf);
    }

    public readonly int Id;
    public readonly int Level;
    public readonly int SlotNumber;
    public readonly int UpgradeTimeTick;
    public readonly GameConfig.inventory.InventorySortMode SortMode;
   
    public const int __ID__ = -1305485903;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "level:" + Level + ","
        + "slotNumber:" + SlotNumber + ","
        + "upgradeTimeTick:" + UpgradeTimeTick + ","
        + "sortMode:" + SortMode + ","
        + "}";
    }
}

}
