/*
 * Connects game-side SDK calls to the Android activity through Unity's JNI helpers and routes Java
 * replies back as events. Each outgoing action calls one named method on
 * UnityPlayer.currentActivity with a single string argument, which is either empty, a plain value,
 * or an SDKTypeData JSON object. Replies arrive as JSON text in SDKJavaCallUnity. Its "function"
 * field picks an SDKEventType, and the whole payload is then handed to SendToListener. Init must
 * run before Login, which otherwise only logs, but the other calls do not check that flag.
 */
using System;
using System.Collections;
using UnityEngine;

public class ChannelSDKAdapterCommon : ChannelSDKAdapterBase
{
    public static string platform = string.Empty;

    public static string channelUserId = string.Empty;

    public static string token = string.Empty;

    public static string pfKey = string.Empty;

    public static string pf = string.Empty;

    /// <summary>
    /// Single shared adapter, created on first access to Instance.
    /// </summary>
    protected static ChannelSDKAdapterCommon mInstance;

    /// <summary>
    /// Set only by Init; Login checks it before contacting the SDK.
    /// </summary>
    private bool mIsInited;

    public static ChannelSDKAdapterCommon Instance
    {
        get
        {
            // Lazily builds a GameObject named SDKGameobjectName carrying this component;
            // DontDestroyOnLoad keeps it across scene loads, so later accesses reuse the same one.
            if (mInstance == null)
            {
                GameObject gameObject = new GameObject(SDKGameobjectName);
                ChannelSDKAdapterCommon.mInstance = gameObject.AddComponent<ChannelSDKAdapterCommon>();
                UnityEngine.Object.DontDestroyOnLoad(gameObject);
            }
            return mInstance;
        }
    }

    public override void Init()
    {
        // The flag is set before the Java call, so it stays true even if that call throws.
        mIsInited = true;

        // The using blocks release the JNI class and activity references after each call; every
        // C2J method below repeats this pattern.
        using (AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                androidJavaObject.Call("init", new object[1]
                {
                    string.Empty
                });
            }
        }
    }

    public override void Login(string loginType)
    {
        // Without a prior Init the request is dropped after logging, and nothing is sent to Java.
        if (!mIsInited)
        {
            TDebug.Log("has not self init");
        }
        else
            C2J_Init(loginType);
    }

    public override void SetPlayerData(GamePlayer player, SetPlayerDataScene scene)
    {
        // Builds a JSON object of text values for setUserInfo, e.g.
        // {"zoneId":"3","zoneName":"S3","roleName":"Hero","roleId":"1001","scene":"<enum
        // name>","level":"1"}; level is always sent as "1".
        SDKTypeData varPlayerData = new SDKTypeData();
        varPlayerData.SetData("zoneId", ServerAreaInfo.TryGetCurServerIdx());
        varPlayerData.SetData("zoneName", ServerAreaInfo.TryGetCurServerName());
        varPlayerData.SetData("roleName", player.Name);
        varPlayerData.SetData("roleId", player.PlayerIdx.ToString());
        varPlayerData.SetData("scene", scene.ToString());
        varPlayerData.SetData("level", "1");
        C2J_SetPlayerData(varPlayerData.DataToString());
    }

    public override void Logout()
    {
        C2J_Logout();
    }

    public override void Exit()
    {
        C2J_Exit();
    }

    public override void WhenOpenLoginWindow()
    {
        // Opens the main login window, closing all others, and sets it waiting for the SDK result.
        // It then opens the platform login window on top without closing anything, so both stay
        // open, and that window's OpenWindow may start a login right away.
        Window_Login window_Login = UIRootMgr.Instance.OpenWindow<Window_Login>(WinName.Window_Login, CloseUIEvent.CloseAll);
        window_Login.OpenWindow();
        window_Login.WaitSDKLoginResult();
        Window_PlatformLogin window_PlatformLogin = UIRootMgr.Instance.OpenWindow<Window_PlatformLogin>(WinName.Window_PlatformLogin, CloseUIEvent.None);
        window_PlatformLogin.OpenWindow();
    }

    public override void BuyProduct(SDKPayData payData)
    {
        // Serializes the purchase as a JSON object of text values for the Java pay method; int
        // fields such as Price and RoleId become decimal text, and OrderInfo travels under the key
        // "attach".
        SDKTypeData varPayData = new SDKTypeData();
        CRecharge cRechargeByNoCopy = CRecharge.RechargeFetcher.GetCRechargeByNoCopy(payData.ProductId);
        varPayData.SetData("price", payData.Price);
        varPayData.SetData("productName", payData.ProductName);
        varPayData.SetData("roleId", payData.RoleId);
        varPayData.SetData("roleName", payData.RoleName);
        varPayData.SetData("channelUserName", payData.ChannelUserName);
        varPayData.SetData("productDesc", payData.ProductDesc);
        varPayData.SetData("attach", payData.OrderInfo);
        varPayData.SetData("orderIdx", payData.OrderIdx);
        varPayData.SetData("callbackUrl", payData.CallbackUrl);
        C2J_BuyProduct(varPayData.DataToString());
    }

    public override void LoginResult(SDKTypeEvent evt)
    {
        GameSDKBridge.Instance.IsLoginFailAndShow(evt);
    }

    public override void PayResult(SDKTypeEvent evt)
    {
        SDKTypeData evtData = evt.evtData;
        // A missing result key yields an empty string here.
        string dataString = evtData.GetDataString("result");
        // Only the exact text "success" counts; any other value, including empty, is shown as a
        // cancel message containing that value.
        if (dataString == "success")
        {
            UIRootMgr.Instance.Window_UpTips.InitTips(LangMgr.GetByCnText("充值成功"), Color.green, true);
        }
        else
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetTextFormat("支付被取消:{0}", dataString), Color.black);
        }
    }

    /// <summary>
    /// Despite its name this calls the Java login method, passing the login type through unchanged:
    /// empty for YiJie/OPPO, "qq" or "wx" for YingYongBao from Window_PlatformLogin.
    /// </summary>
    protected void C2J_Init(string loginType)
    {
        TDebug.Log("C2J_Init");
        using (AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                androidJavaObject.Call("login", new object[1]
                {
                    loginType
                });
            }
        }
    }

    public void C2J_SetPlayerData(string playerDataString)
    {
        TDebug.Log("C2J_SetPlayerData");
        using (AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                androidJavaObject.Call("setUserInfo", new object[1]
                {
                    playerDataString
                });
            }
        }
    }

    protected void C2J_BuyProduct(string payInfo)
    {
        TDebug.Log("C2J_BuyProduct");
        using (AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                androidJavaObject.Call("pay", new object[1]
                {
                    payInfo
                });
            }
        }
    }

    protected void C2J_Logout()
    {
        TDebug.Log("C2J_Logout");
        using (AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                androidJavaObject.Call("logout", new object[1]
                {
                    string.Empty
                });
            }
        }
    }

    protected void C2J_Exit()
    {
        TDebug.Log("C2J_Exit");
        using (AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                androidJavaObject.Call("exit", new object[1]
                {
                    string.Empty
                });
            }
        }
    }

    public void C2J_ExtraFunction(SDKTypeData data)
    {
        // Unlike the other C2J calls this one logs nothing and sends caller-built data.
        using (AndroidJavaClass androidJavaClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                androidJavaObject.Call("extraFunction", new object[1]
                {
                    data.DataToString()
                });
            }
        }
    }

    public void SDKJavaCallUnity(string content)
    {
        //解析content里面的数据生成
        TDebug.LogFormat("*************==>SDKJavaCallUnity：{0}", content);
        // The content is parsed once as a Hashtable just to read "function", then again below into
        // SDKTypeData.
        Hashtable root = LitJson.JsonMapper.ToObject<Hashtable>(content);
        if (!root.ContainsKey("function"))
        {
            TDebug.LogErrorFormat("SDKJavaCallUnity错误:{0}", content);
            return;
        }

        // Enum.Parse is case-sensitive and throws if the name is not an SDKEventType member, so an
        // unknown function ends the dispatch with an exception rather than a log.
        object classObj = Enum.Parse(typeof(SDKEventType), root["function"].ToString());
        SDKEventType eventType = (SDKEventType)classObj;

        SDKTypeData data = new SDKTypeData();
        // The event data keeps every key of the reply, including "function" itself.
        data.StringToData(content);

        SendToListener(new SDKTypeEvent(eventType, data));
    }
}
