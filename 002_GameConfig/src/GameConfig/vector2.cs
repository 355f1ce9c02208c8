/*
 * A value type of two floats, X then Y, read from the buffer in that order. Its ResolveRef is
 * empty.
 */
namespace GameConfig
{

public struct vector2 
{
    public vector2(Luban.ByteBuf _buf)
    {
        X = _buf.ReadFloat();
        Y = _buf.ReadFloat();
    }

    public static vector2 Deserializevector2(Luban.ByteBuf _buf)
    {
        return new vector2(_buf);
    }

    public readonly float X;
    public readonly float Y;
   
    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

        public override string ToString()
    {
        return "{ "
        + "x:" + X + ","
        + "y:" + Y + ","
        + "}";
    }
}

}
