/*
 * Bilibili channel adapter that keeps the inherited adapter behaviour and overrides login results
 * only to run the shared failure check.
 */
using LitJson;
using System;
using UnityEngine;

public class ChannelSDKAdapter_Bilibili : ChannelSDKAdapterCommon
{
    public new static ChannelSDKAdapterCommon Instance
    {
        get
        {
            // mInstance is not declared here, so it is an inherited static shared with other
            // subclasses; whichever Instance getter runs first fixes the component type.
            if (mInstance == null)
            {
                GameObject obj = new GameObject(SDKGameobjectName);
                mInstance = obj.AddComponent<ChannelSDKAdapter_Bilibili>();
                UnityEngine.Object.DontDestroyOnLoad(obj);
            }
            return mInstance;
        }
    }

    public override void SetPlayerData(GamePlayer player, SetPlayerDataScene scene)
    {
        base.SetPlayerData(player, scene);
    }

    public override void LoginResult(SDKTypeEvent evt)
    {
        if (GameSDKBridge.Instance.IsLoginFailAndShow(evt) == false)
        {
            return;
        }
    }
}
