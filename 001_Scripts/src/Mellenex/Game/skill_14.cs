/*
 * When the owner dies, broadcasts the ForceEndWave event through GameEvent with no payload.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;

namespace Mellenex.Game
{
    public class skill_14 : BattleActionBase
    {
        public override void Def()
        {
            DefEvt(MellenexEvtId.OnActorDead, mOwner, A(1));
            
            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetPreAction((targets, param) =>
                {
                    GameEvent.Send(MellenexEvtId.ForceEndWave);
                });
        }
    }
}
