/*
 * Perk is an immutable record read from a Luban.ByteBuf: an int Id and Quailty, followed by three
 * length-prefixed lists, AttrName, Value and Skills.
 */
namespace GameConfig
{
	public sealed class Perk : Luban.BeanBase
	{
		public Perk(Luban.ByteBuf _buf) 
		{
			Id = _buf.ReadInt();
			// AttrName and Value each carry their own count, so their lengths come only from the
			// data; the constructor does not compare them. Each count is capped at _buf.Size
			// before the loop that reads the elements.
			Quailty = _buf.ReadInt();
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);AttrName = new System.Collections.Generic.List<string>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { string _e0;  _e0 = _buf.ReadString();  AttrName.Add(_e0);} }
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);Value = new System.Collections.Generic.List<float>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { float _e0;  _e0 = _buf.ReadFloat();  Value.Add(_e0);} }
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);Skills = new System.Collections.Generic.List<int>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { int _e0;  _e0 = _buf.ReadInt();  Skills.Add(_e0);} }
		}

		public static Perk DeserializePerk(Luban.ByteBuf _buf)
		{
			return new GameConfig.Perk(_buf);
		}

		public readonly int Id;
		public readonly int Quailty;
		public readonly System.Collections.Generic.List<string> AttrName;
		public readonly System.Collections.Generic.List<float> Value;
		public readonly System.Collections.Generic.List<int> Skills;
   
   
		public const int __ID__ = 2483982;
		public override int GetTypeId() => __ID__;

		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		/// <summary>
		/// Each list prints through Luban.StringUtil.CollectionToString, in the order the lists
		/// were read.
		/// </summary>
		public override string ToString()
		{
			return "{ "
			+ "id:" + Id + ","
			+ "quailty:" + Quailty + ","
			+ "attrName:" + Luban.StringUtil.CollectionToString(AttrName) + ","
			+ "value:" + Luban.StringUtil.CollectionToString(Value) + ","
			+ "skills:" + Luban.StringUtil.CollectionToString(Skills) + ","
			+ "}";
		}
	}
}
