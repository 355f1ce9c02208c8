namespace GameLogic
{
#region Interface

    /// <summary>
    /// UI选择列表
    /// </summary>
    internal interface IUISelectList
    {
        // 选择的对象  选择的下标
        void OnItemClick(object item, int i);
    }

#endregion

#region Other Interface

#endregion
}
