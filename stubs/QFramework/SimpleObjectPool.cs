// Stand-in for QFramework's SimpleObjectPool<T>: a stack of spare objects made by a factory function, reset when
// recycled. (The game's own QFramework.IPool<T> lives in the game assembly, which this assembly cannot see.)
using System;
using System.Collections.Generic;

namespace QFramework
{
    public class SimpleObjectPool<T>
    {
        readonly Stack<T> mCache = new Stack<T>();
        readonly Func<T> mFactory;
        readonly Action<T> mResetMethod;

        public SimpleObjectPool(Func<T> factoryMethod, Action<T> resetMethod = null, int initCount = 0)
        {
            mFactory = factoryMethod;
            mResetMethod = resetMethod;
            for (int i = 0; i < initCount; i++)
            {
                mCache.Push(mFactory());
            }
        }

        public T Allocate()
        {
            return mCache.Count > 0 ? mCache.Pop() : mFactory();
        }

        public bool Recycle(T obj)
        {
            mResetMethod?.Invoke(obj);
            mCache.Push(obj);
            return true;
        }

        public void Clear(Action<T> onClearItem = null)
        {
            foreach (var obj in mCache)
            {
                onClearItem?.Invoke(obj);
            }
            mCache.Clear();
        }
    }
}
