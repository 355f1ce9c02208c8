/*
 * Drives TapTap ad SDK initialization and the loading and showing of reward-video, banner, splash
 * and interstitial ads from game events. Awake records the main thread id and registers GameEvent
 * listeners, and the object survives scene loads until OnDestroy removes them. Each Load method
 * initializes the SDK if needed, waits for it, replaces the stored ad, and attaches a load
 * listener. The reward and banner load listeners then send the matching Show event, so a load
 * request flows straight into playback. Reward outcomes reach the game through
 * DataManager.mIsPlayingRewardAd and the OnRewardVideoPlayeSuccess event.
 */
using System;
using System.Threading.Tasks;
using TapTap.Common;
using TapTap.TapAd;
using TapTap.TapAd.Internal;
using TEngine;
using UnityEngine;

/// <summary>
/// TapTap 广告相关
/// </summary>
public sealed class TaptapAd : MonoBehaviour
{
    //【测试样式】 竖版/横版 Banner 图片
    private const int PORTRAIT_BANNER_ID = 1040895;
    /// <summary>
    /// The event handlers always pass false to the Load methods, so the portrait space IDs are the
    /// ones requested from events.
    /// </summary>
    private const int LANDSCAPE_BANNER_ID = 0;

    //[测试样式] 竖版/横版 激励视频
    private const int PORTRAIT_REWARD_ID = 1014381;
    private const int LANDSCAPE_REWARD_ID = 0;

    //【测试样式】竖版/横版 开屏
    private const int PORTRAIT_SPLASH_ID = 0;
    private const int LANDSCAPE_SPLASH_ID = 0;

    //[测试样式] 竖版/横版 插屏
    private const int PORTRAIT_INTERSTITIAL_ID = 0;
    private const int LANDSCAPE_INTERSTITIAL_ID = 0;

    /// <summary>
    /// One instance is held per ad kind. Each Load method disposes and replaces the stored
    /// instance, and the Play methods show whatever is stored.
    /// </summary>
    private TapRewardVideoAd _tapRewardAd;
    private TapBannerAd _tapBannerAd;
    private TapSplashAd _tapSplashAd;
    private TapInterstitialAd _tapInterstitialAd;

    /// <summary>
    /// Static and set once in Awake. The load listeners compare the callback thread against it to
    /// log whether an SDK callback arrived on the Unity main thread.
    /// </summary>
    private static int mainThreadId;

    /// <summary>
    /// awake
    /// </summary>
    void Awake()
    {
        // Awake runs on Unity's main thread, so the id captured here identifies that thread.
        mainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        // Keeps the object and its registered listeners alive across scene loads; the listeners
        // are removed only in OnDestroy.
        DontDestroyOnLoad(transform);
        RegEvent();
    }

    /// <summary>
    /// 打印日志
    /// </summary>
    /// <param name="content"></param>
    private void ShowText(string content)
    {
        // Adds a tag and the local time in the general short date/time format before passing the
        // text to the TEngine log.
        content = string.Format("[Unity:TapAd] {0} | Time: {1}", content, DateTime.Now.ToString("g"));
        TEngine.Log.Info(content);
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Calls made after the SDK reports it is initialized do nothing. That lets the
        // InitTapTapAd event and every auto-initializing Load method call Init freely.
        if (TapAdSdk.IsInited)
        {
            return;
        }

        var media_id = 0L;
        var media_name = "全境崩坏2";
        var media_key = "YOUR_MEDIA_KEY";
        var enableDebugLog = true;
        var mediaVersion = "1";
        var channel = "taptap2";
        var clientId = "YOUR_CLIENT_ID";

        ICustomController customController = null;

        // Every privacy query on this wrapper answers false, null or empty, so the SDK is told no
        // permissions and given no device identifiers or custom user.
        ICustomController formalCustomController = new FormalCustomControllerWrapper(this); // 正式配置

        var sdkConfig = new TapAdConfig.Builder()
            .MediaId(media_id)
            .MediaName(media_name)
            .MediaKey(media_key)
            .EnableDebugLog(enableDebugLog)
            .MediaVersion(mediaVersion)
            .Channel(channel) // 广告渠道注意修改 google/taptap
            .TapClientId(clientId)
            .Build();
        customController = formalCustomController;
        // The Load methods do not assume IsInited is true once this returns; they poll it and
        // yield between checks.
        TapAdSdk.Init(sdkConfig, customController, null);

        ShowText("初始化完毕");
    }

    private void OnDestroy()
    {
        UnregEvent();
    }

    private void RegEvent()
    {
        // Each event ID maps to one handler. UnregEvent must remove exactly the same pairs,
        // because removal matches by delegate.
        GameEvent.AddEventListener(Mellenex.Game.MellenexEvtId.InitTapTapAd, Init);
        GameEvent.AddEventListener(Mellenex.Game.MellenexEvtId.LoadRewardVideo, EvtLoadRewardVideo);
        GameEvent.AddEventListener(Mellenex.Game.MellenexEvtId.ShowRewardVideo, PlayRewardVideoAd);
        GameEvent.AddEventListener(Mellenex.Game.MellenexEvtId.LoadBannerAd, EvtLoadBannerAd);
        GameEvent.AddEventListener(Mellenex.Game.MellenexEvtId.ShowBannerAd, PlayBannerAd);
        GameEvent.AddEventListener(Mellenex.Game.MellenexEvtId.HideBannerAd, EvtHideBannerAd);
    }

    private void UnregEvent()
    {
        GameEvent.RemoveEventListener(Mellenex.Game.MellenexEvtId.InitTapTapAd, Init);
        GameEvent.RemoveEventListener(Mellenex.Game.MellenexEvtId.LoadRewardVideo, EvtLoadRewardVideo);
        GameEvent.RemoveEventListener(Mellenex.Game.MellenexEvtId.ShowRewardVideo, PlayRewardVideoAd);
        GameEvent.RemoveEventListener(Mellenex.Game.MellenexEvtId.LoadBannerAd, EvtLoadBannerAd);
        GameEvent.RemoveEventListener(Mellenex.Game.MellenexEvtId.ShowBannerAd, PlayBannerAd);
        GameEvent.RemoveEventListener(Mellenex.Game.MellenexEvtId.HideBannerAd, EvtHideBannerAd);
    }

    private void EvtLoadRewardVideo()
    {
        // PlayRewardVideoAd refuses to show while this flag is true. Clearing it before a new load
        // lets the next cached video play.
        Mellenex.Game.DataManager.mIsPlayingRewardAd = false;
        LoadRewardVideoAd(false);
    }

    private void EvtLoadBannerAd()
    {
        LoadBannerAd(false);
    }

    private void EvtHideBannerAd()
    {
        // Disposing and clearing the field makes PlayBannerAd report that nothing is loaded until
        // LoadBannerAd runs again.
        _tapBannerAd?.Dispose();
        _tapBannerAd = null;
    }

    /// <summary>
    /// 请求权限
    /// 稍后弹出
    /// </summary>
    private void RequestPermission()
    {
        // This method is not wired to any event. Unlike the Load methods, it does not initialize
        // on demand; it only logs and returns.
        if (!TapAdSdk.IsInited)
        {
            ShowText("TapAd 需要先初始化!");
            return;
        }

        TapAdSdk.RequestPermissionIfNecessary();
        ShowText("请求权限");
    }

    /// <summary>
    /// As an async void method it returns to the caller at the first await, so the event handler
    /// finishes before the ad is requested.
    /// </summary>
    private async void LoadRewardVideoAd(bool horizontal)
    {
        if (!TapAdSdk.IsInited)
        {
            ShowText("TapAd 没有初始化!将自动初始化");
            Init();
            // If initialization never succeeds, this loop keeps yielding and no ad is requested.
            while (!TapAdSdk.IsInited)
            {
                await Task.Yield();
            }

            ShowText("TapAd 初始化完毕");
        }

        // A previously loaded video that was never shown is discarded here, so only one reward ad
        // exists at a time.
        if (_tapRewardAd != null)
        {
            _tapRewardAd.Dispose();
            _tapRewardAd = null;
        }

        var rewardName = "全境崩坏2-测试-激励视频";

        var spaceId = horizontal ? LANDSCAPE_REWARD_ID : PORTRAIT_REWARD_ID;
        var request = new TapAdRequest.Builder()
            .SpaceId(spaceId)
            .Extra1("{}")
            .RewardName(rewardName)
            .RewardCount(9)
            .UserId("123")
            .Build();
        _tapRewardAd = new TapRewardVideoAd(request);
        // The load listener is attached before Load so that cache and error callbacks reach it.
        _tapRewardAd.SetLoadListener(new RewardVideoAdLoadListener(this));
        // The outcome arrives in RewardVideoAdLoadListener. When the video is cached, it sends
        // ShowRewardVideo, which runs PlayRewardVideoAd through the registered listener.
        _tapRewardAd.Load();
    }

    private void PlayRewardVideoAd()
    {
        // Blocks a second show while one is playing. The flag is set right after Show below and
        // cleared by OnAdClose or by a new load request.
        if (Mellenex.Game.DataManager.mIsPlayingRewardAd)
            return;

        if (!TapAdSdk.IsInited)
        {
            ShowText("TapAd 需要先初始化!");
            return;
        }

        if (_tapRewardAd != null)
        {
            // A fresh interaction listener is attached on every show, before Show is called.
            _tapRewardAd.SetInteractionListener(new RewardVideoInteractionListener(this));
            _tapRewardAd.Show();
            Mellenex.Game.DataManager.mIsPlayingRewardAd = true;
            return;
        }

        // Reached when no reward ad has been created by a load request.
        Debug.LogErrorFormat("[Unity::AD] 未加载好视频,无法播放!");
    }

    /// <summary>
    /// 加载Banner
    /// </summary>
    private async void LoadBannerAd(bool isHorizontal)
    {
        if (!TapAdSdk.IsInited)
        {
            ShowText("TapAd 没有初始化!将自动初始化");
            Init();

            while (!TapAdSdk.IsInited)
            {
                await Task.Yield();
            }

            ShowText("TapAd 初始化完毕");
        }

        if (_tapBannerAd != null)
        {
            _tapBannerAd.Dispose();
            _tapBannerAd = null;
        }

        // Same flow as the reward video. BannerAdLoadListener sends ShowBannerAd once the banner
        // loads, which runs PlayBannerAd.
        var spaceId = isHorizontal ? LANDSCAPE_BANNER_ID : PORTRAIT_BANNER_ID;
        var request = new TapAdRequest.Builder()
            .SpaceId(spaceId)
            .UserId("123")
            .Build();
        _tapBannerAd = new TapBannerAd(request);
        _tapBannerAd.SetLoadListener(new BannerAdLoadListener(this));
        _tapBannerAd.Load();
    }

    /// <summary>
    /// 显示Banner
    /// </summary>
    private void PlayBannerAd()
    {
        if (!TapAdSdk.IsInited)
        {
            ShowText("TapAd 需要先初始化!");
            return;
        }

        if (_tapBannerAd != null)
        {
            // 0：底部；1：顶部。
            var baseline = 0;
            // 偏移量，正数表示向下偏移，负数表示向上偏移。
            var offset = 0;
            if (baseline != 0 && baseline != 1)
            {
                Debug.LogErrorFormat("Banner Baseline 只能设置成 0 或者 1");
            }

            // The placement values are written onto the ad before Show so the banner appears with
            // them.
            _tapBannerAd.baseline = baseline;
            _tapBannerAd.offset = offset;

            _tapBannerAd.SetInteractionListener(new BannerInteractionListener(this));
            _tapBannerAd.Show();
            return;
        }

        Debug.LogErrorFormat("[Unity::AD] 未加载好视频,无法播放!");
    }


    /// <summary>
    /// 加载开屏视频
    /// </summary>
    private async void LoadSplashAd(bool isHorizontal)
    {
        // Splash and interstitial ads follow the same load pattern, but no event reaches them
        // here. Their load listeners only log, so their Play methods must be called separately
        // after loading.
        if (!TapAdSdk.IsInited)
        {
            ShowText("TapAd 没有初始化!将自动初始化");
            Init();

            while (!TapAdSdk.IsInited)
            {
                await Task.Yield();
            }

            ShowText("TapAd 初始化完毕");
        }

        if (_tapSplashAd != null)
        {
            _tapSplashAd.Dispose();
            _tapSplashAd = null;
        }

        var spaceId = isHorizontal ? LANDSCAPE_SPLASH_ID : PORTRAIT_SPLASH_ID;
        var request = new TapAdRequest.Builder()
            .SpaceId(spaceId)
            .Extra1("{}")
            .UserId("123")
            .Build();
        _tapSplashAd = new TapSplashAd(request);
        _tapSplashAd.SetLoadListener(new SplashAdLoadListener(this));
        _tapSplashAd.Load();
    }

    /// <summary>
    /// 显示开屏视频
    /// </summary>
    private void PlaySplashAd()
    {
        if (!TapAdSdk.IsInited)
        {
            ShowText("TapAd 需要先初始化!");
            return;
        }

        if (_tapSplashAd != null)
        {
            // SplashInteractionListener disposes the ad itself when the user skips it or its time
            // runs out.
            _tapSplashAd.SetInteractionListener(new SplashInteractionListener(this));
            _tapSplashAd.Show();
            return;
        }

        Debug.LogErrorFormat("[Unity::AD] 未加载好视频,无法播放!");
    }

    /// <summary>
    /// 加载插屏视频
    /// </summary>
    /// <param name="isHorizontal"></param>
    private async void LoadInterstitialAd(bool isHorizontal)
    {
        if (!TapAdSdk.IsInited)
        {
            ShowText("TapAd 没有初始化!将自动初始化");
            Init();

            while (!TapAdSdk.IsInited)
            {
                await Task.Yield();
            }

            ShowText("TapAd 初始化完毕");
        }

        if (_tapInterstitialAd != null)
        {
            _tapInterstitialAd.Dispose();
            _tapInterstitialAd = null;
        }

        // Picks the landscape or portrait interstitial slot the same way the other Load methods
        // do.
        var spaceId = isHorizontal ? LANDSCAPE_INTERSTITIAL_ID : PORTRAIT_INTERSTITIAL_ID;
        var request = new TapAdRequest.Builder()
            .SpaceId(spaceId)
            .Extra1("{}")
            .UserId("123")
            .Build();
        _tapInterstitialAd = new TapInterstitialAd(request);
        _tapInterstitialAd.SetLoadListener(new InterstitialAdLoadListener(this));
        _tapInterstitialAd.Load();
    }

    /// <summary>
    /// 显示插屏视频
    /// </summary>
    private void PlayInterstitialAd()
    {
        if (!TapAdSdk.IsInited)
        {
            ShowText("TapAd 需要先初始化!");
            return;
        }

        if (_tapInterstitialAd != null)
        {
            // The interstitial interaction listener only logs show, close and error; it sends no
            // game events.
            _tapInterstitialAd.SetInteractionListener(new InterstitialAdInteractionListener(this));
            _tapInterstitialAd.Show();
            return;
        }

        Debug.LogErrorFormat("[Unity::AD] 未加载好视频,无法播放!");
    }

    /// <summary>
    /// 上报行为数据
    /// </summary>
    private void OnClickUserActionButton()
    {
        // Builds three sample actions, not wired to any event. For i = 2 the arguments are (2,
        // current epoch milliseconds, 2000, 0).
        var datas = new UserAction[3];
        // Subtracting the UTC Unix epoch from UtcNow gives milliseconds since the epoch; the cast
        // to long drops the fractional part.
        var epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        for (var i = 0; i < 3; i++)
        {
            var userAction = new UserAction(
                i,
                (long)(DateTime.UtcNow - epochStart).TotalMilliseconds,
                i * 1000,
                i % 2);
            datas[i] = userAction;
        }

        // Success or failure of the upload is reported back through CustomUserAction.
        TapAdSdk.UploadUserAction(datas, new CustomUserAction(this));
    }

    /// <summary>
    /// 自定义上传行为数据
    /// </summary>
    public sealed class CustomUserAction : IUserAction
    {
        private readonly TaptapAd example;

        public CustomUserAction(TaptapAd context)
        {
            example = context;
        }

        public void OnSuccess()
        {
            // As a nested type, this class can call the outer class's private ShowText.
            example.ShowText("上报成功");
        }

        public void OnError(int code, string message)
        {
            example.ShowText("上报失败 code: " + code + " message: " + message);
        }
    }

    /// <summary>
    /// 个性化内容配置
    /// </summary>
    public sealed class FormalCustomControllerWrapper : ICustomController
    {
        private readonly TaptapAd example;

        public FormalCustomControllerWrapper(TaptapAd context)
        {
            example = context;
        }

        /// <summary>
        /// Every capability query answers false, declining location, phone state, Wi-Fi, external
        /// storage, Android ID and the Alist flag.
        /// </summary>
        public bool CanUseLocation
        {
            get { return false; }
        }

        public TapAdLocation GetTapAdLocation
        {
            get { return null; }
        }

        public bool CanUsePhoneState
        {
            get { return false; }
        }

        /// <summary>
        /// The IMEI is given as an empty string, while the OAID below and the location are given as
        /// null.
        /// </summary>
        public string GetDevImei
        {
            get { return ""; }
        }

        public bool CanUseWifiState
        {
            get { return false; }
        }

        public bool CanUseWriteExternal
        {
            get { return false; }
        }

        public string GetDevOaid
        {
            get { return null; }
        }

        public bool Alist
        {
            get { return false; }
        }

        public bool CanUseAndroidId
        {
            get { return false; }
        }

        /// <summary>
        /// No custom user profile is supplied to the SDK.
        /// </summary>
        public CustomUser ProvideCustomer()
        {
            return null;
        }
    }

    public sealed class RewardVideoAdLoadListener : IRewardVideoAdLoadListener
    {
        private readonly TaptapAd example;

        public RewardVideoAdLoadListener(TaptapAd context)
        {
            example = context;
        }

        public void OnError(int code, string message)
        {
            // A null message is replaced with the text "NULL" before formatting the error log.
            message = message ?? "NULL";
            Debug.LogErrorFormat("加载激励视频错误! 错误 code: {0} message: {1}", code, message);
        }

        /// <summary>
        /// Caching is what triggers playback. Sending ShowRewardVideo here runs PlayRewardVideoAd,
        /// so a successful load shows the video without another request.
        /// </summary>
        public void OnRewardVideoAdCached(TapRewardVideoAd ad)
        {
            //视频素材下载完毕
            example.ShowText(string.Format("{0}素材 Cached 完毕! ad != null: {1} Thread On MainThread: {2}", ad.AdType, (ad != null).ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId == mainThreadId));
            //播放视频
            GameEvent.Send(Mellenex.Game.MellenexEvtId.ShowRewardVideo);
        }

        /// <summary>
        /// Load only logs; playback waits for the cache callback above.
        /// </summary>
        public void OnRewardVideoAdLoad(TapRewardVideoAd ad)
        {
            //视频素材加载完毕,比如视频url等
            example.ShowText(string.Format("{0}素材 Load 完毕! ad != null: {1} Thread On MainThread: {2}", ad.AdType, (ad != null).ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId == mainThreadId));
        }
    }

    public sealed class RewardVideoInteractionListener : IRewardVideoInteractionListener
    {
        private readonly TaptapAd example;

        public RewardVideoInteractionListener(TaptapAd context)
        {
            example = context;
        }

        public void OnAdShow(TapRewardVideoAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0} OnAdShow", ad.AdType));
        }

        /// <summary>
        /// Closing always clears the playing flag and reports false. If the SDK calls both this and
        /// OnVideoComplete, the game receives true and then false, so its listeners must handle
        /// that.
        /// </summary>
        public void OnAdClose(TapRewardVideoAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0} OnAdClose", ad.AdType));
            Mellenex.Game.DataManager.mIsPlayingRewardAd = false;
            TEngine.GameEvent.Send<bool>(Mellenex.Game.MellenexEvtId.OnRewardVideoPlayeSuccess, false);
        }

        /// <summary>
        /// The only place that reports success (true) to OnRewardVideoPlayeSuccess.
        /// </summary>
        public void OnVideoComplete(TapRewardVideoAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0} OnVideoComplete", ad.AdType));
            TEngine.GameEvent.Send<bool>(Mellenex.Game.MellenexEvtId.OnRewardVideoPlayeSuccess, true);
        }

        /// <summary>
        /// Reports false but leaves mIsPlayingRewardAd set; only OnAdClose or a new load request
        /// clears it.
        /// </summary>
        public void OnVideoError(TapRewardVideoAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0} OnVideoError", ad.AdType));
            TEngine.GameEvent.Send<bool>(Mellenex.Game.MellenexEvtId.OnRewardVideoPlayeSuccess, false);
        }

        /// <summary>
        /// Reward verification is only logged and sends no game event.
        /// </summary>
        public void OnRewardVerify(TapRewardVideoAd ad, bool rewardVerify, int rewardAmount, string rewardName, int code,
            string msg)
        {
            example.ShowText(string.Format(
                "[Unity::AD] {0} OnRewardVerify rewardVerify: {1} rewardAmount: {2} rewardName: {3} code: {4} msg: {5}",
                ad.AdType, rewardVerify, rewardAmount, rewardName, code, msg));
        }

        /// <summary>
        /// A skipped video reports false, the same as an error.
        /// </summary>
        public void OnSkippedVideo(TapRewardVideoAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0} OnSkippedVideo", ad.AdType));
            TEngine.GameEvent.Send<bool>(Mellenex.Game.MellenexEvtId.OnRewardVideoPlayeSuccess, false);
        }

        public void OnAdClick(TapRewardVideoAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0} OnAdClick", ad.AdType));
            Debug.LogErrorFormat("激励视频 点击");
        }
    }

    public sealed class BannerAdLoadListener : IBannerAdLoadListener
    {
        private readonly TaptapAd example;

        public BannerAdLoadListener(TaptapAd context)
        {
            example = context;
        }

        public void OnError(int code, string message)
        {
            message = message ?? "NULL";
            Debug.LogErrorFormat("加载Banner错误! 错误 code: {0} message: {1}", code, message);
        }

        /// <summary>
        /// A loaded banner is shown at once: ShowBannerAd runs PlayBannerAd through the registered
        /// listener.
        /// </summary>
        public void OnBannerAdLoad(TapBannerAd ad)
        {
            //Banner 素材下载完毕,代码位 Load 完毕
            example.ShowText(string.Format("{0}广告 Loaded 完毕! ad != null: {1} Thread On MainThread: {2}", ad.AdType, (ad != null).ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId == mainThreadId));
            GameEvent.Send(Mellenex.Game.MellenexEvtId.ShowBannerAd);
        }
    }


    public sealed class BannerInteractionListener : IBannerAdInteractionListener
    {
        private readonly TaptapAd example;

        public BannerInteractionListener(TaptapAd context)
        {
            example = context;
        }

        public void OnAdShow(TapBannerAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0}视频 OnAdShow", ad.AdType));
        }

        /// <summary>
        /// Closing only logs; the field keeps the banner until HideBannerAd or the next load
        /// disposes it.
        /// </summary>
        public void OnAdClose(TapBannerAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0}视频 OnAdClose", ad.AdType));
        }

        public void OnAdClick(TapBannerAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0}视频 OnAdClick", ad.AdType));
        }

        public void OnDownloadClick(TapBannerAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0}视频 OnDownloadClick", ad.AdType));
        }
    }

    public sealed class SplashAdLoadListener : ISplashAdLoadListener
    {
        private readonly TaptapAd example;

        public SplashAdLoadListener(TaptapAd context)
        {
            example = context;
        }

        public void OnError(int code, string message)
        {
            message = message ?? "NULL";
            Debug.LogErrorFormat("加载Splash错误! 错误 code: {0} message: {1}", code, message);
        }

        /// <summary>
        /// Only logs; nothing here shows the splash ad.
        /// </summary>
        public void OnSplashAdLoad(TapSplashAd ad)
        {
            //Splash 素材加载完毕,比如视频url等
            example.ShowText(string.Format("[Unity::AD] {0}广告 OnSplashAdLoad! ad != null: {1} Thread On MainThread: {2}",
                ad.AdType, (ad != null).ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId == mainThreadId));
        }
    }

    public sealed class SplashInteractionListener : ISplashAdInteractionListener
    {
        private readonly TaptapAd example;

        public SplashInteractionListener(TaptapAd context)
        {
            example = context;
        }

        public void OnAdSkip(TapSplashAd ad)
        {
            //用户点击跳过Splash广告
            example.ShowText(string.Format("[Unity::AD] {0}视频 OnAdSkip", ad.AdType));
            // The ad disposes itself on skip; the outer _tapSplashAd field still holds the
            // reference until the next LoadSplashAd.
            ad.Dispose();
        }

        public void OnAdTimeOver(TapSplashAd ad)
        {
            //Splash 广告播放结束
            example.ShowText(string.Format("[Unity::AD] {0}视频 OnAdTimeOver", ad.AdType));
            // The ad is also disposed when its display time ends.
            ad.Dispose();
        }

        public void OnAdClick(TapSplashAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0} OnAdClick", ad.AdType));
        }

        public void OnAdShow(TapSplashAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0} OnAdShow", ad.AdType));
        }
    }

    public sealed class InterstitialAdLoadListener : IInterstitialAdLoadListener
    {
        private readonly TaptapAd example;

        public InterstitialAdLoadListener(TaptapAd context)
        {
            example = context;
        }

        public void OnError(int code, string message)
        {
            message = message ?? "NULL";
            // Interstitial load errors are logged at error level, with a null message shown as
            // "NULL".
            Debug.LogErrorFormat("加载Splash错误! 错误 code: {0} message: {1}", code, message);
        }

        /// <summary>
        /// Only logs; nothing here shows the interstitial ad.
        /// </summary>
        public void OnInterstitialAdLoad(TapInterstitialAd ad)
        {
            //Interstitial 素材下载完毕,代码位 Load 完毕
            example.ShowText(string.Format("[Unity::AD] {0}广告 OnInterstitialAdLoad! ad != null: {1} Thread On MainThread: {2}",
                ad.AdType, (ad != null).ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId == mainThreadId));
        }
    }

    public sealed class InterstitialAdInteractionListener : IInterstitialAdInteractionListener
    {
        private readonly TaptapAd example;

        public InterstitialAdInteractionListener(TaptapAd context)
        {
            example = context;
        }

        public void OnAdShow(TapInterstitialAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0}视频 OnAdShow", ad.AdType));
        }

        public void OnAdClose(TapInterstitialAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0}视频 OnAdClose", ad.AdType));
        }

        public void OnAdError(TapInterstitialAd ad)
        {
            example.ShowText(string.Format("[Unity::AD] {0}视频 OnAdError", ad.AdType));
        }
    }
}
