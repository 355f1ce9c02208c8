/*
 * Deserializes one emitter row: counts and timing values, a position mode and target, a direction
 * mode and target, scale settings, and a trailing string Dt. Modes are stored as ints and cast to
 * the MasterOwner, PosMod and DirMode enums without checks. Vectors are read inline by vector3.
 * ResolveRef is empty, so nothing here is linked to other tables after loading.
 */
namespace GameConfig.emit
{

public sealed class Emit : Luban.BeanBase
{
    /// <summary>
    /// The read order is the serialized layout, and each vector3 consumes its own fields in place.
    /// Moving a vector read therefore shifts every field after it.
    /// </summary>
    public Emit(Luban.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        AreaSize = _buf.ReadInt();
        MasterOwner = (GameConfig.emit.MasterOwner)_buf.ReadInt();
        NumMode = _buf.ReadString();
        NumAmount = _buf.ReadInt();
        ActorMaxNum = _buf.ReadInt();
        ActorName = _buf.ReadString();
        ReleaseNum = _buf.ReadInt();
        IntervalTime = _buf.ReadInt();
        DelayTime = _buf.ReadInt();
        // PosMod has no member 1, because its named values jump from None = 0 to Parent = 2. A
        // stored 1 therefore becomes an unnamed value, while 6 and 7 land on Atker and Fixed.
        PosMode = (GameConfig.emit.PosMod)_buf.ReadInt();
        PosTarget = new vector3(_buf);
        UsePosSelf = _buf.ReadBool();
        // DirMode also skips 1. Because Custom = 7, Atker is 8 and Fixed is 9.
        DirectionMode = (GameConfig.emit.DirMode)_buf.ReadInt();
        DirTarget = new vector3(_buf);
        UseRotationSelf = _buf.ReadBool();
        DirectionRate = new vector3(_buf);
        ScaleSelf = _buf.ReadInt();
        ScaleRate = new vector3(_buf);
        Dt = _buf.ReadString();
    }

    public static Emit DeserializeEmit(Luban.ByteBuf _buf)
    {
        return new Emit(_buf);
    }

    public readonly int Id;
    public readonly int AreaSize;
    public readonly GameConfig.emit.MasterOwner MasterOwner;
    public readonly string NumMode;
    public readonly int NumAmount;
    public readonly int ActorMaxNum;
    public readonly string ActorName;
    public readonly int ReleaseNum;
    public readonly int IntervalTime;
    public readonly int DelayTime;
    public readonly GameConfig.emit.PosMod PosMode;
    public readonly GameConfig.vector3 PosTarget;
    public readonly bool UsePosSelf;
    public readonly GameConfig.emit.DirMode DirectionMode;
    public readonly GameConfig.vector3 DirTarget;
    public readonly bool UseRotationSelf;
    public readonly GameConfig.vector3 DirectionRate;
    public readonly int ScaleSelf;
    public readonly GameConfig.vector3 ScaleRate;
    public readonly string Dt;
   
    public const int __ID__ = 1462048400;
    public override int GetTypeId() => __ID__;

    public  void ResolveRef(GameConfig.Tables tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + Id + ","
        + "areaSize:" + AreaSize + ","
        + "masterOwner:" + MasterOwner + ","
        + "numMode:" + NumMode + ","
        + "numAmount:" + NumAmount + ","
        + "actorMaxNum:" + ActorMaxNum + ","
        + "actorName:" + ActorName + ","
        + "releaseNum:" + ReleaseNum + ","
        + "intervalTime:" + IntervalTime + ","
        + "delayTime:" + DelayTime + ","
        + "posMode:" + PosMode + ","
        + "posTarget:" + PosTarget + ","
        + "usePosSelf:" + UsePosSelf + ","
        + "directionMode:" + DirectionMode + ","
        + "dirTarget:" + DirTarget + ","
        + "useRotationSelf:" + UseRotationSelf + ","
        + "directionRate:" + DirectionRate + ","
        + "scaleSelf:" + ScaleSelf + ","
        + "scaleRate:" + ScaleRate + ","
        + "dt:" + Dt + ","
        + "}";
    }
}

}
