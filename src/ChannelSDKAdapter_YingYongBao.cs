/*
 * YingYongBao channel adapter that reports role data and purchases to the native side as
 * serialized key/value data through C2J_SetPlayerData and C2J_BuyProduct. LoginResult stores the
 * login credentials in static ChannelSDKAdapterCommon fields. PayResult reads the stored platform
 * to choose the QQ or WX purchase channel when it asks the game server to create a pay order.
 */
using System;
using UnityEngine;

public class ChannelSDKAdapter_YingYongBao : ChannelSDKAdapterCommon
{
    public new static ChannelSDKAdapterCommon Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject obj = new GameObject(SDKGameobjectName);
                mInstance = obj.AddComponent<ChannelSDKAdapter_YingYongBao>();
                UnityEngine.Object.DontDestroyOnLoad(obj);
            }
            return mInstance;
        }
    }

    public override void Login(string loginType)
    {
        // An empty login type clears the loading state instead of starting a login; a null
        // loginType throws here.
        if (loginType.Length <= 0)
        {
            UIRootMgr.Instance.IsLoading = false;
        }
        else {
            base.Login(loginType);
        }
    }

    public override void SetPlayerData(GamePlayer player, SetPlayerDataScene scene)
    {
        SDKTypeData data = new SDKTypeData();
        data.SetData("event_id", 1);
        data.SetData("event_time", (AppTimer.CurTimeStampMsSecond / 1000).ToString());
        data.SetData("appid", "YOUR_YINGYONGBAO_APP_ID");
        // channelUserId is the openid stored by LoginResult, so a login must have succeeded first
        // for it to hold a real value.
        data.SetData("openid", channelUserId);
        data.SetData("zone_id", ServerAreaInfo.TryGetCurServerIdx());
        data.SetData("zone_name", ServerAreaInfo.TryGetCurServerName());//服务器字段
        data.SetData("platform", "1");//平台1 安卓 ；2 IOS；3 wp
        data.SetData("imei", SystemInfo.deviceUniqueIdentifier);
        data.SetData("level ", "1");
        data.SetData("name", player.Name);
        data.SetData("fight_value", "1");
        data.SetData("profession", "无帮派");
        data.SetData("coin_1", player.Diamond.ToString());
        data.SetData("coin_2", player.Diamond.ToString());
        // vip_level is "1" or "0" from IsVip, while both coin fields carry the same Diamond value.
        data.SetData("vip_level", player.IsVip() ? "1" : "0");
        C2J_SetPlayerData(data.DataToString());
    }

    public override void BuyProduct(SDKPayData payData)
    {
        SDKTypeData data = new SDKTypeData();
        CRecharge recharge = CRecharge.RechargeFetcher.GetCRechargeByNoCopy(payData.ProductId);
        // Example: Price 6 and PayBalance 20 give 6*10-20 = 40, sent as "40" only when
        // IsRealPrice; otherwise count is "1".
        int money = recharge.Price * 10 - payData.PayBalance;
        if (payData.IsRealPrice)
        {
            data.SetData("count", money.ToString());
        }
        else
        {
            data.SetData("count", "1");
        }
        data.SetData("zoneId", ServerAreaInfo.TryGetCurServerIdx());
        C2J_BuyProduct(data.DataToString());
    }

    public override void LoginResult(SDKTypeEvent evt)
    {
        if (GameSDKBridge.Instance.IsLoginFailAndShow(evt) == false)
        {
            return;
        }
        string openId = evt.evtData.GetDataString("openid");
        string accessToken = evt.evtData.GetDataString("token");
        string platform = evt.evtData.GetDataString("platform");
        ChannelSDKAdapterCommon.platform = platform;
        ChannelSDKAdapterCommon.channelUserId = openId;
        ChannelSDKAdapterCommon.pfKey = evt.evtData.GetDataString("pfkey");
        ChannelSDKAdapterCommon.pf = evt.evtData.GetDataString("pf");
        // Platform "1" uses payToken as the token; any other value uses the login token.
        if (platform == "1")
        {
            ChannelSDKAdapterCommon.token = evt.evtData.GetDataString("payToken");
        }
        else
        {
            ChannelSDKAdapterCommon.token = accessToken;
        }
        //手Q平台下 LoginManager自动调用Init和Login第一次回调是上次登录返回的结果 可能导致账号异常
        if (UIRootMgr.Instance.GetOpenListWindow(WinName.Window_PlatformLogin) == null)
        {
            TDebug.Log("应用宝下LoginResult不是在登录界面回调，进行了自动验证票据");
            return;
        }
        UIRootMgr.Instance.IsLoading = true;
    }

    public override void PayResult(SDKTypeEvent evt)
    {
        SDKTypeData data = evt.evtData;
        string result = data.GetDataString("result");
        if (result == "success")
        {
            // FreshLoginRet runs before the order request, which carries the current recharge id
            // and the server index as text.
            GameSDKBridge.Instance.FreshLoginRet();
            // platform is the static field set in LoginResult, so "1" picks the QQ channel and
            // anything else, including null, picks WX.
            if (platform == "1")
            {
                GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CreatePayOrder(PurchaserChannel.AndroidYingYongBao_QQ, 
                    PurchaseMgr.Instance.CurRechargeId, ServerAreaInfo.TryGetCurServerIdx().ToString()), true);
            }
            else
            {
                GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CreatePayOrder(PurchaserChannel.AndroidYingYongBao_WX, 
                    PurchaseMgr.Instance.CurRechargeId, ServerAreaInfo.TryGetCurServerIdx().ToString()), true);
            }
        }
        else
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetTextFormat("支付被取消:{0}", result), Color.black);
        }
    }
}
