/*
 * Nodes pairs a string Id with a UnityEngine.Vector2 read from a Luban.ByteBuf.
 */
namespace GameConfig
{
	public sealed class Nodes : Luban.BeanBase
	{
		public Nodes(Luban.ByteBuf _buf) 
		{
			Id = _buf.ReadString();
			// The vector is first read as the buffer's vector2 record and then turned into a
			// UnityEngine.Vector2 by Luban.ExternalTypeUtil.NewVector2.
			BackupValue = Luban.ExternalTypeUtil.NewVector2( vector2.Deserializevector2(_buf) );
		}

		public static Nodes DeserializeNodes(Luban.ByteBuf _buf)
		{
			return new GameConfig.Nodes(_buf);
		}

		public readonly string Id;
		public readonly UnityEngine.Vector2 BackupValue;
   
   
		public const int __ID__ = 75440785;
		public override int GetTypeId() => __ID__;

		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		public override string ToString()
		{
			return "{ "
			+ "id:" + Id + ","
			+ "backupValue:" + BackupValue + ","
			+ "}";
		}
	}
}
