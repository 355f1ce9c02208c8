// Stand-in for Entitas' Collector and triggers: collects (and retains) the entities that enter groups, for a
// reactive system to process.
using System.Collections.Generic;

namespace Entitas
{
    public struct TriggerOnEvent<TEntity> where TEntity : class, IEntity
    {
        public readonly IMatcher<TEntity> matcher;

        public TriggerOnEvent(IMatcher<TEntity> matcher)
        {
            this.matcher = matcher;
        }
    }

    public static class CollectorContextExtension
    {
        /// <summary>
        /// Only Added triggers exist here. Entitas also offers Removed and AddedOrRemoved, and this
        /// collector never subscribes to removals.
        /// </summary>
        public static TriggerOnEvent<TEntity> Added<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return new TriggerOnEvent<TEntity>(matcher);
        }

        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, params TriggerOnEvent<TEntity>[] triggers) where TEntity : class, IEntity
        {
            var groups = new IGroup<TEntity>[triggers.Length];
            for (int i = 0; i < triggers.Length; i++)
            {
                groups[i] = context.GetGroup(triggers[i].matcher);
            }
            return new Collector<TEntity>(groups);
        }
    }

    public interface ICollector<TEntity> where TEntity : class, IEntity
    {
        int count { get; }
        HashSet<TEntity> collectedEntities { get; }
        void Activate();
        void Deactivate();
        void ClearCollectedEntities();
    }

    public class Collector<TEntity> : ICollector<TEntity> where TEntity : class, IEntity
    {
        readonly HashSet<TEntity> mCollected = new HashSet<TEntity>();
        readonly IGroup<TEntity>[] mGroups;
        readonly GroupChanged<TEntity> mAdd;

        public Collector(IGroup<TEntity>[] groups)
        {
            mGroups = groups;
            mAdd = AddEntity;
            Activate();
        }

        public int count => mCollected.Count;
        public HashSet<TEntity> collectedEntities => mCollected;

        public void Activate()
        {
            foreach (var group in mGroups)
            {
                group.OnEntityAdded -= mAdd;
                group.OnEntityAdded += mAdd;
            }
        }

        public void Deactivate()
        {
            foreach (var group in mGroups)
            {
                group.OnEntityAdded -= mAdd;
            }
            ClearCollectedEntities();
        }

        public void ClearCollectedEntities()
        {
            var entities = new List<TEntity>(mCollected);
            mCollected.Clear();
            foreach (var entity in entities)
            {
                entity.Release(this);
            }
        }

        void AddEntity(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            if (mCollected.Add(entity))
            {
                entity.Retain(this);
            }
        }
    }
}
