/*
 * Reacts when an entity gains the FallDown marker: its view velocity is zeroed and its view's
 * FallDown is called. For the local player it also sends StopAllRigidbody, pauses BattleWorld,
 * schedules the revive UI with a 1.5 delay and adds one to the dead_num record.
 */
using Entitas;
using System.Collections.Generic;
using Mellenex.Game;
using Mellenex.Api;
using TEngine;
using GameConfig;
using UnityEngine;

public class FallDownSystem : ReactiveSystem<GameEntity>
{
    readonly GameContext context;
    public FallDownSystem(Contexts contexts) : base(contexts.game)
    {
        context = contexts.game;
    }
    protected override bool Filter(GameEntity entity)
    {
        return entity.isFallDown;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.FallDown.Added());
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var item in entities)
        {
            if (item.isLocal)
            {
                GameEvent.Send(MellenexEvtId.StopAllRigidbody);
                Mellenex.Game.BattleWorld.Pause();
                // Clears the stored move input, which MoveProcessActorSystem adds to velocity and
                // which InputSignalSystem stops updating while FallDown is set.
                item.inputSignal.Dmove = Vector2.zero;
                ApiTime.Delay(1.5f, ()=> 
                {
                    GameModule.UI.ShowUI<Mellenex.UI.UiRevive>();
                });
                ApiPlayer.ModRecordDataBattle(ERecordId.dead_num, 1);
            }
            item.view.Value.SetVelocity(Vector2.zero);
            item.view.Value.FallDown();
        }
    }
}
