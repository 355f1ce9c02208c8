/*
 * Contract for a list item that is handed its data object through SetItemData.
 */
namespace GameLogic
{
#region Interface

    /// <summary>
    /// 列表数据子项
    /// </summary>
    public interface IListDataItem<in TData>
    {
        void SetItemData(TData d);
    }

#endregion

#region Other Interface

#endregion
}
