/*
 * Each Execute visits every living entity that has StarAgent and Position. It creates that
 * entity's star the first time, then copies the star's position onto the entity.
 */
using Entitas;
using Mellenex.Api;

// 星体代理：实体（装备的武器）挂在主人的轨道上，每个物理帧移到星体的位置
public class StarAgentSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;

    public StarAgentSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.StarAgent, GameMatcher.Position).NoneOf(GameMatcher.Death));
    }

    public void Execute()
    {
        foreach (var e in group.GetEntities())
        {
            var agent = e.starAgent;
            // A starId of 0 means no star has been made yet. One is created on the owner's orbit
            // and its mOid is stored, so later passes only look it up.
            if (agent.starId == 0)
            {
                agent.starId = ApiGalaxy.CreateStar(ApiWorld.GetEntityByCreationIndex(agent.ownerId), agent.orbitId, out _).mOid;
            }
            var star = ApiGalaxy.GetStarByOid(agent.starId);
            // If the lookup finds no star, the entity keeps its last position.
            if (star != null)
            {
                ApiWorld.SetEntityPosition(e, star.GetPosition());
            }
        }
    }
}
