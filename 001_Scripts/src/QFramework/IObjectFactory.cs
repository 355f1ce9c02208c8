namespace QFramework
{
#region Interface

    /// <summary>
    /// 泛型对象工厂接口
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IObjectFactory<T>
    {
        /// <summary>
        /// 创建对象
        /// </summary>
        /// <returns></returns>
        T Create();
    }

#endregion

#region Other Interface

#endregion
}
