/*
 * Adds, replaces and removes the StarAgent component, which links a GameEntity to a string orbit
 * id, an integer owner id and an integer star id. Add throws when the component already exists,
 * and Replace adds it or swaps it in.
 */
using System;
using GameLogic;

public partial class GameEntity
{
    //------------------新增---------------
    
    /// <summary>
    /// 新增StarAgentComponent
    /// </summary>
    /// <param name="newOrbitId">所属的轨道</param>
    /// <param name="newOwnerId">所属的Owner</param>
    /// <param name="newStarId">所属于哪一个天体</param>
    public StarAgentComponent starAgent
    {
        // Throws when the entity has no StarAgent.
        get { return (StarAgentComponent) GetComponent(GameComponentsLookup.StarAgent); }
    }

    public bool hasStarAgent
    {
        get { return HasComponent(GameComponentsLookup.StarAgent); }
    }

    /// <summary>
    /// newStarId defaults to 0, so AddStarAgent(orbit, 5) stores ownerId 5 and starId 0.
    /// </summary>
    public void AddStarAgent(string newOrbitId, Int32 newOwnerId, Int32 newStarId = 0)
    {
        int index = GameComponentsLookup.StarAgent;
        var component = (StarAgentComponent) CreateComponent(index, typeof(StarAgentComponent));
        component.orbitId = newOrbitId;
        component.ownerId = newOwnerId;
        component.starId = newStarId;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every argument is required here, so a Replace must restate the star id even when it does not
    /// change.
    /// </summary>
    public void ReplaceStarAgent(string newOrbitId, Int32 newOwnerId, Int32 newStarId)
    {
        int index = GameComponentsLookup.StarAgent;
        var component = (StarAgentComponent) CreateComponent(index, typeof(StarAgentComponent));
        component.orbitId = newOrbitId;
        component.ownerId = newOwnerId;
        component.starId = newStarId;
        ReplaceComponent(index, component);
    }

    public void RemoveStarAgent()
    {
        RemoveComponent(GameComponentsLookup.StarAgent);
    }
}
