/*
 * A read-only config struct of three floats, read from a Luban ByteBuf in X, Y, Z order.
 * ResolveRef is empty because the struct holds no references.
 */
namespace GameConfig
{

public struct vector3 
{
    public vector3(Luban.ByteBuf _buf)
    {
        X = _buf.ReadFloat();
        Y = _buf.ReadFloat();
        Z = _buf.ReadFloat();
    }

    public static vector3 Deserializevector3(Luban.ByteBuf _buf)
    {
        return new vector3(_buf);
    }

    public readonly float X;
    public readonly float Y;
    public readonly float Z;
   
    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

        /// <summary>
        /// The output ends with a trailing comma, for example "{ x:1,y:2,z:3,}".
        /// </summary>
        public override string ToString()
    {
        return "{ "
        + "x:" + X + ","
        + "y:" + Y + ","
        + "z:" + Z + ","
        + "}";
    }
}

}
