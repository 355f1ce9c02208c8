/*
 * Callback signature that returns a LoopListViewItem for a given LoopListView and index.
 */
namespace GameLogic
{
#region Enum

    public delegate LoopListViewItem OnGetItemByIndex(LoopListView listView, int index);

#endregion

#region Other Enum

#endregion
}
