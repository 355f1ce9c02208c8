/*
 * Applies a force impulse once, when a Force component is added to an entity that has a view: the
 * view's velocity gets dir * value added. ForceMoveSystem later grows this same contribution and
 * finally subtracts it.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class ForceAddSystem : ReactiveSystem<GameEntity>
{
    readonly GameContext context;
    public ForceAddSystem(Contexts contexts) : base(contexts.game)
    {
        context = contexts.game;
    }
    protected override bool Filter(GameEntity entity)
    {
        return entity.hasForce && entity.hasView;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Force.Added());
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var item in entities)
        {
            item.view.Value.ModVelocity(item.force.dir * item.force.value);
        }
    }
}
