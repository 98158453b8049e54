/*
 * Drives ByteDance Union rewarded-video ads on Android. CreateInstance makes a GameObject carrying
 * the component, initialises the SDK through a Java static call and stores the slot id.
 * LoadRewardAd then asks the AdNative for an ad, and two nested listener classes relay the SDK's
 * load, cache and playback callbacks into this object's methods, which update RewardAdsList and
 * raise the public Action events. Loaded ads are appended to the list, the newest is marked
 * cached, ShowRewardAd plays the oldest and OnAdClose removes it, so the list acts as a queue.
 */
using UnityEngine;
using ByteDance.Union;
using System;
using System.Collections.Generic;
public class UnionSDK : MonoBehaviour
{
    private AdNative adNative;
    public Action OnRewardedAdLoadEvent;          //成功请求广告后激活
    public Action OnRewardedAdCachedEvent;          //缓存广告
    public Action OnRewardedAdShowEvent;            //播放广告
    public Action OnRewardedAdClickEvent;           //广告点击
    public Action OnRewardedAdVerify;               //发奖
    public Action OnRewardedAdCloseEvent;           //广告关闭
    public Action OnRewardedAdFinishEvent;          //播放完成
    public Action<string, string> OnRewardedAdErrorEvent;   //广告错误
    private string mSlotId = string.Empty;

    /// <summary>
    /// IsRewardAdReady skips an ad whose PlayCount has reached this value; with 1, an ad that has
    /// been shown once no longer counts as ready.
    /// </summary>
    public int MaxPlayRepeatAdsCount = 1;   //广告最大的重复播放次数

    /// <summary>
    /// Queue of loaded ads: loads append at the end, cache notices mark the last entry, and shows
    /// and closes work on index 0.
    /// </summary>
    private List<UnionRewardAds> RewardAdsList = new List<UnionRewardAds>();

    private UnionSDK() { }

    /// <summary>
    /// Creates the AdNative on first use and reuses it afterwards.
    /// </summary>
    private AdNative AdNative
    {
        get
        {
            if (adNative == null)
            {
                adNative = SDK.CreateAdNative();
            }
            return adNative;
        }
    }

    /// <summary>
    /// Most recently loaded entry, or null when the list is empty; OnRewardVideoCached attributes
    /// each cache notice to it.
    /// </summary>
    private UnionRewardAds CurLoadAds
    {
        get
        {
            if (RewardAdsList.Count <= 0)
                return null;
            return RewardAdsList[RewardAdsList.Count - 1];
        }
    }

    public static UnionSDK Instance { get; private set; }

    /// <summary>
    /// Each call creates a new GameObject and replaces Instance. The slot id is stored after Init
    /// and is read only by LoadRewardAd.
    /// </summary>
    public static UnionSDK CreateInstance(string appId, string slotId, string appName, bool showNotify, bool showPageWhenScreenLock, bool isDebug, int directDowndCode)
    {
        GameObject sdk = new GameObject("GDTSDK");
        Instance = sdk.AddComponent<UnionSDK>();
        Instance.Init(appId, appName, showNotify, showPageWhenScreenLock, isDebug, directDowndCode);
        Instance.mSlotId = slotId;
        return Instance;
    }

    /// <summary>
    /// 初始化联盟广告
    /// </summary>
    private void Init(string appId, string appName, bool showNotify, bool showPageWhenScreenLock, bool isDebug, int directDowndCode)
    {
        // Calls the named static Java method with the settings in this order; the class and method
        // names must match the Android side.
        AndroidJavaClass jc = new AndroidJavaClass("com.sylevia.leaguegame.unioninit.UnionInit");
        jc.CallStatic("InitUnionAds", appId, appName, showNotify, showPageWhenScreenLock, isDebug, directDowndCode);
    }

    /// <summary>
    /// 加载激励视频广告
    /// </summary>
    public void LoadRewardAd()
    {
        // Each load uses the stored slot id and these fixed request values, and the listener gets
        // a reference to this object so callbacks come back here.
        AdSlot mAdSlot = new AdSlot.Builder()
             .SetCodeId(mSlotId)
             .SetSupportDeepLink(true)
             .SetImageAcceptedSize(1080, 1920)
             .SetRewardName("金币")
             .SetRewardAmount(3)
             .SetUserID("user123")
             .SetMediaExtra("media_extra")
             .SetOrientation(AdOrientation.Vertical)
             .Build();

        this.AdNative.LoadRewardVideoAd(mAdSlot, new RewardVideoAdListener(this));
    }

    /// <summary>
    /// 显示激励视频广告
    /// </summary>
    public void ShowRewardAd()
    {
        // Showing requires a loaded head ad that has finished caching; otherwise the method logs
        // and returns.
        if (RewardAdsList.Count <= 0)
        {
            TDebug.LogError("请先加载广告");
            return;
        }

        if (!RewardAdsList[0].IsCached)
        {
            TDebug.LogError("请等待广告缓存好");
            return;
        }

        // The play count is raised before the show call so that IsRewardAdReady sees it at once.
        ++RewardAdsList[0].PlayCount;   //增加广告播放次数
        RewardAdsList[0].RewardAd.ShowRewardVideoAd();

        //只播放已经缓存好的广告，播放之后马上补一个新广告
        if (RewardAdsList.Count <= 1)
        {
            // The head stays in the list until OnAdClose, so a count of 1 means no spare is queued
            // and one more is loaded; when a spare is already present, nothing is loaded.
            TDebug.LogFormat("播放的是已经缓存好广告，开始load新广告,playCount:{0}", RewardAdsList[0].PlayCount);
            LoadRewardAd();
        }
    }

    /// <summary>
    /// 激励视频广告当前加载是否有可播放的
    /// </summary>
    public bool IsRewardAdReady()
    {
        // Ready means some entry is cached and has been played fewer than MaxPlayRepeatAdsCount
        // times; entries that never cached are passed over, not removed.
        for (int i = 0; i < RewardAdsList.Count; ++i)
        {
            //广告没有缓存，注意，这个里面可能有加载失败的广告，但是没有主动释放，暂时不清理，因为不会播放
            if (!RewardAdsList[i].IsCached)
                continue;

            if (RewardAdsList[i].PlayCount >= MaxPlayRepeatAdsCount)
                continue;

            return true;
        }

        return false;
    }

    #region 监听回调
    public void OnError(int code, string message)
    {
        if (OnRewardedAdErrorEvent != null)
        {
            // The numeric code reaches subscribers as text.
            this.OnRewardedAdErrorEvent(code.ToString(), message);
        }
    }

    public void OnRewardVideoAdLoad(RewardVideoAd ad)
    {
        // Each loaded ad enters the queue uncached, and OnRewardVideoCached sets the flag later.
        UnionRewardAds union = new UnionRewardAds(ad);
        RewardAdsList.Add(union);
        TDebug.LogFormat("UnionSDK:OnRewardVideoAdLoad,asdCount:{0}", RewardAdsList.Count);
        if (OnRewardedAdLoadEvent != null)
        {
            this.OnRewardedAdLoadEvent();
        }
    }

    public void OnRewardVideoCached()
    {
        TDebug.Log("UnionSDK:OnRewardVideoCached");

        if (CurLoadAds == null)
        {
            TDebug.LogError("Union广告加载完毕,但当前加载广告为空");
            return;
        }

        CurLoadAds.IsCached = true;
        if (OnRewardedAdCachedEvent != null)
        {
            this.OnRewardedAdCachedEvent();
        }
    }

    public void OnAdShow()
    {
        TDebug.Log("UnionSDK:rewardVideoAd show");
        if (this.OnRewardedAdShowEvent != null)
        {
            this.OnRewardedAdShowEvent();
        }
    }

    public void OnAdVideoBarClick()
    {
        TDebug.Log("UnionSDK:rewardVideoAd bar click");
        if (this.OnRewardedAdClickEvent != null)
        {
            this.OnRewardedAdClickEvent();
        }
    }

    /// <summary>
    /// Removes the head entry, which is the one ShowRewardAd played; with an empty list, only the
    /// event is raised.
    /// </summary>
    public void OnAdClose()
    {
        if (RewardAdsList.Count > 0)
        {
            TDebug.LogFormat("OnAdClose,playCount: {0},adsCount:{1}", RewardAdsList[0].PlayCount, RewardAdsList.Count);
            RewardAdsList[0] = null;
            RewardAdsList.RemoveAt(0);
        }
        if (this.OnRewardedAdCloseEvent != null)
        {
            this.OnRewardedAdCloseEvent();
        }
    }

    public void OnVideoComplete()
    {
        TDebug.Log("UnionSDK:rewardVideoAd complete");
        if (this.OnRewardedAdFinishEvent != null)
        {
            this.OnRewardedAdFinishEvent();
        }
    }

    public void OnVideoError()
    {
        if (this.OnRewardedAdErrorEvent != null)
        {
            // Video errors carry no SDK code, so subscribers get code "0" and a fixed message.
            this.OnRewardedAdErrorEvent("0", "videoError");
        }
    }

    /// <summary>
    /// Subscribers are notified only when rewardVerify is true. The amount and name only reach
    /// the log.
    /// </summary>
    public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
    {
        TDebug.LogFormat("UnionSDK:OnRewardVerify rewardName:{0} rewardAmount:{1} rewardVerify:{2}", rewardName, rewardAmount, rewardVerify);
        if (rewardVerify && this.OnRewardedAdVerify != null)
        {
            this.OnRewardedAdVerify();
        }
    }

    /// <summary>
    /// A new load listener is created for each LoadRewardAd call, and it only forwards to the
    /// UnionSDK it was given.
    /// </summary>
    private sealed class RewardVideoAdListener : IRewardVideoAdListener
    {
        private UnionSDK sdk;

        public RewardVideoAdListener(UnionSDK example)
        {
            this.sdk = example;
        }

        public void OnError(int code, string message)
        {
            this.sdk.OnError(code, message);
        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            // The interaction listener is attached before the ad is queued, so show, close and
            // reward callbacks for this ad reach the same UnionSDK.
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(this.sdk));
            this.sdk.OnRewardVideoAdLoad(ad);
        }

        public void OnRewardVideoCached()
        {
            this.sdk.OnRewardVideoCached();
        }
    }

    /// <summary>
    /// Forwards each playback callback unchanged to the matching UnionSDK method.
    /// </summary>
    private sealed class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        private UnionSDK sdk;

        public RewardAdInteractionListener(UnionSDK example)
        {
            this.sdk = example;
        }

        public void OnAdShow()
        {
            this.sdk.OnAdShow();
        }

        public void OnAdVideoBarClick()
        {
            this.sdk.OnAdVideoBarClick();
        }

        public void OnAdClose()
        {
            this.sdk.OnAdClose();
        }

        public void OnVideoComplete()
        {
            this.sdk.OnVideoComplete();
        }

        public void OnVideoError()
        {
            this.sdk.OnVideoError();
        }

        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
            this.sdk.OnRewardVerify(rewardVerify, rewardAmount, rewardName);
        }
    }
    #endregion
}
