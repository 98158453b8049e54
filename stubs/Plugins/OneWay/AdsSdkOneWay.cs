// Plain stand-in of the OneWay ad wrapper for the .NET build: no SDK, never ready.
using System;
using UnityEngine;

/// <summary>
/// OneWay 广告 SDK 的封装(AdsMgr 只在 Android 上注册)。本程序里没有 OneWay 的 SDK,所以它从不就绪
/// </summary>
public class AdsSdkOneWay : MonoBehaviour, IAdsSDK
{
    public void Init()
    {
        TDebug.Log("OneWay 广告 SDK 不在本程序中");
    }

    public void PlayAds(Action<AdsStatus, string> callback, string arg)
    {
        if (callback != null)
        {
            callback(AdsStatus.NoneAds, "OneWay 广告不可用");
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
