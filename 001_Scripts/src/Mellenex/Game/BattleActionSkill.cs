/*
 * Skills fire only while the owner is alive, in addition to the base activity checks.
 */
using Mellenex.Api;

namespace Mellenex.Game
{
    // 主动技能：主人死亡（倒地）时不再触发
    public class BattleActionSkill : BattleActionBase
    {
        protected override bool CanFire()
        {
            return base.CanFire() && ApiWorld.IsEntityAlive(mOwner);
        }
    }
}
