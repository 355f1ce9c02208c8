// Stand-in for Entitas' systems: the system interfaces, ReactiveSystem (runs on collected entities that pass
// Filter) and Systems/Feature (ordered lists of systems, nested; no game system initializes or cleans up, so
// Initialize and Cleanup have nothing to run).
using System.Collections.Generic;

namespace Entitas
{
    public interface ISystem
    {
    }

    public interface IInitializeSystem : ISystem
    {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem
    {
        void Execute();
    }

    public interface ICleanupSystem : ISystem
    {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem
    {
        void TearDown();
    }

    public interface IReactiveSystem : IExecuteSystem
    {
        void Activate();
        void Deactivate();
        void Clear();
    }

    public abstract class ReactiveSystem<TEntity> : IReactiveSystem where TEntity : class, IEntity
    {
        readonly ICollector<TEntity> mCollector;
        readonly List<TEntity> mBuffer = new List<TEntity>();

        protected ReactiveSystem(IContext<TEntity> context)
        {
            mCollector = GetTrigger(context);
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);
        protected abstract bool Filter(TEntity entity);
        protected abstract void Execute(List<TEntity> entities);

        public void Activate()
        {
            mCollector.Activate();
        }

        public void Deactivate()
        {
            mCollector.Deactivate();
        }

        public void Clear()
        {
            mCollector.ClearCollectedEntities();
        }

        public void Execute()
        {
            if (mCollector.count == 0)
            {
                return;
            }
            foreach (var entity in mCollector.collectedEntities)
            {
                if (Filter(entity))
                {
                    entity.Retain(this);
                    mBuffer.Add(entity);
                }
            }
            mCollector.ClearCollectedEntities();
            if (mBuffer.Count == 0)
            {
                return;
            }
            try
            {
                Execute(mBuffer);
            }
            finally
            {
                foreach (var entity in mBuffer)
                {
                    entity.Release(this);
                }
                mBuffer.Clear();
            }
        }
    }

    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
        readonly List<IExecuteSystem> mExecuteSystems = new List<IExecuteSystem>();
        readonly List<ITearDownSystem> mTearDownSystems = new List<ITearDownSystem>();

        /// <summary>
        /// Entitas' Add also registers initialize and cleanup systems, but this stub keeps only
        /// execute and tear-down systems.
        /// </summary>
        public virtual Systems Add(ISystem system)
        {
            if (system is IExecuteSystem execute)
            {
                mExecuteSystems.Add(execute);
            }
            if (system is ITearDownSystem tearDown)
            {
                mTearDownSystems.Add(tearDown);
            }
            return this;
        }

        /// <summary>
        /// Empty in this stub, while Entitas' Systems.Initialize calls Initialize on every added
        /// IInitializeSystem.
        /// </summary>
        public virtual void Initialize()
        {
        }

        public virtual void Execute()
        {
            foreach (var system in mExecuteSystems)
            {
                system.Execute();
            }
        }

        /// <summary>
        /// Empty in this stub, while Entitas' Systems.Cleanup runs every added ICleanupSystem.
        /// </summary>
        public virtual void Cleanup()
        {
        }

        public virtual void TearDown()
        {
            foreach (var system in mTearDownSystems)
            {
                system.TearDown();
            }
        }

        public void DeactivateReactiveSystems()
        {
            foreach (var system in mExecuteSystems)
            {
                (system as IReactiveSystem)?.Deactivate();
                (system as Systems)?.DeactivateReactiveSystems();
            }
        }

        public void ClearReactiveSystems()
        {
            foreach (var system in mExecuteSystems)
            {
                (system as IReactiveSystem)?.Clear();
                (system as Systems)?.ClearReactiveSystems();
            }
        }
    }

    public class Feature : Systems
    {
    }
}
