/*
 * Holds one chapter row read from a Luban ByteBuf in declared field order, converting BornPoint to
 * a UnityEngine.Vector2 during construction.
 */
using Luban;
using GameConfig;



namespace GameConfig
{
    public sealed class BtChapter :  Luban.BeanBase 
    {
        public BtChapter(Luban.ByteBuf _buf) 
        {
            Id = _buf.ReadInt();
            MapName = _buf.ReadString();
            MapModel = _buf.ReadString();
            // The vector2 record is deserialized first and then converted by
            // ExternalTypeUtil.NewVector2, which copies X and Y; Level and ControllerModel are
            // read only after all of that record's bytes are consumed.
            BornPoint = Luban.ExternalTypeUtil.NewVector2(vector2.Deserializevector2(_buf));
            Level = _buf.ReadInt();
            ControllerModel = _buf.ReadString();
        }

        public static BtChapter DeserializeBtChapter(Luban.ByteBuf _buf)
        {
            return new GameConfig.BtChapter(_buf);
        }
        /// <summary>
        /// 编号
        /// </summary>
        public readonly int Id;
        public readonly string MapName;
        public readonly string MapModel;
        public readonly UnityEngine.Vector2 BornPoint;
        public readonly int Level;
        public readonly string ControllerModel;

        public const int __ID__ = -621672581;

        public override int GetTypeId()
        {
            return __ID__;
        }

        public void ResolveRef(Tables tables)
        {
        }

        /// <summary>
        /// BornPoint is appended through Vector2's own ToString, not through a collection helper.
        /// </summary>
        public override string ToString()
        {
            return "{ "
            + "id:" + Id + ","
            + "mapName:" + MapName + ","
            + "mapModel:" + MapModel + ","
            + "bornPoint:" + BornPoint + ","
            + "level:" + Level + ","
            + "controllerModel:" + ControllerModel + ","
            + "}";
        }
    }
}
