// Stand-in for TEngine's event system: GameEvent (static), EventMgr/EventDispatcher, RuntimeId, the event
// interface attributes and CodeTypes. Listeners are kept per event id; a Send reaches only the listeners whose
// delegate type matches the sent argument types exactly (Action, Action<T1>, ... Action<T1..T4>).
using System;
using System.Collections.Generic;
using System.Linq;

namespace TEngine
{
    public enum EEventGroup
    {
        GroupUI,
        GroupLogic,
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public class EventInterfaceAttribute : Attribute
    {
        public EEventGroup EventGroup { get; }

        public EventInterfaceAttribute(EEventGroup group)
        {
            EventGroup = group;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class EventInterfaceImpAttribute : Attribute
    {
        public EEventGroup EventGroup { get; }

        public EventInterfaceImpAttribute(EEventGroup group)
        {
            EventGroup = group;
        }
    }

    public static class RuntimeId
    {
        private static readonly Dictionary<string, int> mIds = new Dictionary<string, int>();

        public static int ToRuntimeId(string name)
        {
            lock (mIds)
            {
                if (!mIds.TryGetValue(name, out int id))
                {
                    id = mIds.Count + 1;
                    mIds.Add(name, id);
                }
                return id;
            }
        }
    }

    public class CodeTypes
    {
        public static CodeTypes Instance { get; } = new CodeTypes();

        public List<Type> GetTypes(Type attributeType)
        {
            var result = new List<Type>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                result.AddRange(types.Where(t => t.IsDefined(attributeType, false)));
            }
            return result;
        }
    }

    public class EventDispatcher
    {
        private readonly Dictionary<int, List<Delegate>> mListeners = new Dictionary<int, List<Delegate>>();

        public void AddEventListener(int eventId, Delegate handler)
        {
            if (handler == null)
            {
                return;
            }
            if (!mListeners.TryGetValue(eventId, out var list))
            {
                list = new List<Delegate>();
                mListeners.Add(eventId, list);
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void RemoveEventListener(int eventId, Delegate handler)
        {
            if (handler != null && mListeners.TryGetValue(eventId, out var list))
            {
                list.Remove(handler);
            }
        }

        public void Clear()
        {
            mListeners.Clear();
        }

        private IEnumerable<T> Targets<T>(int eventId) where T : Delegate
        {
            if (!mListeners.TryGetValue(eventId, out var list) || list.Count == 0)
            {
                yield break;
            }
            foreach (var d in list.ToArray())
            {
                if (!list.Contains(d))
                {
                    continue;
                }
                if (d is T typed)
                {
                    yield return typed;
                }
                else
                {
                    Log.Error("GameEvent {0}: listener {1} does not take the sent arguments {2}", eventId, d.GetType(), typeof(T));
                }
            }
        }

        public void Send(int eventId)
        {
            foreach (var a in Targets<Action>(eventId)) a();
        }

        public void Send<T1>(int eventId, T1 a1)
        {
            foreach (var a in Targets<Action<T1>>(eventId)) a(a1);
        }

        public void Send<T1, T2>(int eventId, T1 a1, T2 a2)
        {
            foreach (var a in Targets<Action<T1, T2>>(eventId)) a(a1, a2);
        }

        public void Send<T1, T2, T3>(int eventId, T1 a1, T2 a2, T3 a3)
        {
            foreach (var a in Targets<Action<T1, T2, T3>>(eventId)) a(a1, a2, a3);
        }

        public void Send<T1, T2, T3, T4>(int eventId, T1 a1, T2 a2, T3 a3, T4 a4)
        {
            foreach (var a in Targets<Action<T1, T2, T3, T4>>(eventId)) a(a1, a2, a3, a4);
        }
    }

    public class EventMgr
    {
        private readonly Dictionary<string, object> mInterfaces = new Dictionary<string, object>();

        public EventDispatcher Dispatcher { get; } = new EventDispatcher();

        public void RegWrapInterface(string name, object wrap)
        {
            mInterfaces[name] = wrap;
        }

        public void Clear()
        {
            Dispatcher.Clear();
            mInterfaces.Clear();
        }
    }

    public static class GameEvent
    {
        private static readonly EventMgr mMgr = new EventMgr();

        private static EventDispatcher D
        {
            get
            {
                StubReset.Hook();
                return mMgr.Dispatcher;
            }
        }

        public static void AddEventListener(int eventId, Action handler) => D.AddEventListener(eventId, handler);
        public static void AddEventListener<T1>(int eventId, Action<T1> handler) => D.AddEventListener(eventId, handler);
        public static void AddEventListener<T1, T2>(int eventId, Action<T1, T2> handler) => D.AddEventListener(eventId, handler);
        public static void AddEventListener<T1, T2, T3>(int eventId, Action<T1, T2, T3> handler) => D.AddEventListener(eventId, handler);
        public static void AddEventListener<T1, T2, T3, T4>(int eventId, Action<T1, T2, T3, T4> handler) => D.AddEventListener(eventId, handler);

        public static void RemoveEventListener(int eventId, Action handler) => D.RemoveEventListener(eventId, handler);
        public static void RemoveEventListener<T1>(int eventId, Action<T1> handler) => D.RemoveEventListener(eventId, handler);
        public static void RemoveEventListener<T1, T2>(int eventId, Action<T1, T2> handler) => D.RemoveEventListener(eventId, handler);
        public static void RemoveEventListener<T1, T2, T3>(int eventId, Action<T1, T2, T3> handler) => D.RemoveEventListener(eventId, handler);
        public static void RemoveEventListener<T1, T2, T3, T4>(int eventId, Action<T1, T2, T3, T4> handler) => D.RemoveEventListener(eventId, handler);

        public static void Send(int eventId) => D.Send(eventId);
        public static void Send<T1>(int eventId, T1 a1) => D.Send(eventId, a1);
        public static void Send<T1, T2>(int eventId, T1 a1, T2 a2) => D.Send(eventId, a1, a2);
        public static void Send<T1, T2, T3>(int eventId, T1 a1, T2 a2, T3 a3) => D.Send(eventId, a1, a2, a3);
        public static void Send<T1, T2, T3, T4>(int eventId, T1 a1, T2 a2, T3 a3, T4 a4) => D.Send(eventId, a1, a2, a3, a4);

        public static void Shutdown()
        {
            mMgr.Clear();
        }
    }
}
