/*
 * Deserializes one row made of an integer Id and two string lists, OpenExpr and CloseExpr, read in
 * that order. ResolveRef is empty because nothing here points into another table.
 */
namespace GameConfig
{

public sealed class UicfgMain : Luban.BeanBase
{
    /// <summary>
    /// Fields are read in exactly the order they were written. Each list is a size prefix followed
    /// by that many strings, with the count capped at _buf.Size: a declared count of 500 with Size
    /// 120 allocates and reads at most 120 entries.
    /// </summary>
    public UicfgMain(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        {int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);OpenExpr = new System.Collections.Generic.List<string>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { string _e0;  _e0 = _buf.ReadString(); OpenExpr.Add(_e0);}}
        {int n1 = System.Math.Min(_buf.ReadSize(), _buf.Size);CloseExpr = new System.Collections.Generic.List<string>(n1);for(var i1 = 0 ; i1 < n1 ; i1++) { string _e1;  _e1 = _buf.ReadString(); CloseExpr.Add(_e1);}}
    }

    public static UicfgMain DeserializeUicfgMain(Luban.ByteBuf _buf)
    {
        return new UicfgMain(_buf);
    }

    public readonly int Id;
    public readonly System.Collections.Generic.List<string> OpenExpr;
    public readonly System.Collections.Generic.List<string> CloseExpr;
   
    public const int __ID__ = -17077495;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "openExpr:" + Luban.StringUtil.CollectionToString(OpenExpr) + ","
        + "closeExpr:" + Luban.StringUtil.CollectionToString(CloseExpr) + ","
        + "}";
    }
}

}
