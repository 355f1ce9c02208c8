/*
 * Contract for a selectable list item that gets and sets its list index and selected state.
 */
namespace GameLogic
{
#region Interface

    /// <summary>
    /// 列表可选择子项
    /// </summary>
    public interface IListSelectItem
    {
        int GetItemIndex();
        void SetItemIndex(int i);
        bool IsSelected();
        void SetSelected(bool v);
    }

#endregion

#region Other Interface

#endregion
}
