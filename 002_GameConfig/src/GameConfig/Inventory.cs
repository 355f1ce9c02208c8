/*
 * Inventory is an immutable record of seven values that its constructor reads in order from a
 * Luban.ByteBuf, with a static wrapper, a type id and a text form.
 */
namespace GameConfig
{
	public sealed class Inventory : Luban.BeanBase
	{
		/// <summary>
		/// The reads must stay in the stored order, since each one advances the buffer for the
		/// next.
		/// </summary>
		public Inventory(Luban.ByteBuf _buf) 
		{
			Id = _buf.ReadInt();
			IsSave = _buf.ReadBool();
			SortMode = (GameConfig.inventory.InventorySortMode)_buf.ReadInt();
			Width = _buf.ReadInt();
			Height = _buf.ReadInt();
			ViewHeight = _buf.ReadFloat();
			// Capacity is read as its own value; nothing here derives it from Width and Height.
			Capacity = _buf.ReadInt();
		}

		public static Inventory DeserializeInventory(Luban.ByteBuf _buf)
		{
			return new GameConfig.Inventory(_buf);
		}

		public readonly int Id;
		public readonly bool IsSave;
		public readonly GameConfig.inventory.InventorySortMode SortMode;
		public readonly int Width;
		public readonly int Height;
		public readonly float ViewHeight;
		public readonly int Capacity;
   
   
		public const int __ID__ = -16631492;
		public override int GetTypeId() => __ID__;

		/// <summary>
		/// Empty because no field refers to another table.
		/// </summary>
		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		public override string ToString()
		{
			return "{ "
			+ "id:" + Id + ","
			+ "isSave:" + IsSave + ","
			+ "sortMode:" + SortMode + ","
			+ "width:" + Width + ","
			+ "height:" + Height + ","
			+ "viewHeight:" + ViewHeight + ","
			+ "capacity:" + Capacity + ","
			+ "}";
		}
	}
}
