// Stand-in for Entitas' Collector and triggers: collects (and retains) the entities that enter and/or leave
// groups, for a reactive system to process.
using System.Collections.Generic;

namespace Entitas
{
    public enum GroupEvent
    {
        Added,
        Removed,
        AddedOrRemoved
    }

    public struct TriggerOnEvent<TEntity> where TEntity : class, IEntity
    {
        public readonly IMatcher<TEntity> matcher;
        public readonly GroupEvent groupEvent;

        public TriggerOnEvent(IMatcher<TEntity> matcher, GroupEvent groupEvent)
        {
            this.matcher = matcher;
            this.groupEvent = groupEvent;
        }
    }

    public static class CollectorContextExtension
    {
        public static TriggerOnEvent<TEntity> Added<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added);
        }

        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, params TriggerOnEvent<TEntity>[] triggers) where TEntity : class, IEntity
        {
            var groups = new IGroup<TEntity>[triggers.Length];
            var events = new GroupEvent[triggers.Length];
            for (int i = 0; i < triggers.Length; i++)
            {
                groups[i] = context.GetGroup(triggers[i].matcher);
                events[i] = triggers[i].groupEvent;
            }
            return new Collector<TEntity>(groups, events);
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
        readonly GroupEvent[] mEvents;
        readonly GroupChanged<TEntity> mAdd;

        public Collector(IGroup<TEntity>[] groups, GroupEvent[] groupEvents)
        {
            mGroups = groups;
            mEvents = groupEvents;
            mAdd = AddEntity;
            Activate();
        }

        public int count => mCollected.Count;
        public HashSet<TEntity> collectedEntities => mCollected;

        public void Activate()
        {
            for (int i = 0; i < mGroups.Length; i++)
            {
                var group = mGroups[i];
                group.OnEntityAdded -= mAdd;
                group.OnEntityRemoved -= mAdd;
                if (mEvents[i] != GroupEvent.Removed)
                {
                    group.OnEntityAdded += mAdd;
                }
                if (mEvents[i] != GroupEvent.Added)
                {
                    group.OnEntityRemoved += mAdd;
                }
            }
        }

        public void Deactivate()
        {
            foreach (var group in mGroups)
            {
                group.OnEntityAdded -= mAdd;
                group.OnEntityRemoved -= mAdd;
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
