/*
 * Grid inventory view for one inventory. Init reads the inventory config and cell size, binds
 * child UI, lays out items and subscribes to item, capacity and highlight events. RebuildUI clears
 * every cell's owner, sorts this inventory's items by the configured mode and places them one by
 * one through TryAddItem. TryAddItem marks the covered cells with the item's instance id and
 * creates or moves a pooled UiInventoryItem view, stored in mItemDic by instance id. GridHitCast
 * tests a dragged item against the cells under it, highlights them and reports overlaps and
 * capacity. Init must run before any other member, because it sets the config, data and dictionary
 * the rest reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using GameBase;
using GameConfig;
using GameConfig.inventory;
using TEngine;
using Mellenex.Game;
using Mellenex.Api;
using Mellenex.Data;

namespace Mellenex.UI
{
    public class UiInventoryPanel : MonoBehaviour
    {
        /// <summary>
        /// Rebuilt and sorted on every RebuildUI; placement follows this order, so earlier items
        /// get first pick of free cells.
        /// </summary>
        private List<ItemInfo> mSortedItemInfos = new List<ItemInfo>();
        /// <summary>
        /// Cell size in UI units; Init overwrites it with the equip_item_size parameter.
        /// </summary>
        int mGridSize = 100;
        /// <summary>
        /// Half a cell, added in UiPosToGridPos so positions round to the nearest cell instead of
        /// flooring.
        /// </summary>
        float mGridSizeHalf = 100f;
        /// <summary>
        /// Full content size: cells wide and high times the cell size.
        /// </summary>
        private Vector2 mAreaSize;
        /// <summary>
        /// World position of m_rectOffset, the origin for turning UI positions into cells; re-read
        /// on every conversion.
        /// </summary>
        Vector2 mOffset = Vector2.zero;
        Dictionary<int,UiInventoryItem> mItemDic;
        const string MODEL_INVENTORY_ITEM = "InventoryItem";
        const string MODEL_INVENTORY_GRID = "InventoryGrid";

        /// <summary>
        /// One shared result object; each GridHitCast overwrites and returns this same instance.
        /// </summary>
        InventoryCastInfo mHitinfo;
        string _casthitid = "GridHitCast";
        public EInventoryType mInventoryType { get; private set; }
        public InventoryData mData { get; private set; }
        public GameConfig.Inventory mCfg { get; private set; }
        int mGridHeight { get { return mCfg.Height; } }
        int mGridWidth { get { return mCfg.Width; } }
        /// <summary>
        /// Cells are indexed row-major from 0 to mGridCount - 1.
        /// </summary>
        int mGridCount { get { return mGridHeight * mGridWidth; } }

        /// <summary>
        /// Stretches the panel over its parent, then loads config and cell size before InitUI,
        /// which depends on both for content size and layout.
        /// </summary>
        public void Init( InventoryData data )
        {
            (transform as RectTransform).SetAnchor(AnchorPresets.StretchAll);
            mHitinfo = new InventoryCastInfo();
            mHitinfo.itemInstanceIds = new List<int>();
            mData = data;
            // The inventory type is the data id cast to the enum, and it selects which items
            // RebuildUI shows.
            mInventoryType = (EInventoryType)mData.mId;
            mItemDic = new Dictionary<int, UiInventoryItem>();
            ApiCfg.GetInventoryConfig(mData.mId, out var cfg);
            mCfg = cfg;

            ApiCfg.GetParamConfig(EParamName.equip_item_size, out var gridConfig);
            mGridSize = gridConfig.IntVal;
            mGridSizeHalf = mGridSize * 0.5f;
            // For example, 8 wide, 10 high with cell size 80 gives a 640 by 800 content area.
            mAreaSize = new Vector2(mCfg.Width * mGridSize, mCfg.Height * mGridSize);

            InitUI();
            // Registers in the shared panel list; OnDestroy removes it.
            DataManager.mInventoryPanels.Add(this);

            // Any item info update triggers a full relayout of this panel.
            GameEvent.AddEventListener(MellenexEvtId.OnUpdateItemInfo, RebuildUI);
            GameEvent.AddEventListener(MellenexEvtId.OnUpdateInventoryCapacity, EvtOnUpdateInventoryCapacity);
            GameEvent.AddEventListener(MellenexEvtId.ClearInventoryLightGrid, EvtClearInventoryLightGrid);
        }

        void InitUI()
        {
            // Child references must be bound before they are sized or read below.
            ScriptGenerator();
            m_rectContent.sizeDelta = mAreaSize;
            // Scales the grid image against a base of 100 units per cell, so a cell size of 80
            // gives 1.25.
            m_imgGridImg.pixelsPerUnitMultiplier = 100.0f / mGridSize;
            // Starts the scroll view at the top, where row 0 is drawn.
            m_scrollRect.verticalNormalizedPosition = 1;
            mOffset = m_rectOffset.position;
            RebuildUI();
        }

        /// <summary>
        /// Listeners go first so no event reaches a panel being torn down. While the world
        /// singleton is valid, item views and highlights go back to the pool; otherwise the
        /// references are only dropped.
        /// </summary>
        private void OnDestroy()
        {
            GameEvent.RemoveEventListener(MellenexEvtId.OnUpdateItemInfo, RebuildUI);
            GameEvent.RemoveEventListener(MellenexEvtId.OnUpdateInventoryCapacity, EvtOnUpdateInventoryCapacity);
            GameEvent.RemoveEventListener(MellenexEvtId.ClearInventoryLightGrid, EvtClearInventoryLightGrid);
            DataManager.mInventoryPanels.Remove(this);
            if (Singleton<ApiWorld>.IsValid)
            {
                DataManager.mInventoryPanels.Remove(this);
                RecyleItemUi();
                HideLightGrid();
            }
            else
            {
                mGridLightObjs.Clear();
                mItemDic.Clear();
            }
        }

        void EvtClearInventoryLightGrid()
        {
            HideLightGrid();
        }

        void EvtOnUpdateInventoryCapacity()
        {
            UpdateCapacityText();
        }

        /// <summary>
        /// Full relayout. Ids already in mItemDic start as unused and are struck off as matching
        /// items are found; views left over are recycled. Then every item that still fits is placed
        /// again from an empty board.
        /// </summary>
        void RebuildUI()
        {
            var unusedRefIds = new List<int>();
            foreach (var instanceId in mItemDic.Keys)
            {
                unusedRefIds.Add(instanceId);
            }
            
            HideLightGrid();
            // Clearing every cell's owner first means TryAddItem sees no stale occupancy from the
            // last layout.
            foreach (var grid in mData.mGrids)
            {
                grid.Reset();
            }
            var items = ApiPlayer.GetItemInfos();
            mSortedItemInfos.Clear();
            foreach (var item in items.Values)
            {
                if(item.mInventoryType == mInventoryType)
                {
                    mSortedItemInfos.Add(item);
                    if (unusedRefIds.Contains(item.mInstanceId))
                    {
                        unusedRefIds.Remove(item.mInstanceId);
                    }
                }
            }
            // Views whose items left this inventory or no longer exist go back to the pool.
            foreach (var instanceId in unusedRefIds)
            {
                var ui = mItemDic[instanceId];
                ui.Recyle();
                ApiSource.RecycleModel(MODEL_INVENTORY_ITEM, ui.gameObject);
                mItemDic.Remove(instanceId);
            }
            mSortedItemInfos.Sort(SortItemInfo);
            // Only items that found room add their matrix capacity to the used total.
            int capacity = 0;
            foreach (var item in mSortedItemInfos)
            {
                var result = TryAddItem(item.mInstanceId,item.mGridIndex);
                if (result.success)
                {
                    capacity += result.capacity;
                }
            }
            // Stored on the data so the capacity text and GridHitCast use the same figure.
            mData.mUsedCapacity = capacity;
            UpdateCapacityText();
        }

        /// <summary>
        /// Comparator for List.Sort. The two time modes put older modified times first, capacity
        /// mode puts larger capacity first, and quality mode puts lower quality first. Position
        /// mode and equal keys return 0. List.Sort is not stable, so ties may come out in any
        /// order.
        /// </summary>
        int SortItemInfo(ItemInfo a,ItemInfo b)
        {
            if(mCfg.SortMode == InventorySortMode.EArrangeByTime ||
                mCfg.SortMode == InventorySortMode.ESortByTime)
            {
                if (a.mModifedTime < b.mModifedTime)
                {
                    return -1;
                }
                else if (a.mModifedTime > b.mModifedTime)
                {
                    return 1;
                }
            }
            else if (mCfg.SortMode == InventorySortMode.ESortByCapacity)
            {
                ApiCfg.GetItemMatrixInfo(a.mItemId, out var matrix_a);
                ApiCfg.GetItemMatrixInfo(b.mItemId, out var matrix_b);
                if (matrix_a.mCapacity > matrix_b.mCapacity)
                {
                    return -1;
                }
                else if (matrix_a.mCapacity < matrix_b.mCapacity)
                {
                    return 1;
                }
            }
            else if (mCfg.SortMode == InventorySortMode.ESortByQuaility)
            {
                ApiCfg.GetItemConfig(a.mItemId, out var cfg_a);
                ApiCfg.GetItemConfig(b.mItemId, out var cfg_b);
                if (cfg_a.Quailty < cfg_b.Quailty)
                {
                    return -1;
                }
                else if (cfg_a.Quailty > cfg_b.Quailty)
                {
                    return 1;
                }
            }
            else if (mCfg.SortMode == InventorySortMode.ESortByPosition)
            { }
            return 0;
        }

        (bool success,int gridIndex,int capacity) TryAddItem(int instanceId,int placeIndex = 0)
        {
            // Finds a free spot for the item's shape, claims those cells and creates or moves its
            // view. It returns the anchor cell index and the item's capacity, or (false, -1, 0)
            // when nothing fits.
            var matchGrids = new Queue<InventoryGridData>();
            // Tests whether the item's shape fits with its bounding box's top-left on grid. The
            // anchor cell itself must be empty. Each selected matrix cell, offset by mRowStart and
            // mColStart, must fall inside the grid and on an empty cell; otherwise the queue is
            // cleared and the test fails. On success the queue holds exactly the cells to claim.
            bool matchFrom(InventoryGridData grid, ItemMatrixInfo matrixInfo)
            {
                if (!grid.mIsEmpty) return false;
                matchGrids.Clear();
                for (int i = 0; i < matrixInfo.height; ++i)
                {
                    for (int j = 0; j < matrixInfo.width; ++j)
                    {
                        if (matrixInfo.mMatrix[i + matrixInfo.mRowStart][j + matrixInfo.mColStart] == (byte)EItemMatrixFloorNodeState.Selected)
                        {
                            var row = grid.mRow + i;
                            var col = grid.mCol + j;
                            if (row < 0 || row >= mGridHeight || col < 0 || col >= mGridWidth)
                            {
                                //Hit invalid grid
                                matchGrids.Clear();
                                return false;
                            }
                            var curGrid = mData.mGrids[row, col];
                            if (!curGrid.mIsEmpty)//not empty
                            {
                                matchGrids.Clear();
                                return false;
                            }
                            matchGrids.Enqueue(curGrid);
                        }

                    }
                }
                return true;
            }


            // The search starts at cell 0 unless the mode is EArrangeByTime, which starts from the
            // item's saved grid index.
            var hitGridIndex = 0;
            var curIndex = hitGridIndex;
            var row = 0;
            var col = 0;
            ApiPlayer.GetItemInfo(instanceId, out var itemInfo);
            ApiCfg.GetItemMatrixInfo(itemInfo.mItemId, out var matrixInfo);

            if (mCfg.SortMode == InventorySortMode.EArrangeByTime)
            {
                hitGridIndex = placeIndex;
                curIndex = hitGridIndex;
            }


            InventoryGridData curGrid;
            UiInventoryItem ui;
            // Scans outward from the start index. Other modes try 0, 1, 2 and so on, which is
            // first fit in row-major order. EArrangeByTime also tries start - m after start + m,
            // so a start of 5 tries 5, 6, 4, 7, 3 and so on. Indices outside the grid are skipped.
            for (int m =0;m< mGridCount;m++)
            {
                curIndex = hitGridIndex + m;
                if (curIndex>=0 && curIndex< mGridCount)
                {
                    GridIndexToGridPos(curIndex, out row, out col);
                    curGrid = mData.mGrids[row, col];
                    if (matchFrom(curGrid, matrixInfo))
                    {
                        break;
                    }
                }
                if (m == 0) continue;
                if (mCfg.SortMode != InventorySortMode.EArrangeByTime) continue;
                curIndex = hitGridIndex - m;
                if (curIndex >= 0 && curIndex < mGridCount)
                {
                    GridIndexToGridPos(curIndex, out row, out col);
                    curGrid = mData.mGrids[row, col];
                    if (matchFrom(curGrid, matrixInfo))
                    {
                        break;
                    }
                }
            }
            // The queue is empty unless some test succeeded, so this catches a full grid. An item
            // whose matrix has no selected cells also ends up here.
            if (matchGrids.Count == 0)
            {
                return (false, -1, 0);
            }

            // Claims every covered cell for this item, so later items in the same rebuild skip
            // them.
            foreach (var item in matchGrids)
            {
                item.mTargetItem = instanceId;
            }

            
            // An existing view updates its display and tweens to the anchor cell. A new view is
            // taken from the pool, parented under the item root without keeping world position,
            // and placed at once.
            if (mItemDic.TryGetValue(instanceId, out ui))
            {
                GridIndexToUiPos(curIndex, out var pos);
                ui.UpdateItemView();
                ui.SetPositionTween(pos);
            }
            else
            {
                var go = ApiSource.GetModel(MODEL_INVENTORY_ITEM);
                go.transform.SetParent(m_rectItemRoot,false);
                var script = go.GetComponent<UiInventoryItem>();
                script.Init(this, itemInfo, itemInfo.mCount);
                GridIndexToUiPos(curIndex, out var pos);
                (go.transform as RectTransform).anchoredPosition = pos;
                mItemDic.Add(instanceId, script);
            }
            return (true,curIndex,matrixInfo.mCapacity);
        }

        /// <summary>
        /// Called with a dragged item. It resets the shared result, maps the item's position to a
        /// cell, then walks the item's shape, highlighting and checking each in-bounds cell.
        /// Highlights build up across calls until HideLightGrid clears them.
        /// </summary>
        public InventoryCastInfo GridHitCast(UiInventoryItem item)
        {
            mHitinfo.isHit = false;
            mHitinfo.canPlace = false;
            mHitinfo.canCapacity = true;
            mHitinfo.hitCapacity = 0;
            mHitinfo.gridIndex = -1;
            mHitinfo.uiInventoryPanel = this;
            mHitinfo.itemInfo = null;
            mHitinfo.itemInstanceIds?.Clear();
            // Capacity only blocks items coming from another inventory. For example, with current
            // 20, used 18 and an item of capacity 3 from elsewhere, canCapacity becomes false.
            if(mData.mCurCapacity - mData.mUsedCapacity < item.mItemCapacity && item.mItemInfo.mInventoryType != mInventoryType)
            {
                mHitinfo.canCapacity = false;
            }
            mHitinfo.canPlace = true;
            var matrix = item.mMatrixInfo;
            // Gives the cell under the top-left of the item's shape bounding box.
            UiPosToGridPos(item.mSelfRectTrans.position, out var curRow, out var curCol);
            for(int i=0;i< matrix.height; i++)
            {
                for(int j=0;j< matrix.width; j++)
                {
                    if (matrix.mMatrix[i+ matrix.mRowStart][j + matrix.mColStart]==(byte)EItemMatrixFloorNodeState.Selected)
                    {
                        // x holds the column and y the row.
                        var hitGridPos = new Vector2Int(curCol + j, curRow + i);
                        // Cells outside the grid are skipped rather than failing, so an item
                        // hanging partly off the edge still counts as a hit. hitCapacity counts
                        // only the in-bounds cells.
                        if (hitGridPos.x < 0 || hitGridPos.x >= mGridWidth ||
                            hitGridPos.y < 0 || hitGridPos.y >= mGridHeight) continue;
                        mHitinfo.hitCapacity++;
                        mHitinfo.isHit = true;
                        var grid = mData.mGrids[hitGridPos.y, hitGridPos.x];
                        // Cells held by the dragged item itself are ignored. Other occupants block
                        // placement only in EArrangeByTime; in other modes their ids (when
                        // positive) are gathered once each for the caller.
                        if (grid.mIsEmpty == false && grid.mTargetItem != item.mInstanceId)
                        {
                            if (mCfg.SortMode == InventorySortMode.EArrangeByTime)
                            {
                                mHitinfo.canPlace = false;
                            }
                            if(grid.mTargetItem>0 && !mHitinfo.itemInstanceIds.Contains(grid.mTargetItem))
                            {
                                mHitinfo.itemInstanceIds.Add(grid.mTargetItem);
                            }
                        }
                        ShowLightGrid(hitGridPos.y, hitGridPos.x);
                        // Only the shape's origin cell sets gridIndex and the hit item. If that
                        // cell is off the grid or not selected, gridIndex stays -1.
                        if (i == 0 && j == 0)
                        {
                            mHitinfo.gridIndex = grid.mIndex;
                            if(grid.mTargetItem>0 && mItemDic.TryGetValue(grid.mTargetItem,out var hitUI))
                            {
                                mHitinfo.itemInfo = hitUI.mItemInfo;
                            }
                        }
                    }
                }
            }

            // Placement needs at least one in-bounds cell under the item.
            mHitinfo.canPlace = mHitinfo.canPlace && mHitinfo.isHit;
            
            return mHitinfo;
        }



        /// <summary>
        /// Row-major split: with width 8, index 19 gives row 2, column 3.
        /// </summary>
        void GridIndexToGridPos(int index, out int row, out int col)
        {
            row = index / mGridWidth;
            col = index % mGridWidth;
        }

        /// <summary>
        /// Origin is top-left and rows grow downward as negative y, so with cell size 80, index 19
        /// gives (240, -160).
        /// </summary>
        public void GridIndexToUiPos(int index,out Vector2 pos)
        {
            GridIndexToGridPos(index, out int row, out int col);
            pos = new Vector2(col * mGridSize, -row * mGridSize);
        }


        /// <summary>
        /// Converts a world position to a cell relative to m_rectOffset, scaling the cell size by
        /// DataManager.mScreenScaled. With scale 1, size 80 and a relative position of (100, -130),
        /// the column is floor(140 / 80) = 1 and the row is floor(170 / 80) = 2. Positions left of
        /// or above the origin give negative indices, which callers bound-check.
        /// </summary>
        public void UiPosToGridPos(Vector2 pos, out int row,out int col)
        {
            mOffset = m_rectOffset.position;
            pos -= mOffset;
            row = Mathf.FloorToInt((-pos.y + mGridSizeHalf * DataManager.mScreenScaled) / (mGridSize*DataManager.mScreenScaled));
            col = Mathf.FloorToInt((pos.x + mGridSizeHalf * DataManager.mScreenScaled) / (mGridSize * DataManager.mScreenScaled));
        }

        List<GameObject> mGridLightObjs = new List<GameObject>();
        /// <summary>
        /// Adds one pooled highlight per call, placed like item views. Size and scale are set each
        /// time the object comes from the pool.
        /// </summary>
        void ShowLightGrid(int row, int col)
        {
            var go = ApiSource.GetModel(MODEL_INVENTORY_GRID);
            go.transform.SetParent(m_rectGridRoot,false);
            var rect = go.transform as RectTransform;
            rect.anchoredPosition = new Vector2(col * mGridSize, -row * mGridSize);
            rect.sizeDelta = Vector2.one * mGridSize;
            rect.localScale = Vector3.one;
            mGridLightObjs.Add(go);
        }

        /// <summary>
        /// Returns every highlight to the pool and forgets them.
        /// </summary>
        public void HideLightGrid()
        {
            foreach(var obj in mGridLightObjs)
            {
                ApiSource.RecycleModel(MODEL_INVENTORY_GRID, obj);
            }
            mGridLightObjs.Clear();
        }

        /// <summary>
        /// Returns every item view to the pool after calling its Recyle, then empties the
        /// dictionary.
        /// </summary>
        private void RecyleItemUi()
        {
            foreach(var ui in mItemDic.Values)
            {
                ui.Recyle();
                ApiSource.RecycleModel(MODEL_INVENTORY_ITEM,ui.gameObject);
            }
            mItemDic.Clear();
        }

        /// <summary>
        /// Shows used over current capacity, for example 12/20.
        /// </summary>
        void UpdateCapacityText()
        {
            m_tmpCapacityTex.text = $"{mData.mUsedCapacity}/{mData.mCurCapacity}";
        }

    /// <summary>
    /// Child paths are relative to this panel and must match the prefab hierarchy.
    /// </summary>
    protected void ScriptGenerator()
		{
            m_scrollRect = FindChildComponent<ScrollRect>("m_scrollRect");
            m_tmpCapacityTex = FindChildComponent<TextMeshProUGUI>("m_scrollRect/GridBg/Image/Image/m_tmpCapacityTex");
            m_rectContent = FindChildComponent<RectTransform>("m_scrollRect/Viewport/m_rectContent");
            m_rectOffset = FindChildComponent<RectTransform>("m_scrollRect/Viewport/m_rectContent/m_rectOffset");
            m_imgGridImg = FindChildComponent<Image>("m_scrollRect/Viewport/m_rectContent/m_imgGridImg");
            m_rectGridRoot = FindChildComponent<RectTransform>("m_scrollRect/Viewport/m_rectContent/m_rectGridRoot");
            m_rectItemRoot = FindChildComponent<RectTransform>("m_scrollRect/Viewport/m_rectContent/m_rectItemRoot");
        }

        public T FindChildComponent<T>(string path) where T : Component
        {
            return transform.FindChildComponent<T>(path);
        }

        #region UIScript

        private ScrollRect m_scrollRect;
        private TextMeshProUGUI m_tmpCapacityTex;
        private RectTransform m_rectContent;
        private RectTransform m_rectOffset;
        private Image m_imgGridImg;
        private RectTransform m_rectGridRoot;
        private RectTransform m_rectItemRoot;
        #endregion
    }
}
