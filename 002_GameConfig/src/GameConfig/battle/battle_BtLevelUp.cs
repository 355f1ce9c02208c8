/*
 * Deserializes one level-up row: an Id, a player level, several per-level integer increases, one
 * vector2, and two further ints. All of them are read in declaration order.
 */
namespace GameConfig.battle
{

public sealed class BtLevelUp : Luban.BeanBase
{
    public BtLevelUp(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        PlayerLevel = _buf.ReadInt();
        powerUp = _buf.ReadInt();
        HpMaxUp = _buf.ReadInt();
        HpRegenUp = _buf.ReadInt();
        SpMaxUp = _buf.ReadInt();
        // SpRegenUp is two floats, X then Y, read by vector2's constructor. Unlike its integer
        // neighbours, this means the data must hold two floats at this point, or num_difficulty
        // and num_exp are read from the wrong bytes.
        SpRegenUp = new GameConfig.vector2(_buf);
        num_difficulty = _buf.ReadInt();
        num_exp = _buf.ReadInt();
    }

    public static BtLevelUp DeserializeBtLevelUp(Luban.ByteBuf _buf)
    {
        return new BtLevelUp(_buf);
    }

    public readonly int Id;
    public readonly int PlayerLevel;
    public readonly int powerUp;
    public readonly int HpMaxUp;
    public readonly int HpRegenUp;
    public readonly int SpMaxUp;
    public readonly GameConfig.vector2 SpRegenUp;
    public readonly int num_difficulty;
    public readonly int num_exp;
   
    public const int __ID__ = 920692145;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "playerLevel:" + PlayerLevel + ","
        + "powerUp:" + powerUp + ","
        + "hpMaxUp:" + HpMaxUp + ","
        + "hpRegenUp:" + HpRegenUp + ","
        + "spMaxUp:" + SpMaxUp + ","
        + "spRegenUp:" + SpRegenUp + ","
        + "num_difficulty:" + num_difficulty + ","
        + "num_exp:" + num_exp + ","
        + "}";
    }
}

}
