// Stand-in for Entitas' entity runtime: IComponent, IEntity, Entity (components by index, pooled component
// instances, add/replace/remove events, destroy), and the SafeAERC retain counter.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public interface IComponent
    {
    }

    public delegate void EntityComponentChanged(IEntity entity, int index, IComponent component);
    public delegate void EntityComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent);
    public delegate void EntityEvent(IEntity entity);

    public interface IEntity
    {
        int creationIndex { get; }
        bool isEnabled { get; }
        int retainCount { get; }
        bool HasComponent(int index);
        bool HasComponents(int[] indices);
        bool HasAnyComponent(int[] indices);
        IComponent GetComponent(int index);
        void Retain(object owner);
        void Release(object owner);
    }

    public interface IAERC
    {
        int retainCount { get; }
        void Retain(object owner);
        void Release(object owner);
    }

    public sealed class SafeAERC : IAERC
    {
        readonly HashSet<object> mOwners = new HashSet<object>();

        public SafeAERC(IEntity entity)
        {
        }

        public int retainCount => mOwners.Count;

        public void Retain(object owner)
        {
            // Retaining twice with the same owner is silently absorbed here. Entitas' SafeAERC
            // throws EntityIsAlreadyRetainedByOwnerException.
            mOwners.Add(owner);
        }

        public void Release(object owner)
        {
            // Releasing with an owner that never retained the entity does nothing here. Entitas'
            // SafeAERC throws EntityIsNotRetainedByOwnerException.
            mOwners.Remove(owner);
        }
    }

    public class Entity : IEntity
    {
        public event EntityComponentChanged OnComponentAdded;
        public event EntityComponentChanged OnComponentRemoved;
        public event EntityComponentReplaced OnComponentReplaced;
        public event EntityEvent OnEntityReleased;
        public event EntityEvent OnDestroyEntity;

        int mCreationIndex;
        bool mIsEnabled;
        IComponent[] mComponents;
        Stack<IComponent>[] mComponentPools;
        IAERC mAerc;

        public int creationIndex => mCreationIndex;
        public bool isEnabled => mIsEnabled;
        public int retainCount => mAerc.retainCount;

        public void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc)
        {
            // contextInfo is ignored here. Entitas keeps it so it can name components in ToString
            // and in error messages.
            mComponents = new IComponent[totalComponents];
            mComponentPools = componentPools;
            mAerc = aerc;
            Reactivate(creationIndex);
        }

        public void Reactivate(int creationIndex)
        {
            mCreationIndex = creationIndex;
            mIsEnabled = true;
        }

        public void AddComponent(int index, IComponent component)
        {
            CheckEnabled("add");
            if (HasComponent(index))
            {
                throw new InvalidOperationException($"Entity {mCreationIndex} already has component {index}");
            }
            mComponents[index] = component;
            OnComponentAdded?.Invoke(this, index, component);
        }

        public void RemoveComponent(int index)
        {
            CheckEnabled("remove");
            if (!HasComponent(index))
            {
                throw new InvalidOperationException($"Entity {mCreationIndex} has no component {index} to remove");
            }
            Replace(index, null);
        }

        public void ReplaceComponent(int index, IComponent component)
        {
            CheckEnabled("replace");
            if (HasComponent(index))
            {
                Replace(index, component);
            }
            else if (component != null)
            {
                AddComponent(index, component);
            }
        }

        void Replace(int index, IComponent replacement)
        {
            var previous = mComponents[index];
            if (replacement == previous)
            {
                OnComponentReplaced?.Invoke(this, index, previous, replacement);
                return;
            }
            mComponents[index] = replacement;
            if (replacement != null)
            {
                OnComponentReplaced?.Invoke(this, index, previous, replacement);
            }
            else
            {
                OnComponentRemoved?.Invoke(this, index, previous);
            }
            GetComponentPool(index).Push(previous);
        }

        public IComponent GetComponent(int index)
        {
            if (!HasComponent(index))
            {
                throw new InvalidOperationException($"Entity {mCreationIndex} has no component {index}");
            }
            return mComponents[index];
        }

        public bool HasComponent(int index)
        {
            return mComponents[index] != null;
        }

        public bool HasComponents(int[] indices)
        {
            foreach (var i in indices)
            {
                if (mComponents[i] == null)
                {
                    return false;
                }
            }
            return true;
        }

        public bool HasAnyComponent(int[] indices)
        {
            foreach (var i in indices)
            {
                if (mComponents[i] != null)
                {
                    return true;
                }
            }
            return false;
        }

        public Stack<IComponent> GetComponentPool(int index)
        {
            return mComponentPools[index] ??= new Stack<IComponent>();
        }

        public IComponent CreateComponent(int index, Type type)
        {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? pool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        public void Retain(object owner)
        {
            mAerc.Retain(owner);
        }

        public void Release(object owner)
        {
            mAerc.Release(owner);
            if (mAerc.retainCount == 0)
            {
                OnEntityReleased?.Invoke(this);
            }
        }

        public void Destroy()
        {
            CheckEnabled("destroy");
            OnDestroyEntity?.Invoke(this);
        }

        internal void InternalDestroy()
        {
            mIsEnabled = false;
            for (int i = 0; i < mComponents.Length; i++)
            {
                if (mComponents[i] != null)
                {
                    Replace(i, null);
                }
            }
            OnComponentAdded = null;
            OnComponentRemoved = null;
            OnComponentReplaced = null;
            OnDestroyEntity = null;
        }

        internal void RemoveReleasedHandlers()
        {
            OnEntityReleased = null;
        }

        void CheckEnabled(string action)
        {
            if (!mIsEnabled)
            {
                throw new InvalidOperationException($"Cannot {action} on destroyed entity {mCreationIndex}");
            }
        }
    }
}
