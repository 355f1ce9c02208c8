/*
 * Rdm holds an int Id and a Pack list of RandomUnit records, read from a Luban.ByteBuf.
 */
namespace GameConfig
{
	public sealed class Rdm : Luban.BeanBase
	{
		public Rdm(Luban.ByteBuf _buf) 
		{
			// After Id, Pack is a count capped at _buf.Size, followed by that many Weight and
			// Value pairs; a count of 2 takes four more ints.
			Id = _buf.ReadInt();
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);Pack = new System.Collections.Generic.List<GameConfig.RandomUnit>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { GameConfig.RandomUnit _e0;  _e0 = GameConfig.RandomUnit.DeserializeRandomUnit(_buf);  Pack.Add(_e0);} }
		}

		public static Rdm DeserializeRdm(Luban.ByteBuf _buf)
		{
			return new GameConfig.Rdm(_buf);
		}

		public readonly int Id;
		public readonly System.Collections.Generic.List<GameConfig.RandomUnit> Pack;
   
   
		public const int __ID__ = 82011;
		public override int GetTypeId() => __ID__;

		public void ResolveRef(GameConfig.Tables tables)
		{
			// Forwards to each RandomUnit and skips null entries.
			foreach (var _e in Pack) { _e?.ResolveRef(tables); }
		}
		

		public override string ToString()
		{
			return "{ "
			+ "id:" + Id + ","
			+ "pack:" + Luban.StringUtil.CollectionToString(Pack) + ","
			+ "}";
		}
	}
}
