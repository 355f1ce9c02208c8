// Stand-in for Entitas' Group: the set of a context's entities that match a matcher, kept current by the context,
// with added/removed events.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Entitas
{
    /// <summary>
    /// Membership here is a plain set of entities, and GetEntities hands back one cached array
    /// until the next add or remove clears it.
    /// </summary>
    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component) where TEntity : class, IEntity;

    public interface IGroup<TEntity> : IEnumerable<TEntity> where TEntity : class, IEntity
    {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        int count { get; }
        IMatcher<TEntity> matcher { get; }
        TEntity[] GetEntities();
    }

    public class Group<TEntity> : IGroup<TEntity> where TEntity : class, IEntity
    {
        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;

        readonly IMatcher<TEntity> mMatcher;
        readonly HashSet<TEntity> mEntities = new HashSet<TEntity>();
        TEntity[] mCache;

        public Group(IMatcher<TEntity> matcher)
        {
            mMatcher = matcher;
        }

        public int count => mEntities.Count;
        public IMatcher<TEntity> matcher => mMatcher;

        public void HandleEntitySilently(TEntity entity)
        {
            if (mMatcher.Matches(entity))
            {
                Add(entity);
            }
            else
            {
                Remove(entity);
            }
        }

        public GroupChanged<TEntity> HandleEntity(TEntity entity)
        {
            if (mMatcher.Matches(entity))
            {
                return Add(entity) ? OnEntityAdded : null;
            }
            return Remove(entity) ? OnEntityRemoved : null;
        }

        public void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            if (mEntities.Contains(entity))
            {
                OnEntityRemoved?.Invoke(this, entity, index, previousComponent);
                OnEntityAdded?.Invoke(this, entity, index, newComponent);
            }
        }

        /// <summary>
        /// Unlike Entitas, whose group retains each entity it adds and releases it on removal, this
        /// stub changes only the set and the cache.
        /// </summary>
        bool Add(TEntity entity)
        {
            if (!mEntities.Add(entity))
            {
                return false;
            }
            mCache = null;
            return true;
        }

        bool Remove(TEntity entity)
        {
            if (!mEntities.Remove(entity))
            {
                return false;
            }
            mCache = null;
            return true;
        }

        public TEntity[] GetEntities()
        {
            if (mCache == null)
            {
                mCache = new TEntity[mEntities.Count];
                mEntities.CopyTo(mCache);
            }
            return mCache;
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return mEntities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
