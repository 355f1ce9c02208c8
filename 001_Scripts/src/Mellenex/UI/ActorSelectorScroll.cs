/*
 * Tracks which entry of an integer list is selected and reports each change to one registered
 * callback. The next and previous helpers step the index by one and rely on SelectCell for the
 * range check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mellenex.UI
{
    /// <summary>
    /// 首页角色选择列表
    /// </summary>
    public class ActorSelectorScroll : MonoBehaviour
    {
        private List<int> mItems = new List<int>();
        private int mSelectedIndex = -1;
        private Action<int> mOnSelectionChanged;

        /// <summary>
        /// The list is stored by reference and mSelectedIndex is kept as it was.
        /// </summary>
        public void UpdateData(List<int> items)
        {
            mItems = items;
        }

        /// <summary>
        /// A new callback replaces any earlier one rather than adding to it.
        /// </summary>
        public void OnSelectionChanged(Action<int> callback)
        {
            mOnSelectionChanged = callback;
        }

        public void SelectNextCell()
        {
            SelectCell(mSelectedIndex + 1);
        }

        public void SelectPrevCell()
        {
            SelectCell(mSelectedIndex - 1);
        }

        /// <summary>
        /// Out-of-range and repeated indices are ignored and raise no callback. For example, with 3
        /// items and index 2 selected, SelectNextCell asks for 3 and nothing happens.
        /// </summary>
        public void SelectCell(int index)
        {
            if (index < 0 || index >= mItems.Count || index == mSelectedIndex)
            {
                return;
            }
            mSelectedIndex = index;
            mOnSelectionChanged?.Invoke(index);
        }
    }
}
