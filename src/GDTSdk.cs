/*
 * Bridges a Java ad plugin's rewarded videos into Unity. CreateInstance builds one persistent
 * component whose Init registers a SDKCallBackListener proxy with the plugin. Java calls that
 * proxy, which forwards to GDTSdk handlers that log and raise C# events. The load, show and
 * readiness checks share one piece of state, mCurCachedAd, which is set when an ad is cached and
 * cleared when it is shown. CreateInstance must run first, because the other calls use the _plugin
 * reference set in Init.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using GDT.Union;

public class GDTSdk : MonoBehaviour
{

    /// <summary>
    /// Subscribers are optional; every handler that raises an event checks it for null first.
    /// </summary>
    public System.Action OnRewardedAdLoadEvent;

    public System.Action OnRewardedAdCachedEvent;
    public System.Action OnRewardedAdShowEvent;
    public System.Action OnRewardedAdClickEvent;
    public System.Action OnRewardedAdVerify;
    public System.Action OnRewardedAdCloseEvent;
    public System.Action OnRewardedAdFinishEvent;
    public System.Action<string, string> OnRewardedAdErrorEvent;

    public static GDTSdk Instance { get; private set; }

    private GDTSdk()
    {
    }

    /// <summary>
    /// Only the first call creates the object and passes appId and posId to Init; later calls
    /// return the existing instance and ignore their arguments. DontDestroyOnLoad keeps the
    /// component and its listener alive across scene loads.
    /// </summary>
    public static GDTSdk CreateInstance(string appId, string posId, long timeDelta)
    {
        if (Instance == null)
        {
            GameObject go = new GameObject("GDTSDK"); 
            Instance = go.AddComponent<GDTSdk>();

            Instance.Init(appId, posId, timeDelta);

            DontDestroyOnLoad(go);
        }

        return Instance;
    }

    private AndroidJavaObject _plugin;
    private void Init(string appId, string posId, long timeDelta)
    {
        // The static getInstance returns the Java-side object kept in _plugin. The listener passed
        // to initSdk is how each ad callback reaches this component.
        using (AndroidJavaClass plugin =
            new AndroidJavaClass("com.sylevia.leaguegame.gdtads.GDTSdk"))
        {
            _plugin = plugin.CallStatic<AndroidJavaObject>("getInstance");
            SDKCallBackListener listener = new SDKCallBackListener(this);
            _plugin.Call("initSdk", listener, appId, posId);
        }
    }

    List<RewardVideoAd> RewardAdsList = new List<RewardVideoAd>();

    public void LoadRewardAd()
    {
        _plugin.Call("loadRewardAds");
    }

    /// <summary>
    /// Id of the latest cached ad, or 0 when none is waiting; OnRewardedAdCached sets it and
    /// ShowRewardAd clears it.
    /// </summary>
    int mCurCachedAd = 0;
    public void ShowRewardAd()
    {
        if (mCurCachedAd <= 0) {
            Debug.LogFormat("error：mCurCachedAd ：{0}", mCurCachedAd);
            return;
        }
        // Example: with ad 3 cached, ad 3 is shown and the id resets to 0 so it cannot be shown
        // twice. A new load is then requested for the next call.
        _plugin.Call("showRewardAds", mCurCachedAd);
        mCurCachedAd = 0;
        LoadRewardAd();
    }

    public bool IsRewardAdReady()
    {
        // The && skips the Java call when no ad is cached. Any false result also starts a new
        // load, so polling this method keeps requesting ads until one is cached.
        bool ret = (mCurCachedAd > 0) && IsAdsCanPlay(mCurCachedAd);

        if (!ret) {
            LoadRewardAd();
        }
        return ret;
    }

    public bool IsAdsCanPlay(int adId) {

        return _plugin.Call<bool>("isAdsCanPlay", adId);
    }
    
    public void GDTSDKLog(string msg)
    {
        Debug.Log(msg);
    }
    public void OnError(int code, string message)
    {
        if (OnRewardedAdErrorEvent != null)
        {
            OnRewardedAdErrorEvent(code.ToString(), message);
        }
    }

    public void OnRewardedAdLoad(int adId)
    {
        TDebug.LogFormat("GDTSdk:OnRewardedAdLoad: {0} ", adId);
        if(OnRewardedAdLoadEvent != null)
        {
            OnRewardedAdLoadEvent();
        }
    }

    public void OnRewardedAdCached(int adId, long expireTime)
    {
        TDebug.LogFormat("GDTSdk:OnRewardVideoCached {0},expireTime:{1}", adId, expireTime);
        // The id is stored before the event fires, so a handler can call ShowRewardAd right away.
        mCurCachedAd = adId;

        if (OnRewardedAdCachedEvent != null)
        {
            OnRewardedAdCachedEvent();
        }
    }

    public void OnRewardedAdShow(int adId)
    {
        Debug.Log("GDTSdk:rewardVideoAd show " + adId);
        if(OnRewardedAdShowEvent != null)
        {
            OnRewardedAdShowEvent();
        }
    }

    public void OnRewardedAdExpose(int adId)
    {
        Debug.Log("GDTSdk:OnRewardedAdExpose " + adId);
    }

    public void OnRewardedAdClick(int adId)
    {

        Debug.Log("GDTSdk:OnRewardedAdClick " + adId);
        if (OnRewardedAdClickEvent != null)
        {
            OnRewardedAdClickEvent();
        }
    }

    public void OnRewardedAdClose(int adId)
    {

        Debug.Log("GDTSdk:OnRewardedAdClose " + adId);
        if (OnRewardedAdCloseEvent != null)
        {
            OnRewardedAdCloseEvent();
        }
    }

    public void OnVideoComplete(int adId)
    {
        Debug.Log("GDTSdk:rewardVideoAd complete " + adId);

        if (OnRewardedAdFinishEvent != null)
        {
            OnRewardedAdFinishEvent();
        }
    }

    public void OnGDTSDKDidError(int adId, int errorCode, String info)
    {
        // Subscribers receive fixed strings; the ad id, code and info reach only the log.
        Debug.LogFormat("GDTSdk:OnGDTSDKDidError:adId:{0},code:{1},info:{2}", adId, errorCode, info);
        if (OnRewardedAdErrorEvent != null)
        {
            OnRewardedAdErrorEvent("0", "videoError");
        }
    }
    
    public void OnRewardedAdReward(int adId)
    {
        Debug.Log("GDTSdk:OnRewardedAdReward " + adId);
        // The reward callback raises OnRewardedAdVerify rather than an event named for the reward.
        if(OnRewardedAdVerify != null)
        {
            OnRewardedAdVerify();
        }
    }

    /// <summary>
    /// AndroidJavaProxy dispatches Java interface calls by method name, so these lower-case names
    /// must match the Java interface. Each one forwards its arguments unchanged to GDTSdk.
    /// </summary>
    public class SDKCallBackListener : AndroidJavaProxy
    {
        private GDTSdk mSdk;

        public SDKCallBackListener(GDTSdk sdk) : base("com.sylevia.leaguegame.gdtads.SDKCallBackListener")
        {
            mSdk = sdk;
        }


        public void onSDKMsg(string msg)
        {
            Debug.Log("GDTSDK: onSDKMsg" + msg);
        }


        public void onRewardedAdLoad(int adId)
        {
            mSdk.OnRewardedAdLoad(adId);
        }

        public void onRewardedAdCached(int adId,long expireTime)
        {
            mSdk.OnRewardedAdCached(adId, expireTime);
        }

        public void onRewardedAdShow(int adId)
        {
            mSdk.OnRewardedAdShow(adId);
        }

        public void onRewardedAdExpose(int adId)
        {
            mSdk.OnRewardedAdExpose(adId);
        }

        public void onRewardedAdReward(int adId)
        {
            mSdk.OnRewardedAdReward(adId);
        }

        public void onRewardedAdClick(int adId)
        {
            mSdk.OnRewardedAdClick(adId);
        }

        public void onRewardedAdClose(int adId)
        {
            mSdk.OnRewardedAdClose(adId);
        }

        public void onRewardVideoComplete(int adId)
        {
            mSdk.OnVideoComplete(adId);
        }

        public void onGDTSDKDidError(int adId, int errorCode, string message)
        {
            mSdk.OnGDTSDKDidError(adId, errorCode, message);
        }

    }
}
