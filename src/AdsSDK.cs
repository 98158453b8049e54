/*
 * Ad playback result codes, platform values and the contract an ad SDK wrapper implements, which
 * reports each playback through a status-and-string callback.
 */
using UnityEngine;
using System;

public enum AdsStatus
{
    Success, // 广告播放成功
    Finished = Success, // 广告播放完成(Panel_AdsPlay 的叫法), 同 Success
    NoneAds, // 对应平台上没有配置广告
    Pause, // 暂停
    Error // 广告播放失败
}

public enum AdsPlarform
{
    IOS_Poly = 1,

    Android_Poly = 2,
    Android_OneWay = 4,

    Max,
}

public interface IAdsSDK
{
    void Init();
    void PlayAds(Action<AdsStatus, string> callback, string arg);
    bool IsAdsReady();
    bool IsInitOk();
}
