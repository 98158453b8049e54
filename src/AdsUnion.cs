/*
 * Adapts a second rewarded-video ad SDK to IAdsSDK with the same flow. Init creates the SDK once
 * from the inspector settings and routes finish and error events to OnADCallBack. OnADCallBack
 * hands the result to the callback stored by PlayAds and then clears it. PreLoadAds does nothing
 * until Init has run. AdsTest is a separate path that shows an ad as soon as one is cached, using
 * IsShow to avoid a second show before the close event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AdsUnion : MonoBehaviour, IAdsSDK
{
    public static string mAppId = "YOUR_UNION_APP_ID";
    public static string mSlotId = "YOUR_UNION_SLOT_ID";
    public bool ShowNotify = true;
    public bool IsDebug = true;
    public bool ShowPageWhenScreenLock = true;
    public DirectDownloadNetWork DirectDownloadNet;
    private bool mInited = false;
    private Action<AdsStatus, string> mResultCallback;

    /// <summary>
    /// Init casts these values to int and passes them to the SDK, so the explicit numbers matter.
    /// </summary>
    public enum DirectDownloadNetWork
	{
		Wifi = 0,
		ThreeAndFour = 3,
		Four = 4,
	}
    
    /// <summary>
    /// Reads the Channel entry from the JSON config in streaming assets; the dictionary indexer
    /// throws if the key is missing.
    /// </summary>
    private string GetChannel()
    {
        byte[] bytes = JavaHelper.Instance.GetStreamAssets(FileBaseUtils.StreamingAssetsPathReadPath("/", "AppSetting.cfg"));
        string text = Encoding.UTF8.GetString(bytes);
        Dictionary<string, object> dic = LitJson.JsonMapper.ToObject<Dictionary<string, object>>(text);
        return dic["Channel"].ToString();
    }

    public void Init()
    {
		if (mInited)
		{
            return;
		}

        UnionSDK union = UnionSDK.CreateInstance(mAppId, mSlotId, "指尖学园", ShowNotify, ShowPageWhenScreenLock, IsDebug, (int)DirectDownloadNet);
        mInited = true;

        union.OnRewardedAdShowEvent = () =>
        {
        };

        union.OnRewardedAdFinishEvent = () =>
        {
            OnADCallBack(AdsStatus.Success, "广告播放成功");
        };

        union.OnRewardedAdErrorEvent = (code, msg) =>
        {
            TDebug.LogFormat("AdsUnion is err: {0},message:{1}", code, msg);
            OnADCallBack(AdsStatus.Error, "广告播放失败");
        };
    }

    public void PreLoadAds()
    {
        TDebug.LogFormat("AdsUnion PreLoadAds,isInit: {0}", mInited);

        if (!mInited)
        {
            return;
        }

        UnionSDK.Instance.LoadRewardAd();
    }

    public bool IsAdsReady()
    {
        return UnionSDK.Instance.IsRewardAdReady();
    }

    public bool IsInitOk()
    {
        return mInited;
    }

    public void PlayAds(Action<AdsStatus, string> callback, string arg)
    {
        mResultCallback = callback;
        UnionSDK.Instance.ShowRewardAd();
    }

    private void OnADCallBack(AdsStatus result, string detail)
    {
        if (mResultCallback != null) {
            mResultCallback(result, detail);
        }
        mResultCallback = null;
    }

    private bool IsShow = false;
    public void AdsTest()
    {
        if (!mInited)
		{
            Init();
		}
		var sdk = UnionSDK.Instance;

		sdk.OnRewardedAdCachedEvent = () =>
		{
			// Stops repeated cache events from starting a second show; the close event clears the
			// flag so the next cached ad is shown again.
			if (!IsShow)
			{
				IsShow = true;
				sdk.ShowRewardAd();
			}
		};

		sdk.OnRewardedAdCloseEvent = ()=> {
            IsShow = false;
        };
	}
 }
