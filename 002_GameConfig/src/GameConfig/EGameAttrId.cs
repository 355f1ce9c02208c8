/*
 * Assigns each game attribute name an integer id from 1 to 73, once as a static readonly field and
 * once as an entry in _map keyed by the same name. Many names form families that share a stem with
 * _base, _add, _rate, _used or _damp suffixes, and the members of a family have consecutive ids,
 * for example hp_base 2, hp_add 3, hp_rate 4. Both forms must be edited together; an attribute
 * added to only one of them is invisible to callers of the other. No name uses id 0.
 */
using System;
using System.Collections.Generic;

namespace GameConfig
{
[Serializable]
public static class EGameAttrId
{
    /// <summary>
    /// These are static readonly rather than const, so they are read at run time and cannot be used
    /// as case labels in a switch statement.
    /// </summary>
    public static readonly int hp = 1;
    public static readonly int hp_base = 2;
    public static readonly int hp_add = 3;
    public static readonly int hp_rate = 4;
    public static readonly int hp_lost = 5;
    public static readonly int hp_recover = 6;
    public static readonly int cur_hp = 7;
    public static readonly int all_addition = 8;
    public static readonly int speed = 9;
    public static readonly int speed_base = 10;
    public static readonly int speed_add = 11;
    public static readonly int speed_rate = 12;
    /// <summary>
    /// The turn_speed family puts rate (15) before add (16), unlike speed, atk, def and the others,
    /// where add comes first; code that takes base id + 1 as the add attribute gets turn_speed_rate
    /// here.
    /// </summary>
    public static readonly int turn_speed = 13;
    public static readonly int turn_speed_base = 14;
    public static readonly int turn_speed_rate = 15;
    public static readonly int turn_speed_add = 16;
    public static readonly int atk = 17;
    public static readonly int atk_base = 18;
    public static readonly int atk_add = 19;
    public static readonly int atk_rate = 20;
    public static readonly int atk_speed = 21;
    public static readonly int atk_speed_base = 22;
    public static readonly int atk_speed_add = 23;
    public static readonly int atk_speed_rate = 24;
    /// <summary>
    /// Several entries, such as touch_atk, loot_range, weakness_rate, push_resistance and
    /// shop_free_roll, have no _base, _add or _rate companions in this table.
    /// </summary>
    public static readonly int touch_atk = 25;
    public static readonly int loot_range = 26;
    public static readonly int atk_range = 27;
    public static readonly int atk_range_base = 28;
    public static readonly int atk_range_add = 29;
    public static readonly int atk_range_rate = 30;
    public static readonly int weakness_rate = 31;
    /// <summary>
    /// shield_count, bul_through, bul_catapult and bul_rebound pair a _base id with a _used id
    /// instead of _add and _rate, and the three bul_ families add a _damp id after that.
    /// </summary>
    public static readonly int shield_count = 32;
    public static readonly int shield_count_base = 33;
    public static readonly int shield_count_used = 34;
    public static readonly int def = 35;
    public static readonly int def_base = 36;
    public static readonly int def_add = 37;
    public static readonly int def_rate = 38;
    public static readonly int crit_damage = 39;
    public static readonly int crit_odds = 40;
    public static readonly int crit_damage_weakness = 41;
    public static readonly int damage_type = 42;
    public static readonly int explode_range = 43;
    public static readonly int explode_range_base = 44;
    public static readonly int explode_range_add = 45;
    public static readonly int explode_range_rate = 46;
    public static readonly int burn_damage_rate = 47;
    public static readonly int explode_damage_rate = 48;
    public static readonly int electrify_damage_rate = 49;
    public static readonly int invincible_state = 50;
    public static readonly int wp_cd = 51;
    public static readonly int wp_cd_base = 52;
    public static readonly int wp_cd_add = 53;
    public static readonly int wp_cd_rate = 54;
    public static readonly int push_force = 55;
    public static readonly int push_force_base = 56;
    public static readonly int push_force_add = 57;
    public static readonly int push_force_rate = 58;
    public static readonly int push_resistance = 59;
    public static readonly int bul_through = 60;
    public static readonly int bul_through_base = 61;
    public static readonly int bul_through_used = 62;
    public static readonly int bul_through_damp = 63;
    public static readonly int bul_catapult = 64;
    public static readonly int bul_catapult_base = 65;
    public static readonly int bul_catapult_used = 66;
    public static readonly int bul_catapult_damp = 67;
    public static readonly int bul_branch = 68;
    public static readonly int bul_rebound = 69;
    public static readonly int bul_rebound_base = 70;
    public static readonly int bul_rebound_used = 71;
    public static readonly int bul_rebound_damp = 72;
    public static readonly int shop_free_roll = 73;
    /// <summary>
    /// _map duplicates the fields by name, so a string read from data such as "atk_rate" resolves
    /// to 20 through TryGetValue; the indexer throws KeyNotFoundException on an unknown or
    /// differently cased name. Keys match the field names exactly, so nameof(EGameAttrId.atk_rate)
    /// is a valid key.
    /// </summary>
    public static readonly Dictionary<string, int> _map = new Dictionary<string, int>()
    {
        { "hp", 1 },
        { "hp_base", 2 },
        { "hp_add", 3 },
        { "hp_rate", 4 },
        { "hp_lost", 5 },
        { "hp_recover", 6 },
        { "cur_hp", 7 },
        { "all_addition", 8 },
        { "speed", 9 },
        { "speed_base", 10 },
        { "speed_add", 11 },
        { "speed_rate", 12 },
        { "turn_speed", 13 },
        { "turn_speed_base", 14 },
        { "turn_speed_rate", 15 },
        { "turn_speed_add", 16 },
        { "atk", 17 },
        { "atk_base", 18 },
        { "atk_add", 19 },
        { "atk_rate", 20 },
        { "atk_speed", 21 },
        { "atk_speed_base", 22 },
        { "atk_speed_add", 23 },
        { "atk_speed_rate", 24 },
        { "touch_atk", 25 },
        { "loot_range", 26 },
        { "atk_range", 27 },
        { "atk_range_base", 28 },
        { "atk_range_add", 29 },
        { "atk_range_rate", 30 },
        { "weakness_rate", 31 },
        { "shield_count", 32 },
        { "shield_count_base", 33 },
        { "shield_count_used", 34 },
        { "def", 35 },
        { "def_base", 36 },
        { "def_add", 37 },
        { "def_rate", 38 },
        { "crit_damage", 39 },
        { "crit_odds", 40 },
        { "crit_damage_weakness", 41 },
        { "damage_type", 42 },
        { "explode_range", 43 },
        { "explode_range_base", 44 },
        { "explode_range_add", 45 },
        { "explode_range_rate", 46 },
        { "burn_damage_rate", 47 },
        { "explode_damage_rate", 48 },
        { "electrify_damage_rate", 49 },
        { "invincible_state", 50 },
        { "wp_cd", 51 },
        { "wp_cd_base", 52 },
        { "wp_cd_add", 53 },
        { "wp_cd_rate", 54 },
        { "push_force", 55 },
        { "push_force_base", 56 },
        { "push_force_add", 57 },
        { "push_force_rate", 58 },
        { "push_resistance", 59 },
        { "bul_through", 60 },
        { "bul_through_base", 61 },
        { "bul_through_used", 62 },
        { "bul_through_damp", 63 },
        { "bul_catapult", 64 },
        { "bul_catapult_base", 65 },
        { "bul_catapult_used", 66 },
        { "bul_catapult_damp", 67 },
        { "bul_branch", 68 },
        { "bul_rebound", 69 },
        { "bul_rebound_base", 70 },
        { "bul_rebound_used", 71 },
        { "bul_rebound_damp", 72 },
        { "shop_free_roll", 73 },
    };
}
}
