// Plain stand-in of YiJie's pay helper (APaymentHelperDemo) for the .NET build: no SDK; it answers at once.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 易接(YiJie) SDK 辅助类的替身: 本程序没有易接 SDK, 它不调任何原生接口, 直接回调事件。
/// 它从不登录(登录回复失败), 除非测试设置了 UserInfo(易接的用户信息); 支付回复未支付;
/// 退出回复 "noProvide"(由游戏自己打开退出窗口)。
/// </summary>
public class APaymentHelperDemo : MonoBehaviour
{
    private static APaymentHelperDemo mInstance;

    public static APaymentHelperDemo Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject obj = new GameObject("APaymentHelperDemo");
                mInstance = obj.AddComponent<APaymentHelperDemo>();
                UnityEngine.Object.DontDestroyOnLoad(obj);
            }
            return mInstance;
        }
    }

    /// <summary>
    /// 已登录用户的信息(channeluserid, id, channelid, username, token, productcode), 为空表示未登录
    /// </summary>
    public SFJSONObject UserInfo;

    private Dictionary<SDKEventType, Action<SDKTypeEvent>> mEventDict = new Dictionary<SDKEventType, Action<SDKTypeEvent>>();

    public void AddEventDelegate(SDKEventType eventType, Action<SDKTypeEvent> deleg)
    {
        mEventDict[eventType] = deleg;
    }

    public void Init()
    {
        TDebug.Log("易接 SDK 不在本程序中");
    }

    public void Login(string loginType)
    {
        SDKTypeData data = new SDKTypeData();
        if (UserInfo == null)
        {
            data.SetData("result", "fail");
            data.SetData("detail", "未登录");
        }
        else
        {
            data.SetData("result", "success");
            data.SetDataObj("userinfo", UserInfo);
        }
        SendEvent(SDKEventType.EVENT_LOGIN_RESULT, data);
    }

    public void Logout()
    {
        UserInfo = null;
        SDKTypeData data = new SDKTypeData();
        data.SetData("result", "success");
        SendEvent(SDKEventType.EVENT_LOGOUT, data);
    }

    public void SetPlayerData(SDKTypeData data, SetPlayerDataScene scene)
    {
        TDebug.LogFormat("SetPlayerData {0}:{1}", scene, data.DataToString());
    }

    public void Exit()
    {
        SDKTypeData data = new SDKTypeData();
        data.SetData("result", "noProvide");
        SendEvent(SDKEventType.EVENT_CANCEL_EXIT_GAME, data);
    }

    /// <summary>
    /// The order in data is ignored: no payment is started, and every purchase is answered with the
    /// fail result.
    /// </summary>
    public void BuyProduct(SDKTypeData data)
    {
        SDKTypeData ret = new SDKTypeData();
        ret.SetData("result", "fail");
        SendEvent(SDKEventType.EVENT_PAY_RESULT, ret);
    }

    private void SendEvent(SDKEventType eventType, SDKTypeData data)
    {
        Action<SDKTypeEvent> deleg;
        if (mEventDict.TryGetValue(eventType, out deleg))
        {
            deleg(new SDKTypeEvent(eventType, data));
        }
    }
}
