/*
 * Holds a fixed set of string keys, each equal to its own field name, as static readonly fields
 * and through the name-keyed _map dictionary, whose values repeat the key. Nothing here reads or
 * parses data; the class only supplies constants. The _map field initializer runs before the
 * static constructor body assigns the fields. The map entries are literals rather than references
 * to the fields, so the map is complete even though it is built first.
 */
namespace GameConfig
{
	[System.Serializable]
	public static class EParamName
	{
		/// <summary>
		/// The static constructor assigns each field once, and each holds exactly its own name; for
		/// example, equip_item_size is "equip_item_size".
		/// </summary>
		public static readonly string equip_item_size;
		public static readonly string start_weapon_list;
		public static readonly string quality_color_list;
		public static readonly string dmg_type_color_list;
		public static readonly string hp_recover_color;
		public static readonly string element_enhance_rate;
		public static readonly string fire_enhance_rate;
		public static readonly string ice_enhance_rate;
		public static readonly string thunder_enhance_rate;
		public static readonly string wind_enhance_rate;
		public static readonly string element_reaction_cd;
		public static readonly string can_diffuse_buff_list;
		public static readonly string ele_reaction_diffuse_range;
		public static readonly string player_actor_list;
		public static readonly string boss_discount_rate;
		public static readonly string discount_rate;
		public static readonly string sale_discount_rate;
		public static readonly string temp_shop_pool;
		public static readonly string shop_sidplay_goods_count;
		public static readonly string shop_ad_reward_count;
		public static readonly string shop_ad_reward_rate;
		public static readonly string shop_weapon_random_list;
		public static readonly string shop_weapon_pool_id;
		public static readonly string shop_equip_pool_id;
		public static readonly string shop_equip_pool2_id;
		public static readonly string shop_gear_goods_ids;
		public static readonly string boss_vip_discount;
		public static readonly string choose_power_wave;
		public static readonly string ui_max_dmg_text_num;
		public static readonly string level_difficulty_skill_list;
		public static readonly string setting_fps;

		/// <summary>
		/// Maps each name to an identical string, so _map["setting_fps"] yields "setting_fps". The
		/// entries are listed separately from the fields, and nothing checks that the two lists
		/// agree: a key here without a field, or a field without an entry, goes unnoticed. A
		/// repeated key would make the initializer's Add throw, failing type initialization on the
		/// first use of the class. Looking up an unknown name with the indexer throws
		/// KeyNotFoundException, while TryGetValue returns false.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<string, string> _map = new System.Collections.Generic.Dictionary<string, string> {
		{ "equip_item_size", "equip_item_size" },
		{ "start_weapon_list", "start_weapon_list" },
		{ "quality_color_list", "quality_color_list" },
		{ "dmg_type_color_list", "dmg_type_color_list" },
		{ "hp_recover_color", "hp_recover_color" },
		{ "element_enhance_rate", "element_enhance_rate" },
		{ "fire_enhance_rate", "fire_enhance_rate" },
		{ "ice_enhance_rate", "ice_enhance_rate" },
		{ "thunder_enhance_rate", "thunder_enhance_rate" },
		{ "wind_enhance_rate", "wind_enhance_rate" },
		{ "element_reaction_cd", "element_reaction_cd" },
		{ "can_diffuse_buff_list", "can_diffuse_buff_list" },
		{ "ele_reaction_diffuse_range", "ele_reaction_diffuse_range" },
		{ "player_actor_list", "player_actor_list" },
		{ "boss_discount_rate", "boss_discount_rate" },
		{ "discount_rate", "discount_rate" },
		{ "sale_discount_rate", "sale_discount_rate" },
		{ "temp_shop_pool", "temp_shop_pool" },
		{ "shop_sidplay_goods_count", "shop_sidplay_goods_count" },
		{ "shop_ad_reward_count", "shop_ad_reward_count" },
		{ "shop_ad_reward_rate", "shop_ad_reward_rate" },
		{ "shop_weapon_random_list", "shop_weapon_random_list" },
		{ "shop_weapon_pool_id", "shop_weapon_pool_id" },
		{ "shop_equip_pool_id", "shop_equip_pool_id" },
		{ "shop_equip_pool2_id", "shop_equip_pool2_id" },
		{ "shop_gear_goods_ids", "shop_gear_goods_ids" },
		{ "boss_vip_discount", "boss_vip_discount" },
		{ "choose_power_wave", "choose_power_wave" },
		{ "ui_max_dmg_text_num", "ui_max_dmg_text_num" },
		{ "level_difficulty_skill_list", "level_difficulty_skill_list" },
		{ "setting_fps", "setting_fps" },
		};


		/// <summary>
		/// Runs once, before any member is first used and after the _map initializer. It gives each
		/// field the literal equal to its name, so each field compares equal as a string to its own
		/// _map value.
		/// </summary>
		static EParamName()
		{
			equip_item_size = "equip_item_size";
			start_weapon_list = "start_weapon_list";
			quality_color_list = "quality_color_list";
			dmg_type_color_list = "dmg_type_color_list";
			hp_recover_color = "hp_recover_color";
			element_enhance_rate = "element_enhance_rate";
			fire_enhance_rate = "fire_enhance_rate";
			ice_enhance_rate = "ice_enhance_rate";
			thunder_enhance_rate = "thunder_enhance_rate";
			wind_enhance_rate = "wind_enhance_rate";
			element_reaction_cd = "element_reaction_cd";
			can_diffuse_buff_list = "can_diffuse_buff_list";
			ele_reaction_diffuse_range = "ele_reaction_diffuse_range";
			player_actor_list = "player_actor_list";
			boss_discount_rate = "boss_discount_rate";
			discount_rate = "discount_rate";
			sale_discount_rate = "sale_discount_rate";
			temp_shop_pool = "temp_shop_pool";
			shop_sidplay_goods_count = "shop_sidplay_goods_count";
			shop_ad_reward_count = "shop_ad_reward_count";
			shop_ad_reward_rate = "shop_ad_reward_rate";
			shop_weapon_random_list = "shop_weapon_random_list";
			shop_weapon_pool_id = "shop_weapon_pool_id";
			shop_equip_pool_id = "shop_equip_pool_id";
			shop_equip_pool2_id = "shop_equip_pool2_id";
			shop_gear_goods_ids = "shop_gear_goods_ids";
			boss_vip_discount = "boss_vip_discount";
			choose_power_wave = "choose_power_wave";
			ui_max_dmg_text_num = "ui_max_dmg_text_num";
			level_difficulty_skill_list = "level_difficulty_skill_list";
			setting_fps = "setting_fps";
		}
	}
}
