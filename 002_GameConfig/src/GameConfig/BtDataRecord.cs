/*
 * Holds a three-field data record (Id, DataName, Desc) decoded in that order from a Luban ByteBuf.
 * It has no references to resolve, and ToString prints the fields as name:value pairs.
 */
using Luban;
using GameConfig;



namespace GameConfig
{
    public sealed class BtDataRecord :  Luban.BeanBase 
    {
        public BtDataRecord(Luban.ByteBuf _buf) 
        {
            // Id comes before both strings in the byte layout, so it must stay the first read.
            Id = _buf.ReadInt();
            DataName = _buf.ReadString();
            Desc = _buf.ReadString();
        }

        public static BtDataRecord DeserializeBtDataRecord(Luban.ByteBuf _buf)
        {
            return new GameConfig.BtDataRecord(_buf);
        }
        /// <summary>
        /// 编号
        /// </summary>
        public readonly int Id;
        public readonly string DataName;
        public readonly string Desc;

        public const int __ID__ = 869129901;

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
            + "dataName:" + DataName + ","
            + "desc:" + Desc + ","
            + "}";
        }
    }
}
