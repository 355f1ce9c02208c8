// Stand-in for Entitas' Context: creates, reuses and destroys entities, keeps the cached groups up to date as
// components change, and holds the entity indices (PrimaryEntityIndex).
using System;
using System.Collections.Generic;

namespace Entitas
{
    public class ContextInfo
    {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes)
        {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }

    public delegate void ContextEntityChanged(IContext context, IEntity entity);

    public interface IContext
    {
        int count { get; }
        void DestroyAllEntities();
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : class, IEntity
    {
        TEntity CreateEntity();
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    public class Context<TEntity> : IContext<TEntity> where TEntity : Entity
    {
        /// <summary>
        /// Only OnEntityCreated is raised here. An Entitas context also raises
        /// OnEntityWillBeDestroyed, OnEntityDestroyed and OnGroupCreated.
        /// </summary>
        public event ContextEntityChanged OnEntityCreated;

        readonly int mTotalComponents;
        readonly int mStartCreationIndex;
        readonly ContextInfo mContextInfo;
        readonly Func<IEntity, IAERC> mAercFactory;
        readonly Func<TEntity> mEntityFactory;
        readonly Stack<IComponent>[] mComponentPools;
        readonly HashSet<TEntity> mEntities = new HashSet<TEntity>();
        readonly Stack<TEntity> mReusable = new Stack<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> mGroups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] mGroupsForIndex;
        readonly Stack<List<GroupChanged<TEntity>>> mEventLists = new Stack<List<GroupChanged<TEntity>>>();
        readonly Dictionary<string, IEntityIndex> mIndices = new Dictionary<string, IEntityIndex>();
        readonly EntityComponentChanged mOnChanged;
        readonly EntityComponentReplaced mOnReplaced;
        readonly EntityEvent mOnReleased;
        readonly EntityEvent mOnDestroy;
        int mCreationIndex;
        TEntity[] mEntitiesCache;

        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory, Func<TEntity> entityFactory)
        {
            mTotalComponents = totalComponents;
            mStartCreationIndex = mCreationIndex = startCreationIndex;
            mContextInfo = contextInfo;
            mAercFactory = aercFactory;
            mEntityFactory = entityFactory;
            mComponentPools = new Stack<IComponent>[totalComponents];
            mGroupsForIndex = new List<Group<TEntity>>[totalComponents];
            mOnChanged = OnComponentAddedOrRemoved;
            mOnReplaced = OnComponentReplaced;
            mOnReleased = OnEntityReleased;
            mOnDestroy = OnDestroyEntity;
        }

        public int count => mEntities.Count;

        public TEntity CreateEntity()
        {
            TEntity entity;
            if (mReusable.Count > 0)
            {
                entity = mReusable.Pop();
                entity.Reactivate(mCreationIndex++);
            }
            else
            {
                entity = mEntityFactory();
                entity.Initialize(mCreationIndex++, mTotalComponents, mComponentPools, mContextInfo, mAercFactory(entity));
            }
            mEntities.Add(entity);
            entity.Retain(this);
            mEntitiesCache = null;
            entity.OnComponentAdded += mOnChanged;
            entity.OnComponentRemoved += mOnChanged;
            entity.OnComponentReplaced += mOnReplaced;
            entity.OnEntityReleased += mOnReleased;
            entity.OnDestroyEntity += mOnDestroy;
            OnEntityCreated?.Invoke(this, entity);
            return entity;
        }

        public void DestroyAllEntities()
        {
            foreach (var entity in GetEntities())
            {
                entity.Destroy();
            }
            // The set is cleared even when entities are still retained, for example by collectors
            // or indices. Entitas throws ContextStillHasRetainedEntitiesException in that case.
            mEntities.Clear();
            mEntitiesCache = null;
        }

        public TEntity[] GetEntities()
        {
            if (mEntitiesCache == null)
            {
                mEntitiesCache = new TEntity[mEntities.Count];
                mEntities.CopyTo(mEntitiesCache);
            }
            return mEntitiesCache;
        }

        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher)
        {
            if (mGroups.TryGetValue(matcher, out var group))
            {
                return group;
            }
            group = new Group<TEntity>(matcher);
            foreach (var entity in GetEntities())
            {
                group.HandleEntitySilently(entity);
            }
            mGroups.Add(matcher, group);
            foreach (var index in matcher.indices)
            {
                (mGroupsForIndex[index] ??= new List<Group<TEntity>>()).Add(group);
            }
            return group;
        }

        public void AddEntityIndex(IEntityIndex entityIndex)
        {
            if (mIndices.ContainsKey(entityIndex.name))
            {
                throw new InvalidOperationException($"Entity index {entityIndex.name} already exists in context {mContextInfo.name}");
            }
            mIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name)
        {
            if (!mIndices.TryGetValue(name, out var entityIndex))
            {
                throw new InvalidOperationException($"No entity index {name} in context {mContextInfo.name}");
            }
            return entityIndex;
        }

        public void Reset()
        {
            DestroyAllEntities();
            mCreationIndex = mStartCreationIndex;
        }

        void OnComponentAddedOrRemoved(IEntity entity, int index, IComponent component)
        {
            var groups = mGroupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            var tEntity = (TEntity)entity;
            var events = mEventLists.Count > 0 ? mEventLists.Pop() : new List<GroupChanged<TEntity>>();
            for (int i = 0; i < groups.Count; i++)
            {
                events.Add(groups[i].HandleEntity(tEntity));
            }
            for (int i = 0; i < events.Count; i++)
            {
                events[i]?.Invoke(groups[i], tEntity, index, component);
            }
            events.Clear();
            mEventLists.Push(events);
        }

        void OnComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            var groups = mGroupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            for (int i = 0; i < groups.Count; i++)
            {
                groups[i].UpdateEntity((TEntity)entity, index, previousComponent, newComponent);
            }
        }

        void OnEntityReleased(IEntity entity)
        {
            var tEntity = (TEntity)entity;
            // An entity that is still enabled is skipped quietly here. Entitas throws
            // EntityIsNotDestroyedException when such an entity is released.
            if (tEntity.isEnabled)
            {
                return;
            }
            tEntity.RemoveReleasedHandlers();
            mReusable.Push(tEntity);
        }

        void OnDestroyEntity(IEntity entity)
        {
            var tEntity = (TEntity)entity;
            mEntities.Remove(tEntity);
            mEntitiesCache = null;
            tEntity.InternalDestroy();
            tEntity.Release(this);
        }
    }

    public interface IEntityIndex
    {
        string name { get; }
    }

    public class PrimaryEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : class, IEntity
    {
        readonly string mName;
        readonly Func<TEntity, IComponent, TKey> mGetKey;
        readonly Dictionary<TKey, TEntity> mIndex = new Dictionary<TKey, TEntity>();

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
        {
            mName = name;
            mGetKey = getKey;
            var keyIndex = group.matcher.indices[0];
            foreach (var entity in group.GetEntities())
            {
                Add(group, entity, keyIndex, entity.GetComponent(keyIndex));
            }
            group.OnEntityAdded += Add;
            group.OnEntityRemoved += Remove;
        }

        public string name => mName;

        public TEntity GetEntity(TKey key)
        {
            return mIndex.TryGetValue(key, out var entity) ? entity : null;
        }

        void Add(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            var key = mGetKey(entity, component);
            if (!mIndex.TryAdd(key, entity))
            {
                throw new InvalidOperationException($"Entity index {mName}: key {key} is already taken");
            }
            entity.Retain(this);
        }

        void Remove(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            mIndex.Remove(mGetKey(entity, component));
            entity.Release(this);
        }
    }
}
