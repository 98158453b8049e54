/*
 * Chooses and plays a rewarded ad for the running platform and reports the result through a
 * callback. Init registers the Android or iOS SDK components in AdsPlatformDict. PlayAds then uses
 * the environment and a bitmask flag to pick an SDK, or falls back to a timed countdown coroutine
 * that grants the reward without an ad. The callback passed to PlayAds is kept in mResultCallback
 * until PlaySuccess or PlayFail fires it once and clears it, so a later PlayAds replaces any
 * callback still waiting there. On a device, Init must run before PlayAds, or each SDK lookup
 * finds no entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 广告管理组件，负责所有广告平台的广告播放，以及时间奖励的发放
/// </summary>
public class AdsMgr : MonoBehaviour
{
    /// <summary>
    /// Maps each platform key to its SDK component. Only Init fills it, and IsReady and TryPlayAds
    /// treat a missing or null entry as not initialised.
    /// </summary>
    public Dictionary<AdsPlarform, IAdsSDK> AdsPlatformDict = new Dictionary<AdsPlarform, IAdsSDK>();

    /// <summary>
    /// Callback of the latest PlayAds call. Every PlayAds replaces it, PolyAds reuses it, and
    /// PlaySuccess or PlayFail clears it after invoking it.
    /// </summary>
    private Action<AdsStatus, string> mResultCallback;
    private bool mInited;
    private static long LastAdsRewardTime;
    /// <summary>
    /// 广告直接发放奖励协程（因为审核过不去）
    /// </summary>
    IEnumerator adsDirectReward;

    public static AdsMgr Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        // The guard makes repeated calls a no-op. mInited is also set on platforms other than
        // Android or iOS, and there the dictionary stays empty.
        if (mInited)
        {
            return;
        }

        if (PlatformUtils.PlatformTy == PlatformType.Android)
        {
            if (!AdsPlatformDict.ContainsKey(AdsPlarform.Android_OneWay))
            {
                var sdk = UIExtend.CheckAddComponent<AdsSdkOneWay>(this.gameObject);
                AdsPlatformDict.Add(AdsPlarform.Android_OneWay, sdk);
                sdk.Init();
            }
            if (!AdsPlatformDict.ContainsKey(AdsPlarform.Android_Poly))
            {
                // Android and iOS both use SDKHelper for their Poly entry, each under its own key.
                var sdk = UIExtend.CheckAddComponent<SDKHelper>(this.gameObject);
                AdsPlatformDict.Add(AdsPlarform.Android_Poly, sdk);
                sdk.Init();
                Debug.Log(string.Format("初始化:{0}", sdk.IsInitOk()));
            }
        }
        else if (PlatformUtils.PlatformTy == PlatformType.iOS)
        {
            if (!AdsPlatformDict.ContainsKey(AdsPlarform.IOS_Poly))
            {
                var sdk = UIExtend.CheckAddComponent<SDKHelper>(this.gameObject);
                AdsPlatformDict.Add(AdsPlarform.IOS_Poly, sdk);
                sdk.Init();
                Debug.Log(string.Format("初始化:{0}", sdk.IsInitOk()));
            }
        }
        mInited = true;
    }

    public bool CanPlayAds()
    {
        if (PlatformUtils.EnviormentTy == EnviormentType.Editor || PlatformUtils.EnviormentTy == EnviormentType.None)
        {
            return true;
        }
        else if (PlatformUtils.EnviormentTy == EnviormentType.Android || PlatformUtils.EnviormentTy == EnviormentType.iOS)
        {
            return true;
        }
        return true;
    }

    private bool IsReady(AdsPlarform adsPlatform)
    {
        if (AdsPlatformDict.ContainsKey(adsPlatform) && AdsPlatformDict[adsPlatform] != null)
        {
            return AdsPlatformDict[adsPlatform].IsAdsReady();
        }
        else
        {
            TDebug.Log(string.Format("广告未准备好,未初始化:{0}", adsPlatform));
            return false;
        }
    }

    private void TryPlayAds(AdsPlarform adsPlatform, Action<AdsStatus, string> callback, string arg)
    {
        TDebug.Log(string.Format("播放{0}广告", adsPlatform));
        if (AdsPlatformDict.ContainsKey(adsPlatform) && AdsPlatformDict[adsPlatform] != null)
        {
            AdsPlatformDict[adsPlatform].PlayAds(callback, arg);
        }
        else
        {
            TDebug.Log(string.Format("播放错误,未初始化:{0}", adsPlatform));
            // A missing SDK is reported at once as AdsStatus.Error through the caller's callback,
            // so the caller still gets an answer.
            if (callback != null)
            {
                callback(AdsStatus.Error, "广告没有初始化");
            }
        }
    }

    public void PlayAds(Action<AdsStatus, string> resultCallback)
    {
        mResultCallback = resultCallback;
        TDebug.LogFormat("advertFlag{0}", GameConstUtils.advert_play_flag);
        if (PlatformUtils.EnviormentTy == EnviormentType.Editor || PlatformUtils.EnviormentTy == EnviormentType.None)
        {
            // In the editor, the IOS_Poly bit of the flag decides whether the countdown reward
            // runs. If the bit is clear, nothing plays and the stored callback is not invoked.
            if (CanPlayThisAds(GameConstUtils.advert_play_flag, AdsPlarform.IOS_Poly))
            {
                // The previous countdown is stopped first, so only one countdown drives the mask
                // and message box at a time.
                if (adsDirectReward != null)
                {
                    StopCoroutine(adsDirectReward);
                }
                adsDirectReward = AdsDirectReward();
                StartCoroutine(adsDirectReward);
            }
            else {
                return;
            }

        }
        else if (PlatformUtils.EnviormentTy == EnviormentType.Android )
        {
            // ads_poly_pct is compared with a roll from 0 to 9999, so it acts as a chance out of
            // 10000. With 2500, rolls 0 to 2499 pass, so about 25% of calls try Poly first.
            bool isFirstPoly = GameConstUtils.ads_poly_pct > UnityEngine.Random.Range(0, 10000);
            TDebug.LogFormat("mPolyAds.ShowRewardAd:{0}|isFirstPoly:{1}", CanPlayThisAds(GameConstUtils.advert_play_flag, AdsPlarform.Android_Poly), isFirstPoly);
            if (isFirstPoly && CanPlayThisAds(GameConstUtils.advert_play_flag, AdsPlarform.Android_Poly) && IsReady(AdsPlarform.Android_Poly))
            {
                TryPlayAds(AdsPlarform.Android_Poly, resultCallback, "Playing");
            }
            else if (CanPlayThisAds(GameConstUtils.advert_play_flag, AdsPlarform.Android_OneWay) && IsReady(AdsPlarform.Android_OneWay))
            {
                TryPlayAds(AdsPlarform.Android_OneWay, resultCallback, string.Empty);
            }
            else if (CanPlayThisAds(GameConstUtils.advert_play_flag, AdsPlarform.Android_Poly) && IsReady(AdsPlarform.Android_Poly))
            {
                TryPlayAds(AdsPlarform.Android_Poly, resultCallback, "Playing");
            }
            else if(PlayerPrefsBridge.Instance.PlayerData.PlayAdsNum < GameConstUtils.max_play_ads_num)
            {
                TDebug.Log("广告直接发放");
                //审查不通过，立刻发放奖励
                if (adsDirectReward != null)
                {
                    StopCoroutine(adsDirectReward);
                }
                adsDirectReward = AdsDirectReward();
                StartCoroutine(adsDirectReward);
            }

            mIndex++;
        }
        else if (PlatformUtils.EnviormentTy == EnviormentType.iOS)
        {
            // On iOS, a clear IOS_Poly bit skips the SDK and runs the countdown. This path starts
            // the coroutine by its method name and stops it by that name, not through
            // adsDirectReward.
            if (!CanPlayThisAds(GameConstUtils.advert_play_flag,AdsPlarform.IOS_Poly))
            {
                StopCoroutine("AdsDirectReward");
                StartCoroutine("AdsDirectReward");
                Debug.Log("GameConstUtils.advert_play_flag" + GameConstUtils.advert_play_flag);
                return;
            }

            Debug.Log(string.Format("播放广告:{0}", IsReady(AdsPlarform.IOS_Poly)));
            mResultCallback = resultCallback;
            TryPlayAds(AdsPlarform.IOS_Poly, resultCallback, "Playing");
        }
    }

    private static int mIndex = 0;

    public void OneWayAds(Action<AdsStatus, string> resultCallback)
    {
        TryPlayAds(AdsPlarform.Android_OneWay, resultCallback, string.Empty);
    }
    public void PolyAds()
    {
        TDebug.LogFormat("mPolyAds.ShowRewardAd:{0}", IsReady(AdsPlarform.IOS_Poly));
        // Always targets the IOS_Poly entry, using the callback stored by the last PlayAds call.
        TryPlayAds(AdsPlarform.IOS_Poly, mResultCallback, "Playing");
    }

    IEnumerator AdsDirectReward()
    {
        UIRootMgr.Instance.TopMasking = true;
        yield return new WaitForSeconds(0.5f);
        // Integer division drops the remainder. 3500 ms gives 3 one-second steps showing 3, 2, 1,
        // about 3.5 s in all with the first wait. Under 1000 ms there are no steps, and the reward
        // follows the 0.5 s wait.
        int round = GameConstUtils.time_ads_min_duration  / 1000;
        for (int i = 0; i < round; i++)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_NoOk(CLobbyDialogue.GetDescStr("desc_direct_reward", (round - i).ToString()), Color.black);
            yield return new WaitForSeconds(1f);
        }
        UIRootMgr.Instance.MessageBox.CloseWindow();
        UIRootMgr.Instance.TopMasking = false;
        PlaySuccess();
    }

    public void PlaySuccess()
    {
        LastAdsRewardTime = AppTimer.CurTimeStampMsSecond;

        if (mResultCallback != null)
        {
            mResultCallback(AdsStatus.Success, "播放广告成功");
        }
        // Because the callback is cleared after the call, a later PlaySuccess or PlayFail without
        // a new PlayAds notifies no one.
        mResultCallback = null;
        TDebug.Log("播放广告成功");
    }

    public void PlayFail()
    {
        if (mResultCallback != null)
        {
            // A failure is reported as AdsStatus.Pause, unlike the AdsStatus.Error used for a
            // missing SDK.
            mResultCallback(AdsStatus.Pause, "播放广告失败");
        }
        mResultCallback = null;
        TDebug.Log("播放广告失败");
    }

    public static bool CanPlayThisAds(int adsFlag, AdsPlarform adsPlat)
    {
        // Treats the flag as a bitmask of AdsPlarform values. With a platform value of 4, a flag
        // of 5 (binary 101) gives 5 & 4 = 4 and allows it, while a flag of 3 gives 0 and blocks
        // it. A platform value of 0 would pass any flag.
        return (adsFlag & (int)adsPlat) == (int)adsPlat;
    }

}
