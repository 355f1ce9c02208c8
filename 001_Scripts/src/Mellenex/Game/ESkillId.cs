/*
 * Names six integer skill ids as compile-time constants, so callers can test for a skill by name
 * instead of by number.
 */
namespace Mellenex.Game
{
    // 武器脚本检查的强化技能 id（skill 表）
    public static class ESkillId
    {
        public const int burn_attr_enhance = 1031;
        public const int burn_burn_enhance = 1032;
        public const int catapult_charge_enhance = 1021;
        public const int laser_aoe = 1051;
        public const int laser_decel = 1052;
        public const int laser_crit = 1053;
    }
}
