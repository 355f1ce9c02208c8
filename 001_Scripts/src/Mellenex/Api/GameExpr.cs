/*
 * Holds the methods ApiExpr can call by name: UI commands turn a short name into a type under the
 * Mellenex.UI namespace and forward to GameModule.UI, and the rest grant items, change battle
 * coins or add a discounted good to the shop. Because ApiExpr converts only int and float
 * arguments, UI names arrive as the raw argument text.
 */
using System;
using Mellenex.Data;
using Mellenex.Game;
using GameConfig;
using TEngine;

namespace Mellenex.Api
{
    /// <summary>
    /// 可由 ApiExpr 按名称调用的表达式方法
    /// </summary>
    public class GameExpr
    {
        private const string AssemblyName_UI = "Mellenex.UI.{0}";

        public int Add(int a, int b)
        {
            return a + b;
        }

        public void ShowUI(string uiName)
        {
            // Without an assembly name, Type.GetType searches only the calling assembly and the
            // core library; an unknown name logs and returns.
            Type uiType = Type.GetType(string.Format(AssemblyName_UI, uiName));
            if (uiType == null)
            {
                Log.Error("GameExpr.ShowUI() 指定的类型未找到: " + uiName);
                return;
            }

            GameModule.UI.ShowUI(uiType, Array.Empty<object>());
        }

        public void CloseUI(string uiName)
        {
            Type uiType = Type.GetType(string.Format(AssemblyName_UI, uiName));
            if (uiType == null)
            {
                Log.Error("GameExpr.CloseUI() 指定的类型未找到: " + uiName);
                return;
            }

            GameModule.UI.CloseUI(uiType);
        }

        public void HideUI(string uiName)
        {
            Type uiType = Type.GetType(string.Format(AssemblyName_UI, uiName));
            if (uiType == null)
            {
                Log.Error("GameExpr.HideUI() 指定的类型未找到: " + uiName);
                return;
            }

            GameModule.UI.HideUI(uiType);
        }

        public void senditem(int itemId, int lv)
        {
            // Grants one item of the given id at level lv.
            ApiPlayer.SendItemToPlayer(itemId, 1, lv, 0f);
        }

        public void getmoney(int money)
        {
            ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, money);
        }

        public void addgoods(int goodsId, float discount)
        {
            // An unknown goods id returns without any change.
            if (!ApiCfg.GetItemConfig(goodsId, out Item itemConfig))
            {
                return;
            }

            ItemInfo itemInfo = new ItemInfo(itemConfig);
            itemInfo.mInstanceId = ApiPlayer.NewInstanceId();
            itemInfo.mCount = 1;
            itemInfo.mModifedTime = ApiTime.GetCurrentTimeStamp();
            itemInfo.mDiscount = discount;
            itemInfo.mQuality = itemConfig.Quailty;
            itemInfo.mBuyWave = DataManager.mCurWave;
            // The entry records count 1, the given discount, the configured quality and the
            // current wave; ShopUiRebuild is sent after it joins the shop list.
            DataManager.mShopGoodsInfo.Add(itemInfo);
            GameEvent.Send(MellenexEvtId.ShopUiRebuild);
        }
    }
}
