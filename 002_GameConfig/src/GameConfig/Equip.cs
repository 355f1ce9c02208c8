/*
 * Equip is an immutable record read from a Luban.ByteBuf. The constructor pulls every field in a
 * fixed sequence, DeserializeEquip wraps it, GetTypeId reports the type constant and ToString
 * prints the fields. Several fields are lists whose length is read from the buffer before their
 * elements, and Matrix nests a list of byte lists.
 */
namespace GameConfig
{
	public sealed class Equip : Luban.BeanBase
	{
		/// <summary>
		/// Each read advances the buffer, so the statements must stay in the order the data was
		/// written; moving or removing one read shifts every field after it.
		/// </summary>
		public Equip(Luban.ByteBuf _buf) 
		{
			Id = _buf.ReadInt();
			ItemName = _buf.ReadString();
			// Enum fields are read as an int and cast without a range check, so a number that
			// EquipType does not define is kept as is.
			EquipType = (GameConfig.item.EquipType)_buf.ReadInt();
			// The Perks list comes after Model: ReadSize gives the element count, which is capped
			// at _buf.Size before it sizes the list and bounds the loop. An empty list is a count
			// of 0 with no elements. Skills and PlayerPerks follow in the same form.
			Model = _buf.ReadString();
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);Perks = new System.Collections.Generic.List<int>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { int _e0;  _e0 = _buf.ReadInt();  Perks.Add(_e0);} }
			PerkEffectMode = (GameConfig.perk.PerkEffectMode)_buf.ReadInt();
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);Skills = new System.Collections.Generic.List<int>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { int _e0;  _e0 = _buf.ReadInt();  Skills.Add(_e0);} }
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);PlayerPerks = new System.Collections.Generic.List<int>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { int _e0;  _e0 = _buf.ReadInt();  PlayerPerks.Add(_e0);} }
			// Matrix, read next, is an outer count followed by that many inner lists, each with
			// its own count and bytes; for example, 2, 3, a, b, c, 1, d gives [[a,b,c],[d]].
			PlayerPerkEffectMode = (GameConfig.perk.PerkEffectMode)_buf.ReadInt();
			{ int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size);Matrix = new System.Collections.Generic.List<System.Collections.Generic.List<byte>>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { System.Collections.Generic.List<byte> _e0;  { int n2 = System.Math.Min(_buf.ReadSize(), _buf.Size);_e0 = new System.Collections.Generic.List<byte>(n2);for(var i2 = 0 ; i2 < n2 ; i2++) { byte _e2;  _e2 = _buf.ReadByte();  _e0.Add(_e2);} }  Matrix.Add(_e0);} }
			// The record ends with DamageType and twelve floats, read in declared order.
			DamageType = (GameConfig.item.DamageType)_buf.ReadInt();
			AtkBase = _buf.ReadFloat();
			WpCdBase = _buf.ReadFloat();
			CritOdds = _buf.ReadFloat();
			CritDamage = _buf.ReadFloat();
			BulThroughBase = _buf.ReadFloat();
			BulThroughDamp = _buf.ReadFloat();
			BulCatapultBase = _buf.ReadFloat();
			BulCatapultDamp = _buf.ReadFloat();
			BulReboundBase = _buf.ReadFloat();
			BulReboundDamp = _buf.ReadFloat();
			PushForce = _buf.ReadFloat();
			ExplodeRangeBase = _buf.ReadFloat();
		}

		/// <summary>
		/// Static entry point in the Deserialize form that Rdm also uses for its elements; it
		/// constructs from the current buffer position.
		/// </summary>
		public static Equip DeserializeEquip(Luban.ByteBuf _buf)
		{
			return new GameConfig.Equip(_buf);
		}

		public readonly int Id;
		public readonly string ItemName;
		public readonly GameConfig.item.EquipType EquipType;
		public readonly string Model;
		public readonly System.Collections.Generic.List<int> Perks;
		public readonly GameConfig.perk.PerkEffectMode PerkEffectMode;
		public readonly System.Collections.Generic.List<int> Skills;
		public readonly System.Collections.Generic.List<int> PlayerPerks;
		public readonly GameConfig.perk.PerkEffectMode PlayerPerkEffectMode;
		public readonly System.Collections.Generic.List<System.Collections.Generic.List<byte>> Matrix;
		public readonly GameConfig.item.DamageType DamageType;
		public readonly float AtkBase;
		public readonly float WpCdBase;
		public readonly float CritOdds;
		public readonly float CritDamage;
		public readonly float BulThroughBase;
		public readonly float BulThroughDamp;
		public readonly float BulCatapultBase;
		public readonly float BulCatapultDamp;
		public readonly float BulReboundBase;
		public readonly float BulReboundDamp;
		public readonly float PushForce;
		public readonly float ExplodeRangeBase;
   
   
		/// <summary>
		/// Fixed id returned by GetTypeId for this record type.
		/// </summary>
		public const int __ID__ = 67205136;
		public override int GetTypeId() => __ID__;

		/// <summary>
		/// No field refers to another table, so there is nothing to resolve.
		/// </summary>
		public void ResolveRef(GameConfig.Tables tables)
		{
		}
		

		/// <summary>
		/// Builds text from "{ id:" through "explodeRangeBase:" and a closing "}", with a comma
		/// after every value. Lists go through Luban.StringUtil.CollectionToString, and floats use
		/// the current culture's number format.
		/// </summary>
		public override string ToString()
		{
			return "{ "
			+ "id:" + Id + ","
			+ "itemName:" + ItemName + ","
			+ "equipType:" + EquipType + ","
			+ "model:" + Model + ","
			+ "perks:" + Luban.StringUtil.CollectionToString(Perks) + ","
			+ "perkEffectMode:" + PerkEffectMode + ","
			+ "skills:" + Luban.StringUtil.CollectionToString(Skills) + ","
			+ "playerPerks:" + Luban.StringUtil.CollectionToString(PlayerPerks) + ","
			+ "playerPerkEffectMode:" + PlayerPerkEffectMode + ","
			+ "matrix:" + Luban.StringUtil.CollectionToString(Matrix) + ","
			+ "damageType:" + DamageType + ","
			+ "atkBase:" + AtkBase + ","
			+ "wpCdBase:" + WpCdBase + ","
			+ "critOdds:" + CritOdds + ","
			+ "critDamage:" + CritDamage + ","
			+ "bulThroughBase:" + BulThroughBase + ","
			+ "bulThroughDamp:" + BulThroughDamp + ","
			+ "bulCatapultBase:" + BulCatapultBase + ","
			+ "bulCatapultDamp:" + BulCatapultDamp + ","
			+ "bulReboundBase:" + BulReboundBase + ","
			+ "bulReboundDamp:" + BulReboundDamp + ","
			+ "pushForce:" + PushForce + ","
			+ "explodeRangeBase:" + ExplodeRangeBase + ","
			+ "}";
		}
	}
}
