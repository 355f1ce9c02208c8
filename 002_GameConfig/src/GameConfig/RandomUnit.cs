/*
 * RandomUnit is a pair of ints, Weight and then Value, read from a Luban.ByteBuf.
 */
namespace GameConfig
{
	public sealed class RandomUnit : Luban.BeanBase
	{
		public RandomUnit(Luban.ByteBuf _buf) 
		{
			Weight = _buf.ReadInt();
			Value = _buf.ReadInt();
		}

		public static RandomUnit DeserializeRandomUnit(Luban.ByteBuf _buf)
		{
			return new GameConfig.RandomUnit(_buf);
		}

		public readonly int Weight;
		public readonly int Value;
   
   
		public const int __ID__ = 2109142279;
		public override int GetTypeId() => __ID__;

		/// <summary>
		/// Empty, yet Rdm still calls it for every non-null element of its Pack.
		/// </summary>
		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		public override string ToString()
		{
			return "{ "
			+ "weight:" + Weight + ","
			+ "value:" + Value + ","
			+ "}";
		}
	}
}
