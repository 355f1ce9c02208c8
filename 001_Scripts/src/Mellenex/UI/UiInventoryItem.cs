/*
 * Draws one inventory item as a block of grid cells sized from config, shows its price and lock
 * state, and lets the player drag it between inventory panels. Init stores the ItemInfo and its
 * config, UpdateUI builds the cell copies, and RegEvent subscribes to drag and currency events
 * until Recyle or OnDestroy calls UnRegEvent. While dragging, OnDrag asks the panels in
 * DataManager.mInventoryPanels through GridHitCast and keeps the result in mCastInfo. OnEndDrag
 * reads that shared result to pick an outcome in a fixed order: craft, then buy for sale items,
 * otherwise sell, exchange or move. Outcomes are written to the ItemInfo objects and announced
 * through GameEvent.
 */
using Mellenex.Api;
using Mellenex.Data;
using Mellenex.Game;
using DG.Tweening;
using System.Collections.Generic;
using TEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mellenex.UI
{
    /// <summary>
    /// 物品(装备)
    /// </summary>
    public class UiInventoryItem : UiMonoBase, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
    {
        private Button m_btnShowInfo;

        private Transform m_tfGridRoot;

        private GameObject m_goGridUi;

        private GameObject m_goPowerMark;

        private Image m_imgIcon;

        private TMPro.TextMeshProUGUI m_tmpCount;

        private RectTransform m_rectPriceRoot;

        private TMPro.TextMeshProUGUI m_tmpPrice;

        private TMPro.TextMeshProUGUI m_tmpPriceDiscount;

        private GameObject m_goUpgradeRoot;

        private Button m_btnLock;

        private GameObject m_goLockFrame;

        /// <summary>
        /// True when the item is shown as shop stock; it turns on the price and lock button and
        /// makes a drop a purchase.
        /// </summary>
        public bool mIsOnSale;

        /// <summary>
        /// Copies of m_goGridUi, one per Selected matrix cell; destroyed and rebuilt on every
        /// UpdateUI.
        /// </summary>
        private List<GameObject> mGridItemsList = new List<GameObject>();

        /// <summary>
        /// Copies of m_goPowerMark, kept at scale zero except while the item is being dragged.
        /// </summary>
        private List<GameObject> mPowerItemsList = new List<GameObject>();

        /// <summary>
        /// Only one position tween may run; SetPositionTween kills the old one first.
        /// </summary>
        private DG.Tweening.Tween mMoveTween;

        /// <summary>
        /// Side length of one cell, read from the equip_item_size param in UpdateUI and reused by
        /// OnPointerDown.
        /// </summary>
        private int mItemSize;

        /// <summary>
        /// World position at drag start, restored by ResetPosition outside the shop.
        /// </summary>
        private Vector3 mOriginalPosition;

        /// <summary>
        /// Item position minus the pointer's world point, so the grabbed spot stays under the
        /// pointer.
        /// </summary>
        private Vector3 mDragOffset;

        /// <summary>
        /// Parent before the item is moved to DataManager.DragNode; restored in OnEndDrag.
        /// </summary>
        private Transform mParent;

        private bool mIsDragging;

        /// <summary>
        /// Lets UnRegEvent remove listeners only when RegEvent has added them, so Recyle then
        /// OnDestroy does not remove twice.
        /// </summary>
        private bool mEventActive;

        /// <summary>
        /// Unscaled time of a press on a sale item; 0 means no press is being timed.
        /// </summary>
        private float mPointerDownTime;

        public ItemMatrixInfo mMatrixInfo;

        public int mItemCapacity => mMatrixInfo.mCapacity;

        public int mItemID { get; private set; }

        public int mInstanceId { get; private set; }

        public int mItemCount { get; private set; }

        public GameConfig.Item mItemCnf;

        public float mPrice { get; private set; }

        public float mPriceDiscount { get; private set; }

        public bool mIsDiscount { get; private set; }

        public string mItemName { get; private set; }

        public GameConfig.item.ItemType mItemType { get; private set; }

        public GameConfig.item.EquipType mEquipType { get; private set; }

        public ItemInfo mItemInfo { get; private set; }

        public RectTransform mSelfRectTrans { get; private set; }

        /// <summary>
        /// Result of the panel hit test during a drag; replaced in OnDrag and read by OnEndDrag and
        /// the craft, buy, sale and exchange helpers.
        /// </summary>
        private InventoryCastInfo mCastInfo;

        private EInventoryType mInventoryType;

        private UiInventoryPanel mInventoryPanel;

        /// <summary>
        /// Cleared in Init so handlers from an earlier use are dropped; called with the target grid
        /// index, or -1 when the purchase went into a craft.
        /// </summary>
        public System.Action<UiInventoryItem, int, EInventoryType> OnBuySuccess;

        /// <summary>
        /// m_goGridUi and m_goPowerMark act as templates that UpdateUI clones under m_tfGridRoot.
        /// </summary>
        protected override void ScriptGenerator()
        {
            m_btnShowInfo = FindChildComponent<Button>("m_btnShowInfo");
            m_tfGridRoot = FindChild("m_tfGridRoot");
            m_goGridUi = FindChild("m_tfGridRoot/m_goGridUi").gameObject;
            m_goPowerMark = FindChild("m_tfGridRoot/m_goPowerMark").gameObject;
            m_imgIcon = FindChildComponent<Image>("m_imgIcon");
            m_tmpCount = FindChildComponent<TMPro.TextMeshProUGUI>("m_tmpCount");
            m_rectPriceRoot = FindChildComponent<RectTransform>("m_rectPriceRoot");
            m_tmpPrice = FindChildComponent<TMPro.TextMeshProUGUI>("m_rectPriceRoot/m_tmpPrice");
            m_tmpPriceDiscount = FindChildComponent<TMPro.TextMeshProUGUI>("m_rectPriceRoot/m_tmpPriceDiscount");
            m_goUpgradeRoot = FindChild("m_goUpgradeRoot").gameObject;
            m_btnLock = FindChildComponent<Button>("m_btnLock");
            m_goLockFrame = FindChild("m_btnLock/m_goLockFrame").gameObject;
            m_btnShowInfo.onClick.AddListener(OnClickShowInfoBtn);
            m_btnLock.onClick.AddListener(OnClickLockBtn);
        }

        private void OnClickShowInfoBtn()
        {

        }

        /// <summary>
        /// Toggles the lock on the shared ItemInfo, so every view of that item sees the change.
        /// </summary>
        private void OnClickLockBtn()
        {
            mItemInfo.mIsLock = !mItemInfo.mIsLock;
            UpdateLockUI();
            GameModule.Audio.Play(TEngine.AudioType.Sound, "sound_lock");
        }

        private void Start()
        {
            // Set in Start, so the drag, tween and pointer handlers depend on Start having run.
            mSelfRectTrans = this.transform as RectTransform;
        }

        public void Init(UiInventoryPanel panel, ItemInfo itemInfo, int itemCount, bool isOnSale = false)
        {
            // A fresh cast info lets CheckCraft and the other helpers read fields before any drag
            // has happened.
            mCastInfo = new InventoryCastInfo();
            mInventoryPanel = panel;
            // Without a panel the item counts as Default inventory.
            mInventoryType = panel == null ? EInventoryType.Default : panel.mInventoryType;
            mItemInfo = itemInfo;
            mIsOnSale = isOnSale;
            transform.localScale = Vector3.one;
            mItemID = mItemInfo.mItemId;
            mInstanceId = mItemInfo.mInstanceId;
            OnBuySuccess = null;

            // If the item config is missing, it returns before count, prices, UI and event
            // registration are set.
            if (!ApiCfg.GetItemConfig(mItemID, out mItemCnf))
            {
                return;
            }
            ApiCfg.GetItemMatrixInfo(mItemID, out mMatrixInfo);

            mItemCount = itemCount;
            mItemName = mItemCnf.ItemName;
            mItemType = mItemCnf.ItemType;
            mEquipType = mItemCnf.EquipType;
            // Base price from item id, quality and the wave it was bought in; mPriceDiscount is
            // the price ItemInfo.GetPrice reports.
            mPrice = ApiCfg.GetItemPrice(mItemID, mItemInfo.mQuality, mItemInfo.mBuyWave);
            mIsDiscount = itemInfo.mDiscount > 0;
            mPriceDiscount = itemInfo.GetPrice();
            UpdateUI();
            // Listeners are added only after the UI exists, since the currency handler rewrites
            // price text.
            RegEvent();
        }

        private void UpdateUI()
        {
            m_goUpgradeRoot.SetActive(false);
            UpdatePriceText();
            ApiCfg.GetParamConfig(GameConfig.EParamName.equip_item_size, out var paramCfg);
            mItemSize = paramCfg.IntVal;

            int itemheight = mMatrixInfo.height;
            int itemWidth = mMatrixInfo.width;

            ApiSource.GetSprite(mItemCnf.ItemIcon, out var sprite);
            m_imgIcon.sprite = sprite;
            (transform as RectTransform).sizeDelta = new Vector2(mItemSize * itemWidth, itemheight * mItemSize);
            // Gold hides its count label.
            m_tmpCount.gameObject.SetActive(mItemType != GameConfig.item.ItemType.Gold);
            m_tmpCount.text = mItemCount.ToString();

            ApiCfg.GetQualityColor(mItemInfo.mQuality, out var color);
            // The template is tinted by quality before cloning, so every cell copy takes the same
            // colour.
            m_goGridUi.GetComponent<Image>().color = color;

            // Old copies are destroyed first so repeated UpdateItemView calls do not stack cells.
            ClearGridItems();
            ClearPowerItems();
            UpdateLockUI();

            // Rows are indexed by i and columns by j; cells with other values add nothing.
            List<List<byte>> matrix = mMatrixInfo.mMatrix;
            for (int i = 0; i < matrix.Count; i++)
            {
                for (int j = 0; j < matrix[i].Count; j++)
                {
                    if (matrix[i][j] == (byte)EItemMatrixFloorNodeState.Selected)
                    {
                        var go = UnityEngine.Object.Instantiate(m_goGridUi, m_tfGridRoot, false);
                        go.SetActive(true);
                        mGridItemsList.Add(go);
                        var rectTrans = go.transform as RectTransform;
                        rectTrans.sizeDelta = Vector2.one * mItemSize;
                        // Cells are placed relative to mGridOffset, with rows going down; with
                        // offset (1,1) and size 100, cell i=0, j=2 lands at (100, 100).
                        rectTrans.anchoredPosition = new Vector2((j - mMatrixInfo.mGridOffset.x) * mItemSize, (-i + mMatrixInfo.mGridOffset.y) * mItemSize);

                    }
                    else if (matrix[i][j] == 2)
                    {
                        var go = UnityEngine.Object.Instantiate(m_goPowerMark, m_tfGridRoot, false);
                        go.SetActive(true);
                        // Power marks start hidden at scale zero; OnBeginDrag scales them to one.
                        go.transform.localScale = Vector3.zero;
                        mPowerItemsList.Add(go);
                        var rectTrans = go.transform as RectTransform;
                        rectTrans.anchoredPosition = new Vector2((j - mMatrixInfo.mGridOffset.x) * mItemSize, (-i + mMatrixInfo.mGridOffset.y) * mItemSize);
                    }
                }
            }
        }

        private void OnDestroy()
        {
            UnRegEvent();
        }

        /// <summary>
        /// Returns the item to a reusable state: cell copies and event listeners go, ItemInfo and
        /// config stay.
        /// </summary>
        public void Recyle()
        {
            ClearGridItems();
            ClearPowerItems();
            UnRegEvent();
        }

        /// <summary>
        /// A price is wrapped in a colour tag when current BattleCoin is below it. When discounted,
        /// the base price is struck through and the discount label shown. For example, coins 50,
        /// price 80 and discount 40 tag only the base price.
        /// </summary>
        private void UpdatePriceText()
        {
            var crrentCurrency = ApiPlayer.GetCurrency(ECurrencyType.BattleCoin);
            m_rectPriceRoot.gameObject.SetActive(mIsOnSale);
            m_tmpPriceDiscount.gameObject.SetActive(mIsDiscount);
            if (crrentCurrency < mPrice)
            {
                m_tmpPrice.text = $"<color=#e24a4c>{mPrice}</color>";
            }
            else
            {
                m_tmpPrice.text = mPrice.ToString();
            }
            if (crrentCurrency < mPriceDiscount)
            {
                m_tmpPriceDiscount.text = $"<color=#e24a4c>{mPriceDiscount}</color>";
            }
            else
            {
                m_tmpPriceDiscount.text = mPriceDiscount.ToString();
            }
            if (mIsDiscount)
            {
                m_tmpPrice.fontStyle |= TMPro.FontStyles.Strikethrough;
            }
            else
            {
                m_tmpPrice.fontStyle &= ~TMPro.FontStyles.Strikethrough;
            }
        }

        private void ClearGridItems()
        {
            foreach (var item in mGridItemsList)
            {
                Object.Destroy(item);
            }
            mGridItemsList.Clear();
        }

        private void ClearPowerItems()
        {
            foreach (var item in mPowerItemsList)
            {
                Object.Destroy(item);
            }
            mPowerItemsList.Clear();
        }

        public void SetPositionTween(Vector2 targetPos)
        {
            mMoveTween?.Pause();
            mMoveTween?.Kill();
            mMoveTween = null;
            // Runs 0.2 s on unscaled time through SetUpdate(true), so it still moves when
            // Time.timeScale is zero.
            mMoveTween = mSelfRectTrans.DOAnchorPos(targetPos, .2f).SetAutoKill().SetUpdate(true);
        }

        public void SetInventoryType(EInventoryType eInventoryType)
        {
            mInventoryType = eInventoryType;
        }

        public void UpdateItemView()
        {
            UpdateUI();
        }

        public void UpdateLockUI()
        {
            // The lock button appears only on sale items; the frame mirrors mIsLock.
            m_btnLock.gameObject.SetActive(mIsOnSale);
            m_goLockFrame.SetActive(mItemInfo.mIsLock);
        }

        private void RegEvent()
        {
            GameEvent.AddEventListener<ItemInfo>(MellenexEvtId.OnInventoryItemBeginDrag, EvtItemUpgradPreview);
            GameEvent.AddEventListener<ItemInfo>(MellenexEvtId.OnInventoryItemEndDrag, EvtOnInventoryItemEndDrag);
            // Any BattleCoin change can alter affordability, so price text is redrawn.
            GameEvent.AddEventListener<ECurrencyType, float, float>(MellenexEvtId.OnCrrencyChanged, EvtOnCrrencyChanged);
            mEventActive = true;
        }

        private void UnRegEvent()
        {
            if (mEventActive)
            {
                GameEvent.RemoveEventListener<ItemInfo>(MellenexEvtId.OnInventoryItemBeginDrag, EvtItemUpgradPreview);
                GameEvent.RemoveEventListener<ItemInfo>(MellenexEvtId.OnInventoryItemEndDrag, EvtOnInventoryItemEndDrag);
                GameEvent.RemoveEventListener<ECurrencyType, float, float>(MellenexEvtId.OnCrrencyChanged, EvtOnCrrencyChanged);
            }
            mEventActive = false;
        }

        private void EvtOnCrrencyChanged(ECurrencyType type, float changeValue, float curValue)
        {
            UpdatePriceText();
        }

        /// <summary>
        /// Every registered item, including the dragged one, receives this when a drag starts; a
        /// hint shows when this item is not for sale and ApiCfg.CheckCraft accepts the pair.
        /// </summary>
        private void EvtItemUpgradPreview(ItemInfo inputInfo)
        {
            bool enableCraft = !mIsOnSale && ApiCfg.CheckCraft(inputInfo, mItemInfo);
            m_goUpgradeRoot.SetActive(enableCraft);
        }

        private void EvtOnInventoryItemEndDrag(ItemInfo inputInfo)
        {
            // Any drag end hides the upgrade hint on all items.
            m_goUpgradeRoot.SetActive(false);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            mOriginalPosition = mSelfRectTrans.position;
            mIsDragging = true;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(mSelfRectTrans, eventData.position, eventData.pressEventCamera, out Vector3 localPoint);
            mDragOffset = mSelfRectTrans.position - localPoint;
            mParent = base.transform.parent;
            // Reparenting with world position kept keeps the item in place on screen while it
            // moves under the drag node.
            transform.SetParent(DataManager.DragNode, true);
            foreach (var item in mPowerItemsList)
            {
                item.transform.localScale = Vector3.one;
            }
            // The lock button is hidden during the drag; UpdateLockUI in OnEndDrag restores it.
            m_btnLock.gameObject.SetActive(false);
            GameEvent.Send(MellenexEvtId.HideItemInfo);
            // Other items react to this with EvtItemUpgradPreview.
            GameEvent.Send(MellenexEvtId.OnInventoryItemBeginDrag, mItemInfo);
        }

        public void OnDrag(PointerEventData eventData)
        {
            // The item moves only when the pointer maps onto its plane.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(mSelfRectTrans, eventData.position, eventData.pressEventCamera, out Vector3 localPoint))
            {
                mSelfRectTrans.position = localPoint + mDragOffset;
            }

            bool hasHit = false;
            // Once a panel reports a hit, later panels are skipped, so mCastInfo holds the first
            // hit; with no hit it holds the last panel's result.
            foreach (var panel in DataManager.mInventoryPanels)
            {
                GameEvent.Send(MellenexEvtId.ClearInventoryLightGrid);
                if (!hasHit)
                {
                    mCastInfo.itemInfo = null;
                    mCastInfo.isHit = false;
                    mCastInfo = panel.GridHitCast(this);
                    hasHit = mCastInfo.isHit;
                }
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            mIsDragging = false;
            // The parent is restored before any outcome, keeping the world position.
            transform.SetParent(mParent, true);
            UpdateLockUI();
            foreach (var item in mPowerItemsList)
            {
                item.transform.localScale = Vector3.zero;
            }

            GameEvent.Send(MellenexEvtId.ClearInventoryLightGrid);
            // Crafting comes first; if DoCraft fails, the normal drop rules below still apply.
            if (CheckCraft())
            {
                if (DoCraft())
                {
                    SendUpdateInventoryEvt();
                    return;
                }
            }

            // A sale item is bought only on a hit, a placeable spot and a successful DoBuy;
            // anything else snaps back.
            if (mIsOnSale)
            {
                if (!mCastInfo.isHit)
                {
                    ResetPosition();
                    return;
                }

                if (!mCastInfo.canPlace)
                {
                    ResetPosition();
                    return;
                }

                if (!DoBuy())
                {
                    ResetPosition();
                    return;
                }
            }
            else
            {
                // A missing panel counts as Shop, with sort mode Max.
                var type = mCastInfo.uiInventoryPanel == null ? EInventoryType.Shop : mCastInfo.uiInventoryPanel.mInventoryType;
                var inventorySortMode = mCastInfo.uiInventoryPanel == null ? GameConfig.inventory.InventorySortMode.Max : mCastInfo.uiInventoryPanel.mCfg.SortMode;
                if (!mCastInfo.isHit)
                {
                    // A drop on no panel while in the shop sells the item; outside the shop the
                    // item returns.
                    if (DataManager.mInShop)
                    {
                        if (!DoSale())
                        {
                            ResetPosition();
                            return;
                        }
                    }
                    else
                    {
                        ResetPosition();
                        return;
                    }
                }
                else
                {
                    // A swap with matching items under the cast wins over a plain placement.
                    if (DoExchange())
                    {
                        SendUpdateInventoryEvt();
                        return;
                    }
                    // An unplaceable spot is refused only in Pos sort mode; other modes accept the
                    // new grid index.
                    if (!mCastInfo.canPlace && inventorySortMode == GameConfig.inventory.InventorySortMode.Pos)
                    {
                        ResetPosition();
                        return;
                    }
                    // The move is recorded in ItemInfo only; panels redraw from it after
                    // SendUpdateInventoryEvt.
                    mItemInfo.mGridIndex = mCastInfo.gridIndex;
                    mItemInfo.mInventoryType = type;

                }
            }
            SendUpdateInventoryEvt();
            GameEvent.Send(MellenexEvtId.OnInventoryItemEndDrag, mItemInfo);

            // In the shop the item is not moved back, but the end-drag event still fires so
            // upgrade hints clear.
            void ResetPosition()
            {
                if (!DataManager.mInShop)
                {
                    mSelfRectTrans.position = mOriginalPosition;
                }
                GameEvent.Send(MellenexEvtId.OnInventoryItemEndDrag, mItemInfo);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // The info popup anchors right of the item; with width 3, the integer division 3/2
            // gives 1, plus 0.5 makes 1.5 cells, or 150 at size 100.
            Vector3 pos = new Vector3(mSelfRectTrans.position.x + (mMatrixInfo.width / 2 + 0.5f) * mItemSize, mSelfRectTrans.position.y, 0);
            GameEvent.Send(MellenexEvtId.ShowItemInfo, pos, mItemInfo.mItemId, mItemInfo.mQuality);
            if (mIsOnSale)
            {
                mPointerDownTime = Time.unscaledTime;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Holding a sale item longer than 0.5 s locks it; unlike the lock button, this never
            // unlocks.
            if (mIsOnSale && mPointerDownTime > 0 && Time.unscaledTime - mPointerDownTime > 0.5f)
            {
                mItemInfo.mIsLock = true;
                UpdateLockUI();
            }
            mPointerDownTime = 0;
            // Every release hides the popup that OnPointerDown showed.
            GameEvent.Send(MellenexEvtId.HideItemInfo);
        }

        private void SendUpdateInventoryEvt()
        {
            GameEvent.Send(MellenexEvtId.OnUpdateItemInfo);
            GameEvent.Send(MellenexEvtId.OnMoveInventoryItem);
        }

        /// <summary>
        /// A craft needs an item under a grid index, affordability for sale items, a non-Shop
        /// target and a different instance. The dragged item must be below max quality, and both
        /// must share item id and quality.
        /// </summary>
        private bool CheckCraft()
        {
            if (mCastInfo.gridIndex == -1)
            {
                return false;
            }
            if (mCastInfo.itemInfo == null)
            {
                return false;
            }
            if (mIsOnSale && !CheckBuy())
            {
                return false;
            }
            if ((mCastInfo.uiInventoryPanel == null ? EInventoryType.Shop : mCastInfo.uiInventoryPanel.mInventoryType) == EInventoryType.Shop)
            {
                return false;
            }
            if (mCastInfo.itemInfo.mInstanceId == mInstanceId)
            {
                return false;
            }
            if (mItemInfo.mQuality >= ApiCfg.Instance.mQualityMax)
            {
                return false;
            }
            if (mCastInfo.itemInfo.mItemId == mItemID && mCastInfo.itemInfo.mQuality == mItemInfo.mQuality)
            {
                return true;
            }

            return false;
        }

        private bool DoCraft()
        {
            // The target ItemInfo is upgraded in place and its buy wave set to the current wave,
            // which feeds ApiCfg.GetItemPrice.
            mCastInfo.itemInfo.mQuality++;
            mCastInfo.itemInfo.mBuyWave = DataManager.mCurWave;
            if (mIsOnSale)
            {
                if (CheckBuy())
                {
                    var type = mCastInfo.uiInventoryPanel == null ? EInventoryType.Shop : mCastInfo.uiInventoryPanel.mInventoryType;
                    // Shop stock is paid at its discounted price and reported with -1 as grid
                    // index; an owned item is removed from the player as the craft material.
                    var costPrice = mItemInfo.GetPrice();
                    ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, -costPrice);
                    OnBuySuccess?.Invoke(this, -1, type);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                ApiPlayer.RemoveItemInfo(mInstanceId);
            }

            GameModule.Audio.Play(TEngine.AudioType.Sound, "sound_craft");

            return true;
        }

        /// <summary>
        /// Only sale items dropped onto a non-Shop panel can be bought, priced by
        /// ItemInfo.GetPrice.
        /// </summary>
        private bool CheckBuy()
        {
            var type = mCastInfo.uiInventoryPanel == null ? EInventoryType.Shop : mCastInfo.uiInventoryPanel.mInventoryType;
            if (mIsOnSale && (type != EInventoryType.Shop))
            {
                var costPrice = mItemInfo.GetPrice();
                return ApiPlayer.HasEnoughCurrency(ECurrencyType.BattleCoin, costPrice);
            }
            return false;
        }

        private bool DoBuy()
        {
            var type = mCastInfo.uiInventoryPanel == null ? EInventoryType.Shop : mCastInfo.uiInventoryPanel.mInventoryType;
            if (CheckBuy())
            {
                var costPrice = mItemInfo.GetPrice();
                ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, -costPrice);
                // The listener receives the target grid index and panel type to place the bought
                // item.
                OnBuySuccess?.Invoke(this, mCastInfo.gridIndex, type);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Selling needs a drop on no panel, an open shop and an owned item.
        /// </summary>
        private bool DoSale()
        {
            if (mCastInfo.isHit)
            {
                return false;
            }
            if (!DataManager.mInShop)
            {
                return false;
            }
            if (mIsOnSale)
            {
                return false;
            }
            // The sale uses the larger of the item's own discount and ApiCfg.GetSaleDiscount.
            var price = ApiCfg.GetItemPrice(mItemID, mItemInfo.mQuality, mItemInfo.mBuyWave, Mathf.Max(mItemInfo.mDiscount, ApiCfg.GetSaleDiscount()));
            var removed = ApiPlayer.RemoveItemInfo(mInstanceId);
            if (removed)
            {
                ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, price);
                ApiPlayer.RemoveItemInfo(mInstanceId);
            }
            return removed;
        }

        /// <summary>
        /// Swaps are refused whenever the target panel or the item's own inventory is Shop.
        /// </summary>
        private bool DoExchange()
        {
            var hitType = mCastInfo.uiInventoryPanel == null ? EInventoryType.Shop : mCastInfo.uiInventoryPanel.mInventoryType;
            if (hitType == EInventoryType.Shop || mInventoryType == EInventoryType.Shop)
            {
                return false;
            }
            bool hasFinded = false;
            bool isEqual = true;
            var hitItemInfo = default(ItemInfo);
            // First pass: the first hit item with equal width, height and capacity swaps places
            // with this one.
            foreach (var instanceId in mCastInfo.itemInstanceIds)
            {
                ApiPlayer.GetItemInfo(instanceId, out var itemInfo);
                ApiCfg.GetItemMatrixInfo(itemInfo.mItemId, out var itemMatrixInfo);
                hasFinded = mMatrixInfo.width == itemMatrixInfo.width && mMatrixInfo.height == itemMatrixInfo.height && mMatrixInfo.mCapacity == itemMatrixInfo.mCapacity;
                if (hasFinded)
                {
                    hitItemInfo = itemInfo;
                    break;
                }
            }
            // Fallback with exactly one hit item: this item must hold at least its capacity, and
            // the cast must cover this item's full capacity. Here this item takes the cast grid
            // index rather than the other's.
            if (!hasFinded && mCastInfo.itemInstanceIds.Count == 1)
            {
                ApiPlayer.GetItemInfo(mCastInfo.itemInstanceIds[0], out var itemInfo);
                ApiCfg.GetItemMatrixInfo(itemInfo.mItemId, out var itemMatrixInfo);
                hasFinded = mMatrixInfo.mCapacity >= itemMatrixInfo.mCapacity && mCastInfo.hitCapacity == mMatrixInfo.mCapacity;
                isEqual = false;
                if (hasFinded)
                {
                    hitItemInfo = itemInfo;
                }
            }

            if (!hasFinded || hitItemInfo == null)
            {
                return false;
            }
            var tmpGridIndex = hitItemInfo.mGridIndex;
            var tmpInventoryType = hitItemInfo.mInventoryType;
            hitItemInfo.mGridIndex = mItemInfo.mGridIndex;
            // For example, equal shapes at indexes 4 and 9 trade indexes; in the fallback this
            // item moves to mCastInfo.gridIndex while the other still takes 4.
            mItemInfo.mGridIndex = isEqual ? tmpGridIndex : mCastInfo.gridIndex;
            hitItemInfo.mInventoryType = mItemInfo.mInventoryType;
            // Inventory types are swapped as well, so an exchange can cross panels.
            mItemInfo.mInventoryType = tmpInventoryType;

            return true;
        }
    }
}
