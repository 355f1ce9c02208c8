/*
 * Deserializes one perk row: a rarity and an effect mode stored as ints and cast to enums, upgrade
 * and multiplier numbers, a Font value, a list of BuffId entries built from JSON, a UniqueId
 * string, and a SellReturn value. All fields are read in declaration order, and ResolveRef is
 * empty.
 */
namespace GameConfig.perk
{

public sealed class Perk : Luban.BeanBase
{
    public Perk(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Rarity = (GameConfig.perk.PerkRarity)_buf.ReadInt();
        // In PerkEffectMode, 0 is Include and 1 is Solo, while 2 and 3 become def and Personal.
        // Any other number casts to an unnamed value.
        EffectMode = (GameConfig.perk.PerkEffectMode)_buf.ReadInt();
        UpgradeExpMln = _buf.ReadInt();
        MultiplierBase = _buf.ReadInt();
        MultiplierExp = _buf.ReadInt();
        MultiplierMax = _buf.ReadInt();
        Font = _buf.ReadInt();
        // The string is parsed by Newtonsoft.Json into a list of JArray, which is then handed to
        // BuffId.FromJson to build EquipEffects. Malformed text throws here and aborts the perk
        // table.
        EquipEffects = BuffId.FromJson(Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<Newtonsoft.Json.Linq.JArray>>(_buf.ReadString()));
        UniqueId = _buf.ReadString();
        SellReturn = _buf.ReadInt();
    }

    public static Perk DeserializePerk(Luban.ByteBuf _buf)
    {
        return new Perk(_buf);
    }

    public readonly int Id;
    public readonly GameConfig.perk.PerkRarity Rarity;
    public readonly GameConfig.perk.PerkEffectMode EffectMode;
    public readonly int UpgradeExpMln;
    public readonly int MultiplierBase;
    public readonly int MultiplierExp;
    public readonly int MultiplierMax;
    public readonly int Font;
    public readonly System.Collections.Generic.List<BuffId> EquipEffects;
    public readonly string UniqueId;
    public readonly int SellReturn;
   
    public const int __ID__ = -70159762;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "rarity:" + Rarity + ","
        + "effectMode:" + EffectMode + ","
        + "upgradeExpMln:" + UpgradeExpMln + ","
        + "multiplierBase:" + MultiplierBase + ","
        + "multiplierExp:" + MultiplierExp + ","
        + "multiplierMax:" + MultiplierMax + ","
        + "font:" + Font + ","
        + "equipEffects:" + Luban.StringUtil.CollectionToString(EquipEffects) + ","
        + "uniqueId:" + UniqueId + ","
        + "sellReturn:" + SellReturn + ","
        + "}";
    }
}

}
