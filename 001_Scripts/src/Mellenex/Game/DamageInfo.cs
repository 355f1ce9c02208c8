/*
 * Record of one damage hit: amount, crit flag, caster, target and hit point, plus the ids of the
 * skill and buff behind it.
 */
using UnityEngine;

namespace Mellenex.Game
{
    public struct DamageInfo
    {
        public float damage;            // 追杀对目标造成的伤害。
        public bool is_crit;            // 是否爆击。
        public GameEntity caster;       // 谁造成的爆炸。
        public GameEntity target;       // 击中的目标。
        public Vector2 hitPoint;        // 击中的地方。
        
        public int skill_id;            // 造成伤害的技能类型。
        public int buff_id;             // 额外带来伤害的buff类型。
    }
}
