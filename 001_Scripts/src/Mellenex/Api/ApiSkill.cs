/*
 * Adds, removes and checks skills on an entity's BattleUser. AddSkill needs an existing user and a
 * skill config. It builds the action named by the config's script, gives it the config and
 * activates it on the target. Then it attaches the action, records the skill id against the
 * action's id and raises OnAddSkill for the target.
 */
using UnityEngine;
using TEngine;
using GameConfig;

namespace Mellenex.Api
{
    public class ApiSkill : GameBase.Singleton<ApiSkill>
    {
        /// <summary>
        /// Returns silently at each failed step, though GetUser still logs a missing user. The
        /// action is activated before it is attached to the user, the reverse of ApiBuff's order.
        /// </summary>
        public static void AddSkill(GameEntity target, int skillId)
        {
            if (target == null)
                return;
            var tUser = ApiBattle.GetUser(target.creationIndex);
            if (tUser == null)
                return;

            if (ApiCfg.GetSkillConfig(skillId, out var cnf) == false)
                return;

            Mellenex.Game.BattleActionBase actDat = ApiSource.GetBattleAction(cnf.Script);
            if (actDat == null)
            {
                return;
            }
            actDat.SetCnf(cnf);
            actDat.Active(target);

            // GetUserSafe finds the same user as tUser, whose presence was checked above.
            ApiBattle.Instance.GetUserSafe(target.creationIndex).AddAction(actDat);
            tUser.AddSkill(skillId, actDat.mOid);
            ApiBattle.SendBattleEvt(Mellenex.Game.MellenexEvtId.OnAddSkill, target.creationIndex, skillId);
        }

        public static void RemoveSkill(GameEntity target, int skillId)
        {
            var tUser = ApiBattle.GetUser(target.creationIndex);
            if (tUser == null)
                return;

            tUser.RemoveSkill(skillId);
        }

        public static bool HasSkill(GameEntity target, int skillId)
        {
            var tUser = ApiBattle.GetUser(target.creationIndex);
            if (tUser == null)
                return false;

            return tUser.HasSkill(skillId);
        }
    }
}
