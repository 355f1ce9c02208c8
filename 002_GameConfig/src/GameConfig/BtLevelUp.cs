/*
 * Holds one level-up row: an Id, the Exp value and four float increments, all read from a Luban
 * ByteBuf in fixed order by the constructor and exposed as readonly fields.
 */
using Luban;
using GameConfig;



namespace GameConfig
{
    public sealed class BtLevelUp :  Luban.BeanBase 
    {
        public BtLevelUp(Luban.ByteBuf _buf) 
        {
            Id = _buf.ReadInt();
            // Exp and the four increments are consecutive floats, so the order of these five reads
            // decides which stored value lands in which field; swapping two lines silently
            // exchanges their values instead of failing.
            Exp = _buf.ReadFloat();
            HpIncrease = _buf.ReadFloat();
            DefIncrease = _buf.ReadFloat();
            SpdIncrease = _buf.ReadFloat();
            AtkRangeIncrease = _buf.ReadFloat();
        }

        public static BtLevelUp DeserializeBtLevelUp(Luban.ByteBuf _buf)
        {
            return new GameConfig.BtLevelUp(_buf);
        }
        /// <summary>
        /// 等级
        /// </summary>
        public readonly int Id;
        /// <summary>
        /// 所需经验
        /// </summary>
        public readonly float Exp;
        public readonly float HpIncrease;
        public readonly float DefIncrease;
        public readonly float SpdIncrease;
        public readonly float AtkRangeIncrease;

        public const int __ID__ = -1290903443;

        public override int GetTypeId()
        {
            return __ID__;
        }

        public void ResolveRef(Tables tables)
        {
        }

        public override string ToString()
        {
            return "{ "
            + "id:" + Id + ","
            + "exp:" + Exp + ","
            + "hpIncrease:" + HpIncrease + ","
            + "defIncrease:" + DefIncrease + ","
            + "spdIncrease:" + SpdIncrease + ","
            + "atkRangeIncrease:" + AtkRangeIncrease + ","
            + "}";
        }
    }
}
