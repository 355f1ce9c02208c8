/*
 * Wraps an item shape matrix and trims it to the bounding box of the cells equal to Selected,
 * counting those cells as capacity. The indexer reads relative to that box, while GetOrgValue
 * reads the untrimmed matrix. For a 3x3 matrix whose only selected cells are row 1, cols 1 and 2:
 * offset (1,1), width 2, height 1, capacity 2, and this[0,1] reads matrix[1][2].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameBase;
using GameConfig;
using UnityEngine;

namespace Mellenex.Data
{
	public class ItemMatrixInfo
	{
       	public int mCapacity { get; private set; } = 0;
        public List<List<byte>> mMatrix { get; private set; }

        //网格偏移(相对于原始数据)
        public Vector2Int mGridOffset { get; private set; } = Vector2Int.zero;

        //原始尺寸
        public int mOrgWidth { get; private set; } = 0;
        public int mOrgHeight { get; private set; } = 0;

        //网格尺寸（修剪空格后的尺寸）
        public int width { get; private set; } = 0;
        public int height { get; private set; } = 0;
		public int mColStart { get; private set; }
		public int mRowStart { get; private set; }
		public int mColEnd { get; private set; }
		public int mRowEnd { get; private set; }


		public byte this[int row, int col] {
			get
			{
				// Bounds are checked against the whole matrix, not against width and height, so
				// indexes past the box still read original cells; anything outside the matrix
				// gives 0.
				if (row < 0 || row + mRowStart >= mMatrix.Count || col < 0 || col + mColStart >= mMatrix[row + mRowStart].Count)
				{
					return 0;
				}
				
				return mMatrix[row + mRowStart][col + mColStart];
			}
		}

		public ItemMatrixInfo(List<List<byte>> matrix)
		{
			mMatrix = matrix;

			// Start values begin at the largest possible index and end values at 0, so the Min/Max
			// scan narrows them. matrix[0] must exist.
			mColStart = matrix[0].Count;
			mRowStart = matrix.Count;
			mColEnd = 0;
			mRowEnd = 0;

			//原始尺寸
			mOrgWidth = matrix[0].Count;
			mOrgHeight = matrix.Count;
			
			//获取1特征的起始范围
			for (int i = 0; i < matrix.Count; i++)
            {
                bool rowFind = false;
                for (int j = 0; j < matrix[0].Count; j++)
                {
					if(matrix[i][j] == (byte)EItemMatrixFloorNodeState.Selected)
					{
						mCapacity ++;
						mColStart = Mathf.Min(mColStart, j);
						mColEnd = Mathf.Max(mColEnd, j);
						rowFind = true;
					}
                }

				if(rowFind)
				{
					mRowStart = Mathf.Min(mRowStart, i);
					mRowEnd = Mathf.Max(mRowEnd, i);
				}

            }

			mGridOffset = new Vector2Int(mColStart, mRowStart);
			width = mColEnd - mColStart + 1;
			height = mRowEnd - mRowStart + 1;
		}

		public byte GetOrgValue(int row,int col)
		{
			if (row < 0 || row >= mMatrix.Count || col < 0 || col >= mMatrix[row].Count)
			{
				return 0;
			}

			return  mMatrix[row][col];
		}
	}
}
