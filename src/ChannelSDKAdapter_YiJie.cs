/*
 * Forwards init, login, logout, exit, role data and purchases to APaymentHelperDemo, building the
 * key/value data the helper takes. LoginResult accepts a login only while Window_PlatformLogin is
 * open; otherwise it treats the event as an account switch. For packages whose name ends in
 * ".baidu", it keeps that event in mSwitchLoginEvent and logs out of the game, and
 * WhenOpenLoginWindow replays it after reopening the login windows; other packages log out of the
 * SDK.
 */
using System;
using UnityEngine;

public class ChannelSDKAdapter_YiJie : ChannelSDKAdapterBase
{
    /// <summary>
    /// Set on the first Instance read; the GameObject survives scene loads through
    /// DontDestroyOnLoad.
    /// </summary>
    private static ChannelSDKAdapter_YiJie mInstance;

    public static ChannelSDKAdapter_YiJie Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject obj = new GameObject(SDKGameobjectName);
                mInstance = obj.AddComponent<ChannelSDKAdapter_YiJie>();
                UnityEngine.Object.DontDestroyOnLoad(obj);
                // Reading the helper's Instance makes its getter run when the adapter is first
                // created; the local is not used.
                APaymentHelperDemo helper = APaymentHelperDemo.Instance;
            }
            return mInstance;
        }
    }

    public override void AddEventDelegate(SDKEventType eventType, Action<SDKTypeEvent> deleg)
    {
        APaymentHelperDemo.Instance.AddEventDelegate(eventType, deleg);
    }

    public override void Init()
    {
        APaymentHelperDemo.Instance.Init();
    }
    public override void Login(string loginType)
    {
        APaymentHelperDemo.Instance.Login(loginType);
    }

    public override void Logout()
    {
        APaymentHelperDemo.Instance.Logout();
    }

    public override void SetPlayerData(GamePlayer player, SetPlayerDataScene scene)
    {
        SDKTypeData data = new SDKTypeData();
        data.SetData("roleId", player.PlayerIdx.ToString());
        data.SetData("roleName", player.Name == null ? "未知" : player.Name);
        data.SetData("roleLevel", 1);
        data.SetData("zoneId", ServerAreaInfo.TryGetCurServerIdx());
        data.SetData("zoneName", ServerAreaInfo.TryGetCurServerName());
        data.SetData("balance", "0");
        data.SetData("vip", "1");
        data.SetData("partyName", "无帮派");
        // Integer division by 1000, e.g. a BirthTime of 1600000000123 is sent as "1600000000".
        data.SetData("roleCTime", (player.BirthTime / 1000).ToString());

        //如果有关Role属性的发生了变化需要了主动上报对应的值发生变化的时间。若没有传-1
        if (scene == SetPlayerDataScene.LevelUp)
        {
            data.SetData("roleLevelMTime", (AppTimer.CurTimeStampMsSecond / 1000).ToString());
        }
        else
        {
            data.SetData("roleLevelMTime", "-1");
        }
        APaymentHelperDemo.Instance.SetPlayerData(data, scene);
    }

    public override void Exit()
    {
        APaymentHelperDemo.Instance.Exit();
    }

    public override void BuyProduct(SDKPayData payData)
    {
        CRecharge recharge = CRecharge.RechargeFetcher.GetCRechargeByNoCopy(payData.ProductId);

        SDKTypeData data = new SDKTypeData();
        data.SetData("price", payData.Price);
        data.SetData("productCount", 1);
        data.SetData("productName", payData.ProductName);
        data.SetData("attach", payData.OrderInfo);
        data.SetData("callbackUrl", payData.CallbackUrl);
        APaymentHelperDemo.Instance.BuyProduct(data);
    }

    public override void WhenOpenLoginWindow()
    {
        Window_Login window = UIRootMgr.Instance.OpenWindow<Window_Login>(WinName.Window_Login, CloseUIEvent.CloseAll);
        window.OpenWindow();
        window.WaitSDKLoginResult();
        Window_PlatformLogin windowPL = UIRootMgr.Instance.OpenWindow<Window_PlatformLogin>(WinName.Window_PlatformLogin, CloseUIEvent.None);

        // A pending switch on a ".baidu" package turns off CanAutoLogin before the window opens;
        // the stored event is replayed below instead.
        if (JavaHelper.Instance.GetPackageName().EndsWith(".baidu") && mSwitchLoginEvent != null)
        {
            Window_PlatformLogin.CanAutoLogin = false;
        }
        windowPL.OpenWindow();

        if (JavaHelper.Instance.GetPackageName().EndsWith(".baidu") && mSwitchLoginEvent != null)
        {
            // Window_PlatformLogin is open now, so LoginResult takes the accepting path, clears
            // mSwitchLoginEvent and records the user id.
            LoginResult(mSwitchLoginEvent);
        }
    }

    private SDKTypeEvent mSwitchLoginEvent;
    /// <summary>
    /// Channel user id of the last accepted login, compared when a ".baidu" package reports a login
    /// outside the login window.
    /// </summary>
    private string mLastUserId = string.Empty;
    public override void LoginResult(SDKTypeEvent evt)
    {
        if (GameSDKBridge.Instance.IsLoginFailAndShow(evt) == false)
        {
            return;
        }

        // The as cast gives null if userinfo is not an SFJSONObject, and the next line then
        // throws.
        SFJSONObject userInfoObj = evt.evtData.GetDataObj("userinfo") as SFJSONObject;
        string userId = (string)userInfoObj.get("channeluserid");
        //游戏当前没有打开登录窗口的时候，想要切换账号  百度的话需要处理登录窗口关闭，登录窗口打开的操作
        if (UIRootMgr.Instance.GetOpenListWindow(WinName.Window_PlatformLogin) == null)
        {
            if (JavaHelper.Instance.GetPackageName().EndsWith(".baidu"))
            {
                // Example: mLastUserId is "A"; a report for "A" is dropped, while "B" is stored
                // and the game is logged out.
                if (mLastUserId == userId)
                {
                    return;
                }
                mSwitchLoginEvent = evt;
                GameClient.Instance.LoginOutGame();
            }
            else
            {
                GameSDKBridge.Instance.SDKLogout(true);
            }
            return;
        }
        mSwitchLoginEvent = null;
        mLastUserId = userId;
        long uId = long.Parse((string)userInfoObj.get("id"));
        string channelId = (string)userInfoObj.get("channelid");
        string username = (string)userInfoObj.get("username");
        string token = (string)userInfoObj.get("token");
        string productCode = (string)userInfoObj.get("productcode");

        UIRootMgr.Instance.IsLoading = true;
    }

    public override void PayResult(SDKTypeEvent evt)
    {
        SDKTypeData data = evt.evtData;
        string result = data.GetDataString("result");
        // Only the exact string "success" counts; any other value, including null, shows the
        // cancel message with that value.
        if (result == "success")
        {
            UIRootMgr.Instance.Window_UpTips.InitTips(LangMgr.GetByCnText("充值成功"), Color.green, true);
        }
        else
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetTextFormat("支付被取消:{0}", result), Color.black);
        }
    }
}
