/*
 * Holds the game and input contexts and shares them through a lazily created instance. Once
 * SubscirbeEntity is called, every new game entity gets an integer ID equal to its creationIndex.
 * That ID is indexed so GetEntityWithID can find the entity.
 */
using Entitas;

public partial class Contexts
{
    public const string ID = "ID";

    static Contexts _sharedInstance;

    public static Contexts sharedInstance
    {
        get
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new Contexts();
            }
            return _sharedInstance;
        }
    }

    public GameContext game { get; private set; }
    public InputContext input { get; private set; }

    public Contexts()
    {
        game = new GameContext();
        input = new InputContext();
        // The key is read from the component passed in when there is one, as during removal, and
        // otherwise from the entity's current iD.
        game.AddEntityIndex(new PrimaryEntityIndex<GameEntity, int>(ID, game.GetGroup(GameMatcher.ID),
            (e, c) => c is IDComponent component ? component.id : e.iD.id));
    }

    public void Reset()
    {
        game.Reset();
        input.Reset();
    }

    // 实体创建时以 creationIndex 作为唯一 ID
    public void SubscirbeEntity()
    {
        game.OnEntityCreated += OnGameEntityCreated;
    }

    public void RemoveSubscirbeEntity()
    {
        game.OnEntityCreated -= OnGameEntityCreated;
    }

    /// <summary>
    /// Entities created before SubscirbeEntity get no ID and are absent from the index.
    /// </summary>
    static void OnGameEntityCreated(IContext context, IEntity entity)
    {
        var e = (GameEntity)entity;
        e.AddID(e.creationIndex);
    }
}

public static class ContextsExtensions
{
    public static GameEntity GetEntityWithID(this GameContext context, int id)
    {
        return ((PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.ID)).GetEntity(id);
    }
}
