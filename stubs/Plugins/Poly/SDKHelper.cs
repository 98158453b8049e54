// Plain stand-in of the Poly (UPSDK) ad wrapper for the .NET build: no SDK, never ready.
using System;
using UnityEngine;

/// <summary>
/// Poly(UPSDK) 聚合广告 SDK 的封装(AdsMgr 在 Android/iOS 上注册)。本程序里没有该 SDK,所以它从不就绪,播放也没有奖励
/// </summary>
public class SDKHelper : MonoBehaviour, IAdsSDK
{
    public void Init()
    {
        TDebug.Log("Poly 广告 SDK 不在本程序中");
    }

    public void PlayAds(Action<AdsStatus, string> callback, string arg)
    {
        if (callback != null)
        {
            callback(AdsStatus.NoneAds, "Poly 广告不可用");
        }
    }

    public bool IsAdsReady()
    {
        return false;
    }

    public bool IsInitOk()
    {
        return false;
    }
}
