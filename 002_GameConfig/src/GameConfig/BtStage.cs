/*
 * Holds a stage row whose InfoData is a list of nested LevelInfo records, each decoded in turn by
 * LevelInfo.DeserializeLevelInfo from the same buffer. Unlike the flat beans here, its ResolveRef
 * does work: after loading, it forwards the Tables to every LevelInfo.
 */
using System.Collections.Generic;
using Luban;
using GameConfig;



namespace GameConfig
{
    public sealed class BtStage :  Luban.BeanBase 
    {
        public BtStage(Luban.ByteBuf _buf) 
        {
            Id = _buf.ReadInt();
            {int n1 = System.Math.Min(_buf.ReadSize(), _buf.Size);InfoData = new System.Collections.Generic.List<GameConfig.LevelInfo>(n1);for(var i1 = 0 ; i1 < n1 ; i1++) { GameConfig.LevelInfo _e1;  _e1 = GameConfig.LevelInfo.DeserializeLevelInfo(_buf);  InfoData.Add(_e1);}}
        }

        public static BtStage DeserializeBtStage(Luban.ByteBuf _buf)
        {
            return new GameConfig.BtStage(_buf);
        }
        /// <summary>
        /// 编号
        /// </summary>
        public readonly int Id;
        /// <summary>
        /// 每个阶段的具体信息
        /// </summary>
        public readonly System.Collections.Generic.List<GameConfig.LevelInfo> InfoData;

        public const int __ID__ = 1846886828;

        public override int GetTypeId()
        {
            return __ID__;
        }
        
        /// <summary>
        /// Call only after construction; the ?. operator skips null elements, and an empty InfoData
        /// makes this a no-op.
        /// </summary>
        public void ResolveRef(Tables tables)
        {
            foreach (var _e in this.InfoData) { _e?.ResolveRef(tables); }
        }

        public override string ToString()
        {
            return "{ "
            + "id:" + Id + ","
            + "infoData:" + Luban.StringUtil.CollectionToString(InfoData) + ","
            + "}";
        }
    }
}
