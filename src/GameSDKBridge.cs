/*
 * Routes login, logout, payment and exit requests to one channel SDK adapter chosen from
 * AppSetting.ChannelGroup, so callers need not check the channel themselves. Init picks the
 * adapter and registers LoginResult, PayResult, LogoutResult and ExitResult for its events. The
 * adapter later reports back through those handlers, which forward to it or act on the UI and game
 * client. With channel group None there is no adapter, and login, logout and exit use the game's
 * own windows. Init must run first; until then, adapter calls log an error through
 * IsChannelAdapterNull and return.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏SDK切换中心
/// 防止每个UI都要检查渠道细分， 统一由GameSdkBridge进行控制
/// </summary>
public class GameSDKBridge : MonoBehaviour
{
    /// <summary>
    /// Created lazily, as a component on AppBridge's game object, the first time it is read.
    /// </summary>
    public static GameSDKBridge Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = AppBridge.Instance.gameObject.AddComponent<GameSDKBridge>();
            }
            return mInstance;
        }
    }

    private static GameSDKBridge mInstance;
    private ChannelSDKAdapterBase mCurChannelSDKAdapter;
    private bool mIsInited;
    /// <summary>
    /// SDKLogout sets this, and LogoutResult reads it later when the adapter's logout event
    /// arrives.
    /// </summary>
    private bool mPullAppinfoForce = true;
    public void Init()
    {
        TDebug.LogFormat("*****************Step2=> Init ***************  channelGroup:{0},channel:{1},isInited:{2}", AppSetting.ChannelGroup, AppSetting.Channel, mIsInited);
        // With group None, Init returns before setting mIsInited, so the adapter stays null and
        // later calls take the no-channel paths.
        if (mIsInited || AppSetting.ChannelGroup == ChannelGroupType.None)
        {
            return;
        }

        switch (AppSetting.ChannelGroup)
        {
            case ChannelGroupType.YiJie:
                mCurChannelSDKAdapter = ChannelSDKAdapter_OPPO.Instance;
                break;
            case ChannelGroupType.YingYongBao:
                mCurChannelSDKAdapter = ChannelSDKAdapter_YingYongBao.Instance;
                break;
            case ChannelGroupType.OPPO:
                mCurChannelSDKAdapter = ChannelSDKAdapter_YiJie.Instance;
                break;
            // An unhandled group leaves the adapter null, but mIsInited is still set below, so
            // Init does not run again.
            default:
                TDebug.LogErrorFormat("此渠道没有处理:{0}", AppSetting.ChannelGroup);
                break;
        }

        if (mCurChannelSDKAdapter != null)
        {
            // The adapter is initialised before the event handlers are attached.
            mCurChannelSDKAdapter.Init();
            mCurChannelSDKAdapter.AddEventDelegate(SDKEventType.EVENT_LOGIN_RESULT, LoginResult);
            mCurChannelSDKAdapter.AddEventDelegate(SDKEventType.EVENT_PAY_RESULT, PayResult);
            mCurChannelSDKAdapter.AddEventDelegate(SDKEventType.EVENT_LOGOUT, LogoutResult);
            mCurChannelSDKAdapter.AddEventDelegate(SDKEventType.EVENT_CANCEL_EXIT_GAME, ExitResult);
        }
        mIsInited = true;

    }


    /// <summary>
    /// 打开登录界面
    /// 用于判断是否提前登录登录游戏
    /// </summary>
    public void OpenLoginWindow()
    {
        if (mCurChannelSDKAdapter == null)
        {
            // Without an adapter, the built-in login window opens and all other windows close.
            // Otherwise the adapter decides what to show.
            var evt = UIRootMgr.Instance.OpenWindow<Window_Login>(WinName.Window_Login, CloseUIEvent.CloseAll);
            evt.OpenWindow();
        }
        else
        {
            mCurChannelSDKAdapter.WhenOpenLoginWindow();
        }
    }

    public void Login(string loginType = "")
    {
        var channelLogin = AppSetting.GetLoginChannel();
        TDebug.Log("*****************Step2=> Login **********************" + loginType );
        if (IsChannelAdapterNull("Login"))
        {
            return;
        }
        mCurChannelSDKAdapter.Login(loginType);
    }

    public void LoginResult(SDKTypeEvent evt)
    {
        if (IsChannelAdapterNull("LoginResult"))
        {
            return;
        }
        SDKTypeData data = evt.evtData;
        mCurChannelSDKAdapter.LoginResult(evt);
    }

    /// <summary>
    /// 登录失败时
    /// </summary>
    public bool IsLoginFailAndShow(SDKTypeEvent evt)
    {
        // Returns false on failure and true on success. Any result other than exactly "success",
        // including a missing one, counts as failure: it clears the loading state and shows the
        // detail as a red tip.
        string result = evt.evtData.GetDataString("result");

        if (result != "success") //登录失败，返回登录界面
        {
            string detail = evt.evtData.GetDataString("detail");
            UIRootMgr.Instance.IsLoading = false;
            UIRootMgr.Instance.Window_UpTips.InitTips(LangMgr.GetTextFormat("登录失败:{0}", detail), Color.red, true);
            return false;
        }
        return true;
    }

    public void SetPlayerData(GamePlayer player, SetPlayerDataScene scene)
    {
        TDebug.Log("*****************Step3=> SetPlayerData **********************" + scene);
        // Player data goes to the channel only in the Android environment.
        if (PlatformUtils.EnviormentTy != EnviormentType.Android || IsChannelAdapterNull("SetPlayerData"))
        {
            return;
        }
        mCurChannelSDKAdapter.SetPlayerData(player, scene);
    }

    public void SDKLogout(bool pullAppinfoForce= true)
    {
        mPullAppinfoForce = pullAppinfoForce;
        TDebug.Log("*****************Step4=> SDKLogout **********************" + pullAppinfoForce);

        // For group None, true logs out of the game fully, and false reconnects to the passport
        // and reopens the login window only if it is already open. Other groups hand logout to the
        // adapter and continue in LogoutResult.
        if (AppSetting.ChannelGroup == ChannelGroupType.None)
        {
            if (pullAppinfoForce)
            {
                GameClient.Instance.LoginOutGame();
            }
            else
            {
                GameClient.Instance.ConnectPassport();
                var win = UIRootMgr.Instance.GetOpenWindow<Window_Login>(WinName.Window_Login);
                if (win != null)
                {
                    win.OpenWindow();
                }
            }
        }
        else
        {
            mCurChannelSDKAdapter.Logout();
        }
    }

    
    public void LogoutResult(SDKTypeEvent evt)
    {
        TDebug.Log("*****************LogoutResult **********************");
        if (AppSetting.ChannelGroup != ChannelGroupType.None)
        {
            // Clears the stored login type before choosing where to go next.
            PlayerPrefs.SetString("YingYongBaoLoginType", string.Empty);
            // A non-forced logout while the login window is open returns to the platform login
            // with auto-login turned off. Every other case falls through to LoginOutGame.
            if (!mPullAppinfoForce && UIRootMgr.Instance.GetOpenListWindow(WinName.Window_Login) != null)
            {
                GameClient.Instance.ConnectPassport();
                Window_PlatformLogin.CanAutoLogin = false;
                UIRootMgr.Instance.IsLoading = false;
                UIRootMgr.Instance.OpenWindow<Window_PlatformLogin>(WinName.Window_PlatformLogin, CloseUIEvent.None).OpenWindow();
                return;
            }
        }
        GameClient.Instance.LoginOutGame();
    }

    public void OpenExitWindow()
    {
        // Toggles the exit window: opens it when absent and closes it when already open.
        if (UIRootMgr.Instance.GetOpenListWindow(WinName.Window_ExitGame) == null)
        {
            UIRootMgr.Instance.OpenWindow<Window_ExitGame>(WinName.Window_ExitGame, CloseUIEvent.None).OpenWindow();
        }
        else
        {
            UIRootMgr.Instance.GetOpenListWindow(WinName.Window_ExitGame).CloseWindow(CloseActionType.None);
        }
    }

    public void SDKExit()
    {
        if (AppSetting.ChannelGroup == ChannelGroupType.None)
        {
            OpenExitWindow();
        }
        else
        {
            mCurChannelSDKAdapter.Exit();
        }
    }

    public void ExitResult(SDKTypeEvent evt)
    {
        if (AppSetting.ChannelGroup != ChannelGroupType.None)
        {
            SDKTypeData data = evt.evtData;
            string result = data.GetDataString("result");
            // Results other than "noProvide" and "exit" are ignored.
            if (result == "noProvide")//没有提供退出游戏返回
            {
                OpenExitWindow();
            }
            else if (result == "exit")//退出游戏结果返回
            {
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// 初始化支付器的xy支付
    /// </summary>
    public void InitPay()
    {
        // The init result is discarded, and nothing here waits on it.
        Action<int> onInitPurchase = (int result) =>
        {
        };
        PurchaseMgr.Instance.InitPurchaser(onInitPurchase);
    }

    /// <summary>
    /// 重新获取登录结果
    /// </summary>
    public void FreshLoginRet()
    {
        // Only the YingYongBao group refreshes login data, and the request goes through
        // ChannelSDKAdapterCommon, not the current adapter.
        if (AppSetting.ChannelGroup == ChannelGroupType.YingYongBao)
        {
            TDebug.Log("应用宝重进游戏或进行支付操作前，重新获取登录信息");
            SDKTypeData typeData = new SDKTypeData();
            typeData.SetDataObj("function", "freshLoginRet");
            ChannelSDKAdapterCommon.Instance.C2J_ExtraFunction(typeData);
        }
    }

    /// <summary>
    /// A static switch shared by all BuyProduct calls. It scales the price and is also passed in
    /// SDKPayData.
    /// </summary>
    public static bool IsRealPrice = true;

    public void BuyProduct(int rechargeId, string productId, int payBalance, string orderInfo, string orderIdx, string notifyUrl)
    {
        TDebug.Log("*****************Step4=> BuyProduct **********************" + productId + "|url:" + notifyUrl);
        if (IsChannelAdapterNull("BuyProduct"))
        {
            return;
        }
        var rechargeInfo = CRecharge.RechargeFetcher.GetCRechargeByNoCopy(rechargeId);
        // A recharge price of 6 becomes 600 when IsRealPrice is true and stays 6 when it is false.
        int actualPrice = rechargeInfo.Price * (IsRealPrice ? 100 : 1);
        SDKPayData payData = new SDKPayData(actualPrice, rechargeInfo.Name, rechargeId, (int)PlayerPrefsBridge.Instance. PlayerData. PlayerIdx,
            ServerAreaInfo.TryGetCurServerIdx(), PlayerPrefsBridge.Instance. PlayerData.Name, ChannelSDKAdapterCommon.channelUserId, rechargeInfo.Name,
            orderInfo, orderIdx, notifyUrl, payBalance, IsRealPrice);
        mCurChannelSDKAdapter.BuyProduct(payData);
    }

    public void PayResult(SDKTypeEvent evt)
    {
        if (IsChannelAdapterNull("PayResult"))
        {
            return;
        }
        // The result is read only for logging; the adapter receives the whole event.
        SDKTypeData data = evt.evtData;
        string result = data.GetDataString("result");
        TDebug.LogFormat("支付结果：{0}", result);
        mCurChannelSDKAdapter.PayResult(evt);
    }

    public bool IsChannelAdapterNull(string function)
    {
        if (mCurChannelSDKAdapter == null)
        {
            TDebug.LogErrorFormat("流程错误,{0}被执行,channel:{1}", function, AppSetting.ChannelGroup);
            return true;
        }
        return false;
    }
}
