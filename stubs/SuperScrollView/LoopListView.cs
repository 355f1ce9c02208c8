// Stand-in for SuperScrollView's LoopListView/LoopListViewItem, which the game names from namespace GameLogic
// (only in its OnGetItemByIndex delegate).
using UnityEngine;

namespace GameLogic
{
    public class LoopListView : MonoBehaviour
    {
    }

    public class LoopListViewItem : MonoBehaviour
    {
    }
}
