/*
 * Each Execute copies the view's current position into ViewPosition for every living entity that
 * has both components.
 */
using Entitas;

// 记录视图（刚体驱动）本帧的位置，供轨道、掉落物等跟随
public class ViewPositionSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;

    public ViewPositionSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.View, GameMatcher.ViewPosition).NoneOf(GameMatcher.Death));
    }

    public void Execute()
    {
        foreach (var e in group.GetEntities())
        {
            e.viewPosition.Value = e.view.Value.GetPostition();
        }
    }
}
