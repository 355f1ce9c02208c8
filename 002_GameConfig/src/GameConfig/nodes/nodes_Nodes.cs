/*
 * Deserializes one node row keyed by a string Id. It holds a name, an int BelongTo, a Children
 * list kept as raw JSON arrays, mode and signal strings, float parameters Degree, A, B and T, an
 * Offset vector, and speed, direction, row and spawn settings. Children arrives as a JSON string
 * inside the binary buffer and is parsed with Newtonsoft.Json while the row is being built, so
 * malformed text throws and aborts loading of the whole table.
 */
namespace GameConfig.nodes
{

public sealed class Nodes : Luban.BeanBase
{
    public Nodes(Luban.ByteBuf _buf) 
    {
        // Id is read as a string, which is why TbNodes keys its dictionary by string rather than
        // int.
        Id = _buf.ReadString();
        NodeName = _buf.ReadString();
        BelongTo = _buf.ReadInt();
        // The text must be a JSON array of arrays: for example, [[1,2],["a"]] gives two JArray
        // entries. Their elements stay untyped JToken values for callers to interpret.
        Children = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<Newtonsoft.Json.Linq.JArray>>(_buf.ReadString());
        Mode = _buf.ReadString();
        SignalOut = _buf.ReadString();
        SignalIn = _buf.ReadString();
        Degree = _buf.ReadFloat();
        A = _buf.ReadFloat();
        B = _buf.ReadFloat();
        T = _buf.ReadFloat();
        // This vector3 is read inline between float fields, so every field after it depends on it
        // consuming exactly its own layout.
        Offset = new vector3(_buf);
        Speed = _buf.ReadFloat();
        StartDirection = _buf.ReadInt();
        Direction = _buf.ReadInt();
        LastRow = _buf.ReadBool();
        LastRowRotate = _buf.ReadFloat();
        RotateBullet = _buf.ReadBool();
        SpawnInterval = _buf.ReadInt();
    }

    public static Nodes DeserializeNodes(Luban.ByteBuf _buf)
    {
        return new Nodes(_buf);
    }

    public readonly string Id;
    public readonly string NodeName;
    public readonly int BelongTo;
    public readonly System.Collections.Generic.List<Newtonsoft.Json.Linq.JArray> Children;
    public readonly string Mode;
    public readonly string SignalOut;
    public readonly string SignalIn;
    public readonly float Degree;
    public readonly float A;
    public readonly float B;
    public readonly float T;
    public readonly GameConfig.vector3 Offset;
    public readonly float Speed;
    public readonly int StartDirection;
    public readonly int Direction;
    public readonly bool LastRow;
    public readonly float LastRowRotate;
    public readonly bool RotateBullet;
    public readonly int SpawnInterval;
   
    public const int __ID__ = 174055076;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "nodeName:" + NodeName + ","
        + "belongTo:" + BelongTo + ","
        + "children:" + Luban.StringUtil.CollectionToString(Children) + ","
        + "mode:" + Mode + ","
        + "signalOut:" + SignalOut + ","
        + "signalIn:" + SignalIn + ","
        + "degree:" + Degree + ","
        + "a:" + A + ","
        + "b:" + B + ","
        + "t:" + T + ","
        + "offset:" + Offset + ","
        + "speed:" + Speed + ","
        + "startDirection:" + StartDirection + ","
        + "direction:" + Direction + ","
        + "lastRow:" + LastRow + ","
        + "lastRowRotate:" + LastRowRotate + ","
        + "rotateBullet:" + RotateBullet + ","
        + "spawnInterval:" + SpawnInterval + ","
        + "}";
    }
}

}
