/*
 * Android payment flow. BuyProduct checks the recharge config and asks the game server to create a
 * pay order; the S2C_CreatePayOrder handler then passes the returned order info to a Java payment
 * object chosen by channel. The server's S2C_VerifyPayOrder reply reports a successful purchase to
 * PurchaseMgr. InitPurchaser must run first to register both network handlers; AliPay and
 * WeChatPay also build their Java objects lazily. AlipayResult and WeChatResult take a result
 * string and show nothing only for "OK".
 */
using LitJson;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurcharseAndroid : MonoBehaviour
{
    public static bool Sandbox;
    private AndroidJavaObject currentActivity;//当前Activity
    private static string alipayClass = "com.alipay.sdk.pay.demo.MyAliPay";
    private static string wechatClass = "com.sylevia.PocketImmortal.wxapi.MyWeChatPay";
    private static string wechatActivityClass = "net.sourceforge.simcpux.wxapi.WXPayEntryActivity";

    /// <summary>
    /// Static, so shared by all instances and by the static pay methods; null until InitPurchaser
    /// or the first pay call creates it.
    /// </summary>
    private static AndroidJavaObject aliPayObj;//定义支付宝类
    private static AndroidJavaObject weChatPayObj;//定义微信类


    // Android支付类型
    public enum AndroidPayType
    {
        Alipay,     // 阿里支付
        WechatPay,  // 微信支付
    }

    private Action mBuySuccessCallback;
    private string mOrderIdx;

    /// <summary>
    /// 初始化 
    /// </summary>
    public void InitPurchaser(Action<int> initCallback)
    {
        TDebug.Log("InitPurchaser");
        aliPayObj = new AndroidJavaObject(alipayClass);
        weChatPayObj = new AndroidJavaObject(wechatClass);

        // Handlers are bound to this instance's methods, so the order and verify replies come back
        // to this component.
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.CreatePayOrder, S2C_CreatePayOrder);
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.VerifyPayOrder, S2C_VerifyPayOrder);
    }

    /// <summary>
    /// 购买Product
    /// </summary>
    /// <param name="productId"></param>
    public void BuyProduct(int rechargeId, string productId, PurchaserChannel channel, Action successCallback = null)
    {
        CRecharge info = CRecharge.RechargeFetcher.GetCRechargeByNoCopy(rechargeId);
        if (info == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_PEI_ZHI_CUO_WU);
            return;
        }
        else
        {
            if (info.Type == CRecharge.RechargeType.Month)
            {
                {
                    // Example: 10 days left is 864000000 ms, giving dayLeft 10; an expired VIP
                    // gives a negative value that Mathf.Max raises to 0.
                    long leftMs = PlayerPrefsBridge.Instance.PlayerData.VipTime - AppTimer.CurTimeStampMsSecond;
                    int dayLeft = Mathf.Max(0, (int)(leftMs / 86400000L));
                    // Only month cards are limited: more than max_can_buy_vip days left refuses
                    // the purchase with a message.
                    if (dayLeft > GameConstUtils.max_can_buy_vip)
                    {
                        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(CLobbyDialogue.GetDescStr("desc_recharge_month_over"), Color.black);
                        return;
                    }
                }
            }
        }
        
        mBuySuccessCallback = successCallback;
        //发起购买
        TDebug.LogFormat("调用安卓购买{0}   {1}", rechargeId, channel);

        // An empty string fills the last C2S_CreatePayOrder argument, where the YingYongBao
        // adapter passes the server index.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CreatePayOrder(channel, rechargeId, string.Empty), true);
    }

    private void S2C_CreatePayOrder(BinaryReader ios)
    {
        SymmetricPacket.S2C_CreatePayOrder packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_CreatePayOrder>(SymmetricEnum.CreatePayOrder, ios);
        TDebug.Log("收到S2C_CreatePayOrder:" + packet.OrderIdx + "|" + packet.OrderInfo);

        mOrderIdx = packet.OrderIdx;
        UIRootMgr.Instance.IsLoading = false;
        // Only AndroidAliPay goes to AliPay; every other channel is sent to WeChatPay.
        if (packet.Channel == PurchaserChannel.AndroidAliPay)
        {
            AliPay(packet.OrderInfo);
        }
        else
        {
            WeChatPay(packet.OrderInfo);
        }
    }
    public void TestCreatePayOrder(SymmetricPacket.S2C_CreatePayOrder msg)
    {
        AliPay(msg.OrderInfo);
    }
    private void S2C_VerifyPayOrder(BinaryReader ios)
    {
        if (UIRootMgr.Instance != null)
        {
            UIRootMgr.Instance.IsLoading = false;
        }
        SymmetricPacket.S2C_VerifyPayOrder packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_VerifyPayOrder>(SymmetricEnum.VerifyPayOrder, ios);
        TDebug.LogFormat("收到自身服务器购买返回 ,success:{0}", packet.IsSuccess);
        if (packet.IsSuccess)
        {
            // A failed verification only clears the loading state; no message is shown.
            PurchaseMgr.Instance.BuySuccess(packet.ProductId);
        }
    }

    #region 支付宝
    /// <summary>
    /// 支付宝付款
    /// </summary>
    public void AlipayResult(string result)
    {
        TDebug.LogFormat("BuyProduct{0}", result);
        // "OK" shows nothing here; purchases are reported to PurchaseMgr only in
        // S2C_VerifyPayOrder.
        if (result == "OK")
        {
        }
        else
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(CLobbyDialogue.GetDescStr("desc_recharge_fail") + result, Color.black);
        }
    }

    /// <summary>
    ///打印出支付宝的log信息
    /// </summary>
    /// <param name="result"></param>
    public void AlipayResultLog(string result)
    {
        TDebug.LogFormat("BuyProductLog{0}", result);
    }

    /// <summary>
    /// 支付宝充值
    /// </summary>
    /// <param name="orderInfo">包含商品序列号，价格等信息</param>
    public static void AliPay(string orderInfo)
    {
        // Lazy creation lets AliPay run without InitPurchaser, as TestCreatePayOrder does.
        if (aliPayObj == null)
        {
            aliPayObj = new AndroidJavaObject(alipayClass);
        }
        aliPayObj.Call("Pay", orderInfo);
    }
    public static void SetSandbox()
    {
        // Needs aliPayObj to exist; calling this before InitPurchaser or AliPay throws a
        // NullReferenceException.
        aliPayObj.Call("SetSandbox");
    }
    #endregion

    #region 微信
    public static void WeChatPay(string orderInfo) {
        if (weChatPayObj == null) {
            weChatPayObj = new AndroidJavaObject(wechatClass);
        }
        weChatPayObj.Call("weChatPay", orderInfo);
        TDebug.Log("微信");
    }

    public static void WeChatPayActivity(string orderInfo)
    {
        if (weChatPayObj == null)
        {
            weChatPayObj = new AndroidJavaObject(wechatClass);
        }
        // Same lazily created object as WeChatPay, but it calls the Java method createActivity
        // instead of weChatPay.
        weChatPayObj.Call("createActivity", orderInfo);
        TDebug.Log("微信WeChatPayActivity");
    }
    public static void NewWeChat()
    {
        // Always replaces the current object, unlike the lazy creation in the pay methods.
        weChatPayObj = new AndroidJavaObject(wechatClass);
    }
    public void WeChatResult(string result) {
        TDebug.LogFormat("BuyProduct{0}", result);
        if (result == "OK") {
        }
        else {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(CLobbyDialogue.GetDescStr("desc_recharge_fail") + result, Color.black);
        }
    }

    public void WeChatResultLog(string result) {
        TDebug.LogFormat("BuyProductLog{0}", result);
    }
    #endregion
}
