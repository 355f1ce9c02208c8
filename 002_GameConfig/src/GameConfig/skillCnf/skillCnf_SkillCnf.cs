/*
 * Deserializes one skill row of 28 fields, read in declaration order. They are ints, bools, one
 * float and two strings, covering casting, cooldown, action timing, visibility flags, lifetime and
 * price-related numbers. Fields such as DataRecordId and PersistentBuff are plain ints, and
 * ResolveRef is empty, so no value is checked against another table when the tables load. A caller
 * that uses such a number as a key elsewhere must handle it being missing.
 */
namespace GameConfig.skillCnf
{

public sealed class SkillCnf : Luban.BeanBase
{
    /// <summary>
    /// Bools and ints alternate here, so reading any field with the wrong type or order misaligns
    /// every later one. For example, swapping CastSelf and Level would read Level's bytes as a
    /// bool.
    /// </summary>
    public SkillCnf(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        DetailIds = _buf.ReadInt();
        CastSelf = _buf.ReadBool();
        Level = _buf.ReadInt();
        KeyName = _buf.ReadString();
        ActorName = _buf.ReadString();
        DataRecordId = _buf.ReadInt();
        // Atkspd is the only float in the row.
        Atkspd = _buf.ReadFloat();
        CastMax = _buf.ReadInt();
        NumAlwaysFirst = _buf.ReadBool();
        SpURemain = _buf.ReadBool();
        OnCd = _buf.ReadBool();
        CdTime = _buf.ReadInt();
        AlwaysTrigger = _buf.ReadBool();
        ActionLockRemove = _buf.ReadBool();
        ActionRemain = _buf.ReadInt();
        Interval = _buf.ReadInt();
        IsRuaShift = _buf.ReadBool();
        IsHideSkill = _buf.ReadBool();
        Lifetime = _buf.ReadInt();
        PersistentBuff = _buf.ReadInt();
        CdRemain = _buf.ReadBool();
        PreCd = _buf.ReadInt();
        HideInSkillPanel = _buf.ReadBool();
        CoolReduceTick = _buf.ReadInt();
        CastMaxAddition = _buf.ReadInt();
        CopySpaceCostAddition = _buf.ReadInt();
        ItemPriceMln = _buf.ReadInt();
    }

    public static SkillCnf DeserializeSkillCnf(Luban.ByteBuf _buf)
    {
        return new SkillCnf(_buf);
    }

    public readonly int Id;
    public readonly int DetailIds;
    public readonly bool CastSelf;
    public readonly int Level;
    public readonly string KeyName;
    public readonly string ActorName;
    public readonly int DataRecordId;
    public readonly float Atkspd;
    public readonly int CastMax;
    public readonly bool NumAlwaysFirst;
    public readonly bool SpURemain;
    public readonly bool OnCd;
    public readonly int CdTime;
    public readonly bool AlwaysTrigger;
    public readonly bool ActionLockRemove;
    public readonly int ActionRemain;
    public readonly int Interval;
    public readonly bool IsRuaShift;
    public readonly bool IsHideSkill;
    public readonly int Lifetime;
    public readonly int PersistentBuff;
    public readonly bool CdRemain;
    public readonly int PreCd;
    public readonly bool HideInSkillPanel;
    public readonly int CoolReduceTick;
    public readonly int CastMaxAddition;
    public readonly int CopySpaceCostAddition;
    public readonly int ItemPriceMln;
   
    public const int __ID__ = 1233502381;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    /// <summary>
    /// Keys lowercase the first letter of each field name, as with isRuaShift or onCd. The one
    /// exception is SpURemain, which is printed as spuRemain.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "detailIds:" + DetailIds + ","
        + "castSelf:" + CastSelf + ","
        + "level:" + Level + ","
        + "keyName:" + KeyName + ","
        + "actorName:" + ActorName + ","
        + "dataRecordId:" + DataRecordId + ","
        + "atkspd:" + Atkspd + ","
        + "castMax:" + CastMax + ","
        + "numAlwaysFirst:" + NumAlwaysFirst + ","
        + "spuRemain:" + SpURemain + ","
        + "onCd:" + OnCd + ","
        + "cdTime:" + CdTime + ","
        + "alwaysTrigger:" + AlwaysTrigger + ","
        + "actionLockRemove:" + ActionLockRemove + ","
        + "actionRemain:" + ActionRemain + ","
        + "interval:" + Interval + ","
        + "isRuaShift:" + IsRuaShift + ","
        + "isHideSkill:" + IsHideSkill + ","
        + "lifetime:" + Lifetime + ","
        + "persistentBuff:" + PersistentBuff + ","
        + "cdRemain:" + CdRemain + ","
        + "preCd:" + PreCd + ","
        + "hideInSkillPanel:" + HideInSkillPanel + ","
        + "coolReduceTick:" + CoolReduceTick + ","
        + "castMaxAddition:" + CastMaxAddition + ","
        + "copySpaceCostAddition:" + CopySpaceCostAddition + ","
        + "itemPriceMln:" + ItemPriceMln + ","
        + "}";
    }
}

}
