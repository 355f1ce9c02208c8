/*
 * LevelInfo holds three values read from a Luban.ByteBuf in the order Wave, Duration, AttrRate.
 */
namespace GameConfig
{
	public sealed class LevelInfo : Luban.BeanBase
	{
		public LevelInfo(Luban.ByteBuf _buf) 
		{
			Wave = _buf.ReadInt();
			Duration = _buf.ReadFloat();
			AttrRate = _buf.ReadFloat();
		}

		public static LevelInfo DeserializeLevelInfo(Luban.ByteBuf _buf)
		{
			return new GameConfig.LevelInfo(_buf);
		}

		public readonly int Wave;
		public readonly float Duration;
		public readonly float AttrRate;
   
   
		public const int __ID__ = 347419186;
		public override int GetTypeId() => __ID__;

		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		/// <summary>
		/// For Wave 3, Duration 30 and AttrRate 1.5, this returns "{
		/// wave:3,duration:30,attrRate:1.5,}" in a culture that uses a dot as the decimal mark.
		/// </summary>
		public override string ToString()
		{
			return "{ "
			+ "wave:" + Wave + ","
			+ "duration:" + Duration + ","
			+ "attrRate:" + AttrRate + ","
			+ "}";
		}
	}
}
