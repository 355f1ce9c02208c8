/*
 * Deserializes one data record row: a file name and path, a self-destroy flag, layer, width and
 * height, an Rle flag, First, an IsVertical flag, an Offset vector, and a payload spread across an
 * int, a float, a string and a byte array. All of these are read in declaration order.
 */
namespace GameConfig.sys
{

public sealed class BtDataRecord : Luban.BeanBase
{
    public BtDataRecord(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Filename = _buf.ReadString();
        Path = _buf.ReadString();
        SelfDestory = _buf.ReadBool();
        Layer = _buf.ReadInt();
        Width = _buf.ReadInt();
        Height = _buf.ReadInt();
        // Rle and IsVertical are only stored here, and this class does not decode or expand
        // DataBytes according to them.
        Rle = _buf.ReadBool();
        First = _buf.ReadInt();
        IsVertical = _buf.ReadBool();
        Offset = new vector3(_buf);
        DataInt = _buf.ReadInt();
        DataFloat = _buf.ReadFloat();
        DataString = _buf.ReadString();
        // DataBytes is the last field read. ToString prints it through CollectionToString, so a
        // large payload produces a long string.
        DataBytes = _buf.ReadBytes();
    }

    public static BtDataRecord DeserializeBtDataRecord(Luban.ByteBuf _buf)
    {
        return new BtDataRecord(_buf);
    }

    public readonly int Id;
    public readonly string Filename;
    public readonly string Path;
    public readonly bool SelfDestory;
    public readonly int Layer;
    public readonly int Width;
    public readonly int Height;
    public readonly bool Rle;
    public readonly int First;
    public readonly bool IsVertical;
    public readonly GameConfig.vector3 Offset;
    public readonly int DataInt;
    public readonly float DataFloat;
    public readonly string DataString;
    public readonly byte[] DataBytes;
   
    public const int __ID__ = -645469424;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "filename:" + Filename + ","
        + "path:" + Path + ","
        + "selfDestory:" + SelfDestory + ","
        + "layer:" + Layer + ","
        + "width:" + Width + ","
        + "height:" + Height + ","
        + "rle:" + Rle + ","
        + "first:" + First + ","
        + "isVertical:" + IsVertical + ","
        + "offset:" + Offset + ","
        + "dataInt:" + DataInt + ","
        + "dataFloat:" + DataFloat + ","
        + "dataString:" + DataString + ","
        + "dataBytes:" + Luban.StringUtil.CollectionToString(DataBytes) + ","
        + "}";
    }
}

}
