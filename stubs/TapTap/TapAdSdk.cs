// Stand-in for the TapTap ad SDK (TapAdSdk, configs, requests, ads): no ad service is reached. Every load answers
// through the load listener's OnError on the next frame end, unless a test sets the stand-in-only switch
// TapAdSdk.StandInServeRewardVideo (cleared by EngineLoop.OnReset): then a rewarded video loads, is cached and, when shown, plays to its end.
using System;
using System.Collections.Generic;
using TapTap.Common;
using TapTap.TapAd.Internal;
using UnityEngine;

namespace TapTap.Common
{
    /// <summary>
    /// Nothing reaches an ad service: every callback is queued and runs at the next frame end in
    /// queue order, and a reset throws the queue away.
    /// </summary>
    public class TapAdLocation
    {
    }

    public class CustomUser
    {
    }
}

namespace TapTap.TapAd.Internal
{
    public interface ICustomController
    {
    }

    public interface IUserAction
    {
        void OnError(int code, string message);
    }

    public class UserAction
    {
        public UserAction(int actionType, long actionTime, int amount, int winType)
        {
        }
    }
}

namespace TapTap.TapAd
{
    public static class TapAdSdk
    {
        public static bool StandInServeRewardVideo;

        static readonly List<Action> sPending = new List<Action>();

        static TapAdSdk()
        {
            EngineLoop.FrameEnd += () =>
            {
                // The queue is copied and cleared before running, so an action queued by a
                // callback waits for the following frame end.
                var pending = sPending.ToArray();
                sPending.Clear();
                foreach (var action in pending)
                {
                    action();
                }
            };
            EngineLoop.OnReset += () =>
            {
                sPending.Clear();
                IsInited = false;
                StandInServeRewardVideo = false;
            };
        }

        public static bool IsInited { get; private set; }

        /// <summary>
        /// The config, controller and callback are ignored: only the inited flag is set, and the
        /// callback is never called.
        /// </summary>
        public static void Init(TapAdConfig config, ICustomController controller, Action callback)
        {
            IsInited = true;
        }

        public static void RequestPermissionIfNecessary()
        {
        }

        public static void UploadUserAction(UserAction[] actions, IUserAction callback)
        {
            Later(() => callback?.OnError(-1, "no ad service (stand-in)"));
        }

        internal static void Later(Action action)
        {
            sPending.Add(action);
        }
    }

    public class TapAdConfig
    {
        public class Builder
        {
            public Builder MediaId(long id) => this;
            public Builder MediaName(string name) => this;
            public Builder MediaKey(string key) => this;
            public Builder EnableDebugLog(bool enable) => this;
            public Builder MediaVersion(string version) => this;
            public Builder Channel(string channel) => this;
            public Builder TapClientId(string id) => this;
            public TapAdConfig Build() => new TapAdConfig();
        }
    }

    public class TapAdRequest
    {
        public class Builder
        {
            public Builder SpaceId(int id) => this;
            public Builder Extra1(string extra) => this;
            public Builder RewardName(string name) => this;
            public Builder RewardCount(int count) => this;
            public Builder UserId(string id) => this;
            public TapAdRequest Build() => new TapAdRequest();
        }
    }

    public interface IAdLoadListener
    {
        void OnError(int code, string message);
    }

    public interface IRewardVideoAdLoadListener : IAdLoadListener
    {
        void OnRewardVideoAdLoad(TapRewardVideoAd ad);
        void OnRewardVideoAdCached(TapRewardVideoAd ad);
    }

    public interface IRewardVideoInteractionListener
    {
        void OnAdShow(TapRewardVideoAd ad);
        void OnVideoComplete(TapRewardVideoAd ad);
        void OnRewardVerify(TapRewardVideoAd ad, bool rewardVerify, int rewardAmount, string rewardName, int code,
            string msg);
        void OnAdClose(TapRewardVideoAd ad);
    }

    public interface IBannerAdLoadListener : IAdLoadListener
    {
    }

    public interface IBannerAdInteractionListener
    {
    }

    public interface ISplashAdLoadListener : IAdLoadListener
    {
    }

    public interface ISplashAdInteractionListener
    {
    }

    public interface IInterstitialAdLoadListener : IAdLoadListener
    {
    }

    public interface IInterstitialAdInteractionListener
    {
    }

    public abstract class TapAdBase
    {
        protected IAdLoadListener mLoadListener;
        protected bool mDisposed;

        public string AdType => GetType().Name;

        public void Dispose()
        {
            mDisposed = true;
        }

        /// <summary>
        /// Dispose does not stop this error from being delivered; only a served rewarded video
        /// checks the disposed flag.
        /// </summary>
        public virtual void Load()
        {
            var listener = mLoadListener;
            TapAdSdk.Later(() => listener?.OnError(-1, "no ad could be loaded (stand-in)"));
        }

        public virtual void Show()
        {
        }
    }

    public class TapRewardVideoAd : TapAdBase
    {
        IRewardVideoInteractionListener mInteraction;
        bool mLoaded;

        public TapRewardVideoAd(TapAdRequest request)
        {
        }

        public void SetLoadListener(IRewardVideoAdLoadListener listener) => mLoadListener = listener;

        public void SetInteractionListener(IRewardVideoInteractionListener listener) => mInteraction = listener;

        public override void Load()
        {
            if (!TapAdSdk.StandInServeRewardVideo)
            {
                base.Load();
                return;
            }
            var listener = (IRewardVideoAdLoadListener)mLoadListener;
            TapAdSdk.Later(() =>
            {
                if (mDisposed)
                {
                    return;
                }
                mLoaded = true;
                listener?.OnRewardVideoAdLoad(this);
                listener?.OnRewardVideoAdCached(this);
            });
        }

        /// <summary>
        /// One load allows one show: the loaded flag is cleared at once, so a second Show before
        /// another Load does nothing.
        /// </summary>
        public override void Show()
        {
            if (!mLoaded)
            {
                return;
            }
            mLoaded = false;
            var listener = mInteraction;
            TapAdSdk.Later(() =>
            {
                listener?.OnAdShow(this);
                listener?.OnVideoComplete(this);
                listener?.OnRewardVerify(this, true, 1, "reward", 0, "");
                listener?.OnAdClose(this);
            });
        }
    }

    public class TapBannerAd : TapAdBase
    {
        public int baseline;
        public int offset;

        public TapBannerAd(TapAdRequest request)
        {
        }

        public void SetLoadListener(IBannerAdLoadListener listener) => mLoadListener = listener;

        public void SetInteractionListener(IBannerAdInteractionListener listener)
        {
        }
    }

    public class TapSplashAd : TapAdBase
    {
        public TapSplashAd(TapAdRequest request)
        {
        }

        public void SetLoadListener(ISplashAdLoadListener listener) => mLoadListener = listener;

        public void SetInteractionListener(ISplashAdInteractionListener listener)
        {
        }
    }

    public class TapInterstitialAd : TapAdBase
    {
        public TapInterstitialAd(TapAdRequest request)
        {
        }

        public void SetLoadListener(IInterstitialAdLoadListener listener) => mLoadListener = listener;

        public void SetInteractionListener(IInterstitialAdInteractionListener listener)
        {
        }
    }
}
