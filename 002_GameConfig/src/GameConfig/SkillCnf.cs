/*
 * SkillCnf is an immutable skill record read from a Luban.ByteBuf: an Id and three strings, then
 * Duration and Cd, then five numeric and five string parameters.
 */
namespace GameConfig
{
	public sealed class SkillCnf : Luban.BeanBase
	{
		/// <summary>
		/// Reads strictly in declaration order, with all five NumParam floats before all five
		/// StrParam strings. A new parameter has to be read at the point that matches the stored
		/// layout.
		/// </summary>
		public SkillCnf(Luban.ByteBuf _buf) 
		{
			Id = _buf.ReadInt();
			Name = _buf.ReadString();
			Desc = _buf.ReadString();
			Script = _buf.ReadString();
			Duration = _buf.ReadFloat();
			Cd = _buf.ReadFloat();
			NumParam1 = _buf.ReadFloat();
			NumParam2 = _buf.ReadFloat();
			NumParam3 = _buf.ReadFloat();
			NumParam4 = _buf.ReadFloat();
			NumParam5 = _buf.ReadFloat();
			StrParam1 = _buf.ReadString();
			StrParam2 = _buf.ReadString();
			StrParam3 = _buf.ReadString();
			StrParam4 = _buf.ReadString();
			StrParam5 = _buf.ReadString();
		}

		public static SkillCnf DeserializeSkillCnf(Luban.ByteBuf _buf)
		{
			return new GameConfig.SkillCnf(_buf);
		}

		public readonly int Id;
		public readonly string Name;
		public readonly string Desc;
		public readonly string Script;
		public readonly float Duration;
		public readonly float Cd;
		public readonly float NumParam1;
		public readonly float NumParam2;
		public readonly float NumParam3;
		public readonly float NumParam4;
		public readonly float NumParam5;
		public readonly string StrParam1;
		public readonly string StrParam2;
		public readonly string StrParam3;
		public readonly string StrParam4;
		public readonly string StrParam5;
   
   
		public const int __ID__ = -2087897750;
		public override int GetTypeId() => __ID__;

		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		/// <summary>
		/// Prints every field, empty parameters included, each followed by a comma.
		/// </summary>
		public override string ToString()
		{
			return "{ "
			+ "id:" + Id + ","
			+ "name:" + Name + ","
			+ "desc:" + Desc + ","
			+ "script:" + Script + ","
			+ "duration:" + Duration + ","
			+ "cd:" + Cd + ","
			+ "numParam1:" + NumParam1 + ","
			+ "numParam2:" + NumParam2 + ","
			+ "numParam3:" + NumParam3 + ","
			+ "numParam4:" + NumParam4 + ","
			+ "numParam5:" + NumParam5 + ","
			+ "strParam1:" + StrParam1 + ","
			+ "strParam2:" + StrParam2 + ","
			+ "strParam3:" + StrParam3 + ","
			+ "strParam4:" + StrParam4 + ","
			+ "strParam5:" + StrParam5 + ","
			+ "}";
		}
	}
}
