/*
 * ParamCfg is a string-keyed record that carries an int, a float, a string and lists of ints,
 * floats and strings. Every row stores all seven, whatever its key. The constructor reads them
 * from a Luban.ByteBuf in declaration order.
 */
namespace GameConfig
{
	public sealed class ParamCfg : Luban.BeanBase
	{
		public ParamCfg(Luban.ByteBuf _buf) 
		{
			Id = _buf.ReadString();
			IntVal = _buf.ReadInt();
			FloatVal = _buf.ReadFloat();
			// Each of the three lists that follow is a count, capped at _buf.Size, and then that
			// many elements; an empty list is stored as a count of 0.
			StringVal = _buf.ReadString();
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);IntList = new System.Collections.Generic.List<int>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { int _e0;  _e0 = _buf.ReadInt();  IntList.Add(_e0);} }
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);FloatList = new System.Collections.Generic.List<float>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { float _e0;  _e0 = _buf.ReadFloat();  FloatList.Add(_e0);} }
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);StrList = new System.Collections.Generic.List<string>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { string _e0;  _e0 = _buf.ReadString();  StrList.Add(_e0);} }
		}

		public static ParamCfg DeserializeParamCfg(Luban.ByteBuf _buf)
		{
			return new GameConfig.ParamCfg(_buf);
		}

		public readonly string Id;
		public readonly int IntVal;
		public readonly float FloatVal;
		public readonly string StringVal;
		public readonly System.Collections.Generic.List<int> IntList;
		public readonly System.Collections.Generic.List<float> FloatList;
		public readonly System.Collections.Generic.List<string> StrList;
   
   
		public const int __ID__ = 1236036791;
		public override int GetTypeId() => __ID__;

		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		/// <summary>
		/// Lists print through Luban.StringUtil.CollectionToString, and a null StringVal is joined
		/// in as an empty string.
		/// </summary>
		public override string ToString()
		{
			return "{ "
			+ "id:" + Id + ","
			+ "intVal:" + IntVal + ","
			+ "floatVal:" + FloatVal + ","
			+ "stringVal:" + StringVal + ","
			+ "intList:" + Luban.StringUtil.CollectionToString(IntList) + ","
			+ "floatList:" + Luban.StringUtil.CollectionToString(FloatList) + ","
			+ "strList:" + Luban.StringUtil.CollectionToString(StrList) + ","
			+ "}";
		}
	}
}
