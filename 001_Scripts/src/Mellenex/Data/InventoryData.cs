/*
 * Serializable inventory layout: each inventory keeps capacity counters and a 2D array of grid
 * cells, and each cell names the item it holds and its power skills.
 */
using System;
using System.Collections.Generic;
using GameBase;
using GameConfig;

namespace Mellenex.Data
{
	[Serializable]
	public class InventoryData
	{
		public int mId;
		public int mUsedCapacity;
		public int mCurCapacity;
		public InventoryGridData[,] mGrids;
	}

	[Serializable]
	public class InventoryGridData
	{
		public int mIndex;
		public int mRow;
		public int mCol;
		public int mTargetItem;
		public Dictionary<int,int> mPowerSkills = new Dictionary<int, int>();
		/// <summary>
		/// A target item id of 0 marks the cell empty, which Reset restores.
		/// </summary>
		public bool mIsEmpty => mTargetItem == 0;
		public void Reset()
		{
			mTargetItem = 0;
			mPowerSkills.Clear();
		}
		public void CopyTo(InventoryGridData data)
		{
			data.mIndex = mIndex;
			data.mRow = mRow;
			data.mCol = mCol;
			data.mTargetItem = mTargetItem;
			// A new dictionary, so the copy's power skills do not share entries with this cell.
			data.mPowerSkills = new Dictionary<int, int>(mPowerSkills);
		}
	}
}
