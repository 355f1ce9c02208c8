/*
 * Item is an immutable record read from a Luban.ByteBuf. Its constructor reads the fields in
 * declaration order and ends with a length-prefixed Tags list; the other members wrap
 * construction, report the type id and print the fields.
 */
namespace GameConfig
{
	public sealed class Item : Luban.BeanBase
	{
		public Item(Luban.ByteBuf _buf) 
		{
			Id = _buf.ReadInt();
			ItemName = _buf.ReadString();
			ItemDesc = _buf.ReadString();
			ItemIcon = _buf.ReadString();
			// ItemType and EquipType are cast from ints without checking that the value names a
			// defined member.
			ItemType = (GameConfig.item.ItemType)_buf.ReadInt();
			EquipType = (GameConfig.item.EquipType)_buf.ReadInt();
			Quailty = _buf.ReadInt();
			// Price is the last single value. Tags follows as a count, capped at _buf.Size, and
			// then that many strings, so a row with no tags stores only a count of 0.
			Price = _buf.ReadFloat();
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);Tags = new System.Collections.Generic.List<string>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { string _e0;  _e0 = _buf.ReadString();  Tags.Add(_e0);} }
		}

		public static Item DeserializeItem(Luban.ByteBuf _buf)
		{
			return new GameConfig.Item(_buf);
		}

		public readonly int Id;
		public readonly string ItemName;
		public readonly string ItemDesc;
		public readonly string ItemIcon;
		public readonly GameConfig.item.ItemType ItemType;
		public readonly GameConfig.item.EquipType EquipType;
		public readonly int Quailty;
		public readonly float Price;
		public readonly System.Collections.Generic.List<string> Tags;
   
   
		public const int __ID__ = 2289459;
		public override int GetTypeId() => __ID__;

		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		/// <summary>
		/// The output keeps the field spelling quailty and puts a comma after every value,
		/// including the last before the closing brace.
		/// </summary>
		public override string ToString()
		{
			return "{ "
			+ "id:" + Id + ","
			+ "itemName:" + ItemName + ","
			+ "itemDesc:" + ItemDesc + ","
			+ "itemIcon:" + ItemIcon + ","
			+ "itemType:" + ItemType + ","
			+ "equipType:" + EquipType + ","
			+ "quailty:" + Quailty + ","
			+ "price:" + Price + ","
			+ "tags:" + Luban.StringUtil.CollectionToString(Tags) + ","
			+ "}";
		}
	}
}
