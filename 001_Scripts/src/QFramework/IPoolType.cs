/*
 * Contract for a pooled object, exposing a single Recycle2Cache call.
 */
namespace QFramework
{
#region Interface

    /// <summary>
    /// 对象池类型
    /// </summary>
    public interface IPoolType
    {
        void Recycle2Cache();
    }

#endregion

#region Other Interface

#endregion
}
