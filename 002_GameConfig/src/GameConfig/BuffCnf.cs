/*
 * Holds one buff definition decoded from a Luban ByteBuf: identity and text, grouping, timing,
 * stacking limits, two BuffRule choices, and the script and effect names to use. The constructor
 * reads sixteen values in a fixed order, DeserializeBuffCnf wraps it, ResolveRef does nothing, and
 * ToString lists every field.
 */
using Luban;
using GameConfig;



namespace GameConfig
{
    public sealed class BuffCnf :  Luban.BeanBase 
    {
        public BuffCnf(Luban.ByteBuf _buf) 
        {
            Id = _buf.ReadInt();
            Name = _buf.ReadString();
            Desc = _buf.ReadString();
            // BuffType is kept as a raw int, not an enum, so any stored value is accepted as is.
            BuffType = _buf.ReadInt();
            BuffGroup = _buf.ReadInt();
            GroupPriority = _buf.ReadInt();
            Duration = _buf.ReadFloat();
            LoopDuration = _buf.ReadFloat();
            // LayerCount and MaxLayerCount are stored as floats; code comparing them with an int
            // layer count does so after the int converts to float.
            LayerCount = _buf.ReadFloat();
            MaxLayerCount = _buf.ReadFloat();
            // LayerRule and DurRule share the BuffRule enum but are separate reads; each int is
            // cast without checking that it names a declared BuffRule member.
            LayerRule = (GameConfig.buffCnf.BuffRule)_buf.ReadInt();
            DurRule = (GameConfig.buffCnf.BuffRule)_buf.ReadInt();
            LayerAutoLost = _buf.ReadBool();
            // Script, EffAnchor and BuffEffect are plain strings; nothing here checks them against
            // EAnchorId or any other list.
            Script = _buf.ReadString();
            EffAnchor = _buf.ReadString();
            BuffEffect = _buf.ReadString();
        }

        public static BuffCnf DeserializeBuffCnf(Luban.ByteBuf _buf)
        {
            return new GameConfig.BuffCnf(_buf);
        }
        public readonly int Id;
        /// <summary>
        /// Buff名称
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// BUFF描述
        /// </summary>
        public readonly string Desc;
        /// <summary>
        /// Buff类型
        /// </summary>
        public readonly int BuffType;
        public readonly int BuffGroup;
        public readonly int GroupPriority;
        /// <summary>
        /// 持续时间
        /// </summary>
        public readonly float Duration;
        /// <summary>
        /// 循环时间 每隔固定时间执行一次脚本
        /// </summary>
        public readonly float LoopDuration;
        /// <summary>
        /// 生效层数
        /// </summary>
        public readonly float LayerCount;
        /// <summary>
        /// 最大层数
        /// </summary>
        public readonly float MaxLayerCount;
        public readonly GameConfig.buffCnf.BuffRule LayerRule;
        public readonly GameConfig.buffCnf.BuffRule DurRule;
        /// <summary>
        /// 叠层自动消失
        /// </summary>
        public readonly bool LayerAutoLost;
        /// <summary>
        /// Buff作用函数
        /// </summary>
        public readonly string Script;
        /// <summary>
        /// 特效节点
        /// </summary>
        public readonly string EffAnchor;
        /// <summary>
        /// 特效资源
        /// </summary>
        public readonly string BuffEffect;

        public const int __ID__ = 1892617192;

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
            + "name:" + Name + ","
            + "desc:" + Desc + ","
            + "buffType:" + BuffType + ","
            + "buffGroup:" + BuffGroup + ","
            + "groupPriority:" + GroupPriority + ","
            + "duration:" + Duration + ","
            + "loopDuration:" + LoopDuration + ","
            + "layerCount:" + LayerCount + ","
            + "maxLayerCount:" + MaxLayerCount + ","
            + "layerRule:" + LayerRule + ","
            + "durRule:" + DurRule + ","
            + "layerAutoLost:" + LayerAutoLost + ","
            + "script:" + Script + ","
            + "effAnchor:" + EffAnchor + ","
            + "buffEffect:" + BuffEffect + ","
            + "}";
        }
    }
}
