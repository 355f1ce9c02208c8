/*
 * Holds the game's runtime state as static fields that any code can read or write: the local
 * player, battle, shop and ad flags, the current chapter and wave, battle rate multipliers, the
 * map handler and UI lists. Reset puts part of this state back to its starting values. The setting
 * key strings are constants and Reset does not touch them.
 */
using System.Collections.Generic;
using Mellenex.Data;
using Mellenex.UI;
using UnityEngine;

namespace Mellenex.Game
{
    /// <summary>
    /// 运行时数据（非存档），重启时 Reset
    /// </summary>
    public static class DataManager
    {
        public const string SETTING_SFX_SWITCH = "SETTING_SFX_SWITCH";
        public const string SETTING_MUSIC_SWITCH = "SETTING_MUSIC_SWITCH";
        public const string SETTING_FPS_KEY = "SETTING_FPS_KEY";

        //本地玩家
        public static GameEntity mLocalPlayer;
        public static bool mIsBattle;
        public static bool mInShop;
        public static bool mIsPlayingRewardAd;

        //战斗
        public static int mChapterId;
        public static int mCurWave;
        public static int mCurDifficulty;
        public static int mDifficultySkill;
        public static Vector2 mPlayerBronPos;
        public static List<int> mExtraPlayerSkills = new List<int>();
        public static float mEnemyHpRate = 1;
        public static float mBattleCoinGotRate = 1;
        public static MapGenerateHandler mCurMapHandler;

        //界面
        public static float mScreenScaled = 1;
        public static int mCurDamageTextNum;
        public static string mHpRecoverColor;
        public static RectTransform DragNode;
        public static List<UiInventoryPanel> mInventoryPanels = new List<UiInventoryPanel>();
        public static List<ItemInfo> mShopGoodsInfo = new List<ItemInfo>();

        //对象池中隐藏的位置
        public static Vector3 mHidePos = new Vector3(0, -10000, 0);

        /// <summary>
        /// Fields not assigned here keep their values across Reset: mCurDifficulty,
        /// mDifficultySkill, mScreenScaled, mHpRecoverColor, DragNode and mHidePos.
        /// </summary>
        public static void Reset()
        {
            mLocalPlayer = null;
            mIsBattle = false;
            mInShop = false;
            mIsPlayingRewardAd = false;
            mChapterId = 0;
            mCurWave = 0;
            mPlayerBronPos = Vector2.zero;
            // The lists are emptied in place rather than replaced. Code that holds a reference to
            // the same list instance therefore sees it empty too.
            mExtraPlayerSkills.Clear();
            mEnemyHpRate = 1;
            mBattleCoinGotRate = 1;
            mCurMapHandler = null;
            mCurDamageTextNum = 0;
            mInventoryPanels.Clear();
            mShopGoodsInfo.Clear();
        }
    }
}
