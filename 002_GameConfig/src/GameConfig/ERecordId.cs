/*
 * Defines integer record ids 1 through 23 as static readonly fields, plus _map for finding an id
 * by its field name. The two sets are kept in step only by hand: the static constructor assigns
 * the fields, and the initializer fills the map with the same numbers.
 */
namespace GameConfig
{
	[System.Serializable]
	public static class ERecordId
	{
		/// <summary>
		/// Ids run one after another, from 1 (got_exp_num) to 23 (difficulty_complate_index), in
		/// declaration order; no id is 0.
		/// </summary>
		public static readonly int got_exp_num;
		public static readonly int dead_num;
		public static readonly int revive_num;
		public static readonly int enemy_killed_num;
		public static readonly int item_get_num;
		public static readonly int item_sell_num;
		public static readonly int got_coin_num;
		public static readonly int cost_coin_num;
		public static readonly int item_buy_num;
		public static readonly int item_craft_num;
		public static readonly int item_buy_num_weapon;
		public static readonly int item_buy_num_driver;
		public static readonly int item_buy_num_chip;
		public static readonly int item_buy_num_gear;
		public static readonly int item_buy_num_suit;
		public static readonly int complate_chapter_num;
		public static readonly int battle_level;
		public static readonly int battle_exp;
		public static readonly int battle_hp_increased;
		public static readonly int battle_def_increased;
		public static readonly int battle_spd_increased;
		public static readonly int battle_atkrange_increased;
		public static readonly int difficulty_complate_index;

		/// <summary>
		/// Turns a name read as text into its id: _map["battle_exp"] gives 18, matching
		/// ERecordId.battle_exp. An unknown name with the indexer throws KeyNotFoundException, and
		/// a repeated key in this initializer would throw during type initialization.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<string, int> _map = new System.Collections.Generic.Dictionary<string, int> {
		{ "got_exp_num", 1 },
		{ "dead_num", 2 },
		{ "revive_num", 3 },
		{ "enemy_killed_num", 4 },
		{ "item_get_num", 5 },
		{ "item_sell_num", 6 },
		{ "got_coin_num", 7 },
		{ "cost_coin_num", 8 },
		{ "item_buy_num", 9 },
		{ "item_craft_num", 10 },
		{ "item_buy_num_weapon", 11 },
		{ "item_buy_num_driver", 12 },
		{ "item_buy_num_chip", 13 },
		{ "item_buy_num_gear", 14 },
		{ "item_buy_num_suit", 15 },
		{ "complate_chapter_num", 16 },
		{ "battle_level", 17 },
		{ "battle_exp", 18 },
		{ "battle_hp_increased", 19 },
		{ "battle_def_increased", 20 },
		{ "battle_spd_increased", 21 },
		{ "battle_atkrange_increased", 22 },
		{ "difficulty_complate_index", 23 },
		};


		/// <summary>
		/// Assigns the ids after _map is built; since the map holds literals, its contents do not
		/// depend on this order.
		/// </summary>
		static ERecordId()
		{
			got_exp_num = 1;
			dead_num = 2;
			revive_num = 3;
			enemy_killed_num = 4;
			item_get_num = 5;
			item_sell_num = 6;
			got_coin_num = 7;
			cost_coin_num = 8;
			item_buy_num = 9;
			item_craft_num = 10;
			item_buy_num_weapon = 11;
			item_buy_num_driver = 12;
			item_buy_num_chip = 13;
			item_buy_num_gear = 14;
			item_buy_num_suit = 15;
			complate_chapter_num = 16;
			battle_level = 17;
			battle_exp = 18;
			battle_hp_increased = 19;
			battle_def_increased = 20;
			battle_spd_increased = 21;
			battle_atkrange_increased = 22;
			difficulty_complate_index = 23;
		}
	}
}
