/*
 * Holds one actor row: identity, ActorType and camp, Hp-, Sp-, shield- and armor-related numbers,
 * damage modifiers, a ResultAttr map, Size and Offset vectors, and a drop count. The constructor
 * reads every field straight from the buffer in declaration order, and ToString prints them back
 * as key:value pairs. ResolveRef does nothing, so none of these values is checked against another
 * table when the tables load.
 */
namespace GameConfig.actor
{

public sealed class Actor : Luban.BeanBase
{
    /// <summary>
    /// The read order is the serialized layout. Inserting, removing or reordering a line shifts
    /// every later read, which corrupts this row and every row after it in the same table.
    /// </summary>
    public Actor(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        ActorName = _buf.ReadString();
        // The int is cast to ActorType without a range check, so a stored 7 is kept as an unnamed
        // enum value rather than rejected.
        Type = (GameConfig.actor.ActorType)_buf.ReadInt();
        AtkTarget = _buf.ReadBool();
        // This is the same unchecked cast. Stored 5 and 6 become Any and Self, which follow All =
        // 4 in CampRelation.
        Campaign = (GameConfig.emit.CampRelation)_buf.ReadInt();
        AiGroup = _buf.ReadString();
        HpMax = _buf.ReadInt();
        HpMaxRate = _buf.ReadFloat();
        HpAcBase = _buf.ReadBool();
        HpRegen = _buf.ReadInt();
        SpMax = _buf.ReadInt();
        SpMaxRate = _buf.ReadFloat();
        // Unlike HpAcBase, SpAcBase is read as an int rather than a bool, so the serialized data
        // must hold an int at this point.
        SpAcBase = _buf.ReadInt();
        SpRegen = _buf.ReadInt();
        Speed = _buf.ReadInt();
        SpeedLand = _buf.ReadInt();
        SpeedEmpty = _buf.ReadInt();
        ShieldReduceMax = _buf.ReadInt();
        ShieldReduceMaxRate = _buf.ReadFloat();
        ShieldReduceMaxBase = _buf.ReadBool();
        ShieldRegenRatio = _buf.ReadInt();
        ArmorReduce = _buf.ReadInt();
        ArmorReduceRate = _buf.ReadFloat();
        ArmorReduceBase = _buf.ReadBool();
        DealMul = _buf.ReadInt();
        DealImproveProtect = _buf.ReadInt();
        DealImprove = _buf.ReadInt();
        // Each entry is an int key followed by a string value, and the entry count is capped at
        // _buf.Size. A key that repeats within one row makes Dictionary.Add throw, which aborts
        // the whole table load.
        ResultAttr = new System.Collections.Generic.Dictionary<int, string>();{int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);for(var i0 = 0 ; i0 < n0 ; i0++) { int _k0; _k0 = _buf.ReadInt(); string _v0; _v0 = _buf.ReadString(); ResultAttr.Add(_k0, _v0); }}
        // Each vector3 is read inline by its own constructor, so its field layout is part of this
        // row's layout.
        Size = new GameConfig.vector3(_buf);
        Offset = new GameConfig.vector3(_buf);
        NumberItemDrop = _buf.ReadInt();
    }

    public static Actor DeserializeActor(Luban.ByteBuf _buf)
    {
        return new Actor(_buf);
    }

    public readonly int Id;
    public readonly string ActorName;
    public readonly GameConfig.actor.ActorType Type;
    public readonly bool AtkTarget;
    public readonly GameConfig.emit.CampRelation Campaign;
    public readonly string AiGroup;
    public readonly int HpMax;
    public readonly float HpMaxRate;
    public readonly bool HpAcBase;
    public readonly int HpRegen;
    public readonly int SpMax;
    public readonly float SpMaxRate;
    public readonly int SpAcBase;
    public readonly int SpRegen;
    public readonly int Speed;
    public readonly int SpeedLand;
    public readonly int SpeedEmpty;
    public readonly int ShieldReduceMax;
    public readonly float ShieldReduceMaxRate;
    public readonly bool ShieldReduceMaxBase;
    public readonly int ShieldRegenRatio;
    public readonly int ArmorReduce;
    public readonly float ArmorReduceRate;
    public readonly bool ArmorReduceBase;
    public readonly int DealMul;
    public readonly int DealImproveProtect;
    public readonly int DealImprove;
    public readonly System.Collections.Generic.Dictionary<int, string> ResultAttr;
    public readonly GameConfig.vector3 Size;
    public readonly GameConfig.vector3 Offset;
    public readonly int NumberItemDrop;
   
    public const int __ID__ = -924692373;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    /// <summary>
    /// Prints every field in declaration order. ResultAttr goes through
    /// Luban.StringUtil.CollectionToString, while Size and Offset use vector3's own ToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "actorName:" + ActorName + ","
        + "type:" + Type + ","
        + "atkTarget:" + AtkTarget + ","
        + "campaign:" + Campaign + ","
        + "aiGroup:" + AiGroup + ","
        + "hpMax:" + HpMax + ","
        + "hpMaxRate:" + HpMaxRate + ","
        + "hpAcBase:" + HpAcBase + ","
        + "hpRegen:" + HpRegen + ","
        + "spMax:" + SpMax + ","
        + "spMaxRate:" + SpMaxRate + ","
        + "spAcBase:" + SpAcBase + ","
        + "spRegen:" + SpRegen + ","
        + "speed:" + Speed + ","
        + "speedLand:" + SpeedLand + ","
        + "speedEmpty:" + SpeedEmpty + ","
        + "shieldReduceMax:" + ShieldReduceMax + ","
        + "shieldReduceMaxRate:" + ShieldReduceMaxRate + ","
        + "shieldReduceMaxBase:" + ShieldReduceMaxBase + ","
        + "shieldRegenRatio:" + ShieldRegenRatio + ","
        + "armorReduce:" + ArmorReduce + ","
        + "armorReduceRate:" + ArmorReduceRate + ","
        + "armorReduceBase:" + ArmorReduceBase + ","
        + "dealMul:" + DealMul + ","
        + "dealImproveProtect:" + DealImproveProtect + ","
        + "dealImprove:" + DealImprove + ","
        + "resultAttr:" + Luban.StringUtil.CollectionToString(ResultAttr) + ","
        + "size:" + Size + ","
        + "offset:" + Offset + ","
        + "numberItemDrop:" + NumberItemDrop + ","
        + "}";
    }
}

}
