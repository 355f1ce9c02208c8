/*
 * Boots and ticks the game layer. Init loads the game setting asset and config data, applies saved
 * audio and frame-rate preferences, and creates a new save system. Boot then registers the API
 * singletons and opens the main UI windows before turning the active flag on. While active, the
 * Unity update callbacks drive the world singleton, and Update also runs any callbacks added
 * through RegHandledUpdate. Reboot tears all of this down in order, loads an empty scene and calls
 * Init again, so Init has to work when rerun after Dispose.
 */
using FancyScrollView;
using System;
using System.Collections.Generic;
using GameBase;
using Mellenex.Game;
using Mellenex.Data;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.AddressableAssets;
using TEngine;
using YooAsset;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.Animations;
using Mellenex.Api;
using Mellenex;
namespace Mellenex
{
    [Update, FixedUpdate, LateUpdate]
    public class MellenexFramework : BehaviourSingleton<MellenexFramework>
    {

        public MellenexGameSetting mGameSetting { get; private set; }
        public SaveSystem mSaveSystem { get; private set; }


        private List<Type> mAOTLinkTypes = new List<Type>()
        {
            typeof(CapsuleCollider),//游戏架构所需
            typeof(SphereCollider),
            typeof(BoxCollider),
            typeof(PositionConstraint)
        };

        public void Init()
        {
            Log.Info("MellenexFramework Init()");
            // The asset is loaded only when it is not already set; Dispose clears it, so each
            // Reboot reloads it here.
            if (mGameSetting == null)
            {
                mGameSetting = GameModule.Resource.LoadAsset<MellenexGameSetting>("MellenexGameSetting");
            }

            Singleton<ConfigSystem>.Instance.Load();
            InitSetting();

            // A fresh list on each run, because Reboot empties the previous one after disposing
            // and releasing its entries.
            mSingletons = new List<ISingleton>();
            mSaveSystem = new SaveSystem();

            Boot();

            GameEvent.Send(MellenexEvtId.InitTapTapAd);
        }

        private void Boot()
        {
            DataManager.Reset();

            if (mGameSetting == null)
            {
                Log.Error("游戏配置文件加载失败，请检查文件路径【Assets/AssetRaw/Settings/MellenexGameSetting.asset】");
            }

            // Scale relative to a 1080-pixel-wide layout, e.g. a 720-wide screen gives about
            // 0.667.
            DataManager.mScreenScaled = Screen.width / 1080f;

            // The order in which singletons are added here is the order in which Reboot later
            // disposes and then releases them.
            mSingletons.Add(Singleton<ApiCfg>.Instance);
            mSingletons.Add(Singleton<ApiAttr>.Instance);
            mSingletons.Add(Singleton<ApiWorld>.Instance);
            mSingletons.Add(Singleton<ApiBattle>.Instance);
            mSingletons.Add(Singleton<ApiSource>.Instance);
            mSingletons.Add(Singleton<ApiGalaxy>.Instance);
            mSingletons.Add(Singleton<ApiPicker>.Instance);
            mSingletons.Add(Singleton<ApiCamp>.Instance);
            mSingletons.Add(Singleton<ApiEmit>.Instance);
            mSingletons.Add(Singleton<ApiTime>.Instance);
            mSingletons.Add(Singleton<ApiEffect>.Instance);
            mSingletons.Add(Singleton<ApiCamera>.Instance);
            mSingletons.Add(Singleton<ApiSkill>.Instance);
            mSingletons.Add(Singleton<ApiJobCenter>.Instance);
            mSingletons.Add(Singleton<ApiPlayer>.Instance);
            mSingletons.Add(Singleton<ApiExpr>.Instance);
            mSingletons.Add(Singleton<Mellenex.Game.Api.ApiMap>.Instance);
            mSingletons.Add(Singleton<ApiRandom>.Instance);


            GameModule.UI.ShowUI<UI.UiHudPanel>();
            GameModule.UI.ShowUI<UI.UiMain>();
            GameModule.UI.ShowUI<UI.UiSystem>();
            // Set last, so the update callbacks start ticking only after every singleton and
            // window is in place.
            mActive = true;
        }

        public void Dispose()
        {
            Log.Info("MellenexFramework Dispose()");

       

            mActive = false;

            mIsPause = false;
            mHandledUpdateAction = null;
            mGameSetting = null;
            mSaveSystem = null;
        }

        //游戏重启（如返回首页）
        public void Reboot()
        {
            GameModule.Audio.Stop(TEngine.AudioType.Music, true);
            ApiPlayer.SavePlayerDataImmediately();
            Time.timeScale = 1;
            ApiPlayer.SetInBattle(false);
            GameModule.UI.CloseAll();

            // Singletons are disposed before the scene swap and released only after it, then the
            // list is emptied for Init to refill.
            foreach (var singleton in mSingletons)
            {
                singleton.Dispose();
            }
            Dispose();
            SceneManager.LoadScene("empty_scene");
            foreach(var singleton in mSingletons)
            {
                singleton.Release();
            }
            mSingletons.Clear();
            GameModule.ObjectPool.ReleaseAllUnused();
            // Event shutdown happens before the ad objects re-register, so their new registrations
            // are made after it.
            GameEvent.Shutdown();
            Array.ForEach(UnityEngine.Object.FindObjectsOfType<TaptapAd>(), ad => ad.SendMessage("RegEvent"));   // 常驻的广告对象重新注册事件
            DataManager.Reset();

            // Init rebuilds from scratch: setting asset, config, save system, singletons and UI.
            Init();
        }

        public override void Update()
        {
            if (!mActive)
                return;

            // The pause flag gates only Update; FixedUpdate and LateUpdate keep ticking the world
            // while active.
            if (mIsPause)
                return;

            Singleton<ApiWorld>.Instance.Update();
            this.mHandledUpdateAction?.Invoke();
        }
        public override void FixedUpdate()
        {
            if (!mActive)
                return;

            Singleton<ApiWorld>.Instance.FixedUpdate();
        }
        public override void LateUpdate()
        {
            if (!mActive)
                return;

            Singleton<ApiWorld>.Instance.LateUpdate();
        }


        public void RegHandledUpdate(Action action)
        {
            // Delegates are chained, so registering the same action twice makes it run twice per
            // frame, and each Delegate.Remove drops one of those instances.
            this.mHandledUpdateAction = (Action)Delegate.Combine(this.mHandledUpdateAction, action);
        }

        public void UnregHandledUpdate(Action action)
        {
            if (this.mHandledUpdateAction == null) {
            return;
            }
            this.mHandledUpdateAction = (Action)Delegate.Remove(this.mHandledUpdateAction, action);
        }

        private Action mHandledUpdateAction;

        private List<ISingleton> mSingletons;

        public bool mActive;
        private bool mIsPause;

        private int mOidIndex = 1;
        /// <summary>
        /// The counter increments before returning, so with its start value of 1 the first id is 2,
        /// then 3, and so on; Dispose does not reset it.
        /// </summary>
        public int NewOid()
        {
            mOidIndex++;
            return mOidIndex;
        }

        string profiler_id_1 = "MellenexFramework.ApiUpdate";
        string profiler_id_2 = "MellenexFramework.HandledUpdate";

        void InitSetting()
        {
            // Saved switch values default to 1 and are used directly as the volume.
            GameModule.Audio.SoundVolume = PlayerPrefs.GetInt(DataManager.SETTING_SFX_SWITCH, 1);
            GameModule.Audio.MusicVolume = PlayerPrefs.GetInt(DataManager.SETTING_MUSIC_SWITCH, 1);

            // The saved FPS choice is an index into the setting_fps param list; with no saved
            // value, index 1 picks the list's second entry.
            int index = PlayerPrefs.GetInt(DataManager.SETTING_FPS_KEY, 1);
            ApiCfg.GetParamConfig(GameConfig.EParamName.setting_fps, out var cfg);
            Application.targetFrameRate = cfg.IntList[index];
        }
    }

}
