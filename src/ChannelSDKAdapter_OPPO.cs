/*
 * OPPO channel adapter that sends no player data. On a successful login result it stores the
 * channel user id and token in inherited fields and turns on the loading state.
 */
using LitJson;
using System;
using UnityEngine;

public class ChannelSDKAdapter_OPPO : ChannelSDKAdapterCommon {

    public new static ChannelSDKAdapterCommon Instance {
        get {
            if (mInstance == null) {
                GameObject obj = new GameObject(SDKGameobjectName);
                mInstance = obj.AddComponent<ChannelSDKAdapter_OPPO>();
                UnityEngine.Object.DontDestroyOnLoad(obj);
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Empty override: no player data reaches the SDK for this channel.
    /// </summary>
    public override void SetPlayerData(GamePlayer player, SetPlayerDataScene scene) {
    }

    public override void LoginResult(SDKTypeEvent evt) {
        if (GameSDKBridge.Instance.IsLoginFailAndShow(evt) == false) {
            return;
        }
        channelUserId = evt.evtData.GetDataString("channeluserid");
        token = evt.evtData.GetDataString("token");
        UIRootMgr.Instance.IsLoading = true;
    }


  
}
