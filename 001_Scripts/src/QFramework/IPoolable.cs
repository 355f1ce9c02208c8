namespace QFramework
{

#region Interface

    /// <summary>
    /// IsRecycled has a public setter, so code outside the object, such as a pool, can set it.
    /// </summary>
    public interface IPoolable
    {
        /// <summary>
        /// 回收时调用
        /// </summary>
        void OnRecycled();

        /// <summary>
        /// 是否已经被回收
        /// 回收的瞬时，会设置为 true
        /// 回收的瞬时也会调用回收委托
        /// 设计委托是为了让使用方更方便的管理
        /// </summary>
        bool IsRecycled { get; set; }
    }

#endregion

#region Other Interface

#endregion
}
