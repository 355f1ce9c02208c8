/*
 * Holds one attribute configuration row decoded from a Luban ByteBuf. The constructor reads the
 * seven fields in serialized order, DeserializeAttr wraps it, and ToString prints them, showing
 * Influence as a bracketed list.
 */
using Luban;
using GameConfig;



namespace GameConfig
{
    public sealed class Attr :  Luban.BeanBase 
    {
        public Attr(Luban.ByteBuf _buf) 
        {
            Id = _buf.ReadInt();
            AttrName = _buf.ReadString();
            Desc = _buf.ReadString();
            DefaultVal = _buf.ReadFloat();
            Min = _buf.ReadFloat();
            {int n1 = System.Math.Min(_buf.ReadSize(), _buf.Size);Influence = new string[n1];for(var i1 = 0 ; i1 < n1 ; i1++) { string _e1;  _e1 = _buf.ReadString();  Influence[i1] = _e1;}}
            // Influence, read just above, is a fixed-length array sized from ReadSize capped at
            // _buf.Size; a zero count gives an empty array, not null.
            IsPercent = _buf.ReadBool();
        }

        public static Attr DeserializeAttr(Luban.ByteBuf _buf)
        {
            return new GameConfig.Attr(_buf);
        }
        /// <summary>
        /// 编号
        /// </summary>
        public readonly int Id;
        /// <summary>
        /// 属性名
        /// </summary>
        public readonly string AttrName;
        /// <summary>
        /// 描述
        /// </summary>
        public readonly string Desc;
        /// <summary>
        /// 默认值
        /// </summary>
        public readonly float DefaultVal;
        /// <summary>
        /// 最小值
        /// </summary>
        public readonly float Min;
        /// <summary>
        /// 属性类型列表
        /// </summary>
        public readonly string[] Influence;
        /// <summary>
        /// 百分比属性
        /// </summary>
        public readonly bool IsPercent;

        public const int __ID__ = 2051601;

        public override int GetTypeId()
        {
            return __ID__;
        }

        /// <summary>
        /// No-op; the strings in Influence are kept as read and are not resolved against any table.
        /// </summary>
        public void ResolveRef(Tables tables)
        {
        }

        /// <summary>
        /// Output ends with a trailing comma before the brace, e.g. "{ id:1,...,isPercent:True,}".
        /// </summary>
        public override string ToString()
        {
            return "{ "
            + "id:" + Id + ","
            + "attrName:" + AttrName + ","
            + "desc:" + Desc + ","
            + "defaultVal:" + DefaultVal + ","
            + "min:" + Min + ","
            + "influence:" + Luban.StringUtil.CollectionToString(Influence) + ","
            + "isPercent:" + IsPercent + ","
            + "}";
        }
    }
}
