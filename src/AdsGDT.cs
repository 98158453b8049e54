/*
 * Wraps a rewarded-video ad SDK behind IAdsSDK. Init creates the SDK instance once and routes its
 * finish and error events to OnADCallBack. PreLoadAds requests an ad only after Init has run.
 * PlayAds stores the caller's callback before showing the ad. OnADCallBack clears the stored
 * callback after invoking it, so each PlayAds callback fires at most once.
 */
using System;
using UnityEngine;

public class AdsGDT : MonoBehaviour,IAdsSDK
{
    public string AppId = "YOUR_GDT_APP_ID";
    public string PosId = "YOUR_GDT_POS_ID";
    private Action<AdsStatus, string> mResultCallback;
    private bool mInited = false;
    
    public void Init()
    {
        if (mInited)
        {
            return;
        }

        GDTSdk gDTSdk = GDTSdk.CreateInstance(AppId, PosId, 1000L);

        gDTSdk.OnRewardedAdShowEvent = () =>
        {
        };

        gDTSdk.OnRewardedAdFinishEvent = () =>
        {
            OnADCallBack(AdsStatus.Success, "广告播放成功");
        };

        gDTSdk.OnRewardedAdErrorEvent = (code, msg) =>
        {
            TDebug.LogFormat("AdsUnion is err: {0},message:{1}", code, msg);
            OnADCallBack(AdsStatus.Error, "广告播放失败");
        };

        mInited = true;
    }

    public bool IsAdsReady()
    {
        return GDTSdk.Instance.IsRewardAdReady();
    }

    public void PreLoadAds()
    {
        TDebug.LogFormat("AdsGDT PreLoadAds,isInit: {0}", mInited);

        if (!mInited)
        {
            return;
        }

        GDTSdk.Instance.LoadRewardAd();
    }

    public bool IsInitOk()
    {
        return mInited;
    }

    private void OnADCallBack(AdsStatus result, string detail)
    {
        if(mResultCallback != null) {
            mResultCallback(result, detail);
        }
        mResultCallback = null;
    }

    public void PlayAds(Action<AdsStatus, string> callback, string arg)
    {
        // Replaces any earlier pending callback, so only the latest PlayAds caller hears the
        // result.
        mResultCallback = callback;

        GDTSdk.Instance.ShowRewardAd();
    }
}
