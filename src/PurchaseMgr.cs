/*
 * Routes purchases by PlatformUtils.PlatformTy. iOS goes through a PurcharseIOS object kept in a
 * field, and every other platform goes through a PurcharseAndroid component on this object.
 * CurRechargeId records which recharge an Android purchase is for.
 */
using System;
using UnityEngine;

/// <summary>
/// 支付管理: iOS 走 App Store(PurcharseIOS), 其余平台走支付宝/微信(PurcharseAndroid)。
/// 只有服务器的验证回复(S2C_VerifyPayOrder.IsSuccess)才会调到 BuySuccess, 客户端自己不记购买
/// </summary>
public class PurchaseMgr : MonoBehaviour
{
    public static PurchaseMgr Instance;

    private PurcharseIOS mPurcharseIOS;
    private PurcharseAndroid mPurcharseAndroid;

    /// <summary>
    /// 当前正在购买的充值索引
    /// </summary>
    public int CurRechargeId;

    void Awake()
    {
        Instance = this;
    }

    public void InitPurchaser(Action<int> initCallback)
    {
        if (PlatformUtils.PlatformTy == PlatformType.iOS)
        {
            if (mPurcharseIOS == null)
            {
                mPurcharseIOS = new PurcharseIOS();
            }
            // The product id list is looked up by the platform value cast to int.
            mPurcharseIOS.Init(CRecharge.GetProduceIDList((int)PlatformUtils.PlatformTy), initCallback);
        }
        else
        {
            mPurcharseAndroid = UIExtend.CheckAddComponent<PurcharseAndroid>(gameObject);
            mPurcharseAndroid.InitPurchaser(initCallback);
        }
    }

    /// <summary>
    /// 安卓支付: 充值索引、产品、支付渠道(支付宝/微信)
    /// </summary>
    public void PurcharseAndroid(int rechargeId, string productId, PurchaserChannel channel)
    {
        CurRechargeId = rechargeId;
        // The buy call gets the component through CheckAddComponent, not through the
        // mPurcharseAndroid field.
        UIExtend.CheckAddComponent<PurcharseAndroid>(gameObject).BuyProduct(rechargeId, productId, channel);
    }

    /// <summary>
    /// 服务器验证购买成功, 钻石等由服务器推送
    /// </summary>
    public void BuySuccess(string productId)
    {
        TDebug.LogFormat("购买成功:{0}", productId);
        // The text passes through LangMgr, which returns it unchanged.
        UIRootMgr.Instance.Window_UpTips.InitTips(LangMgr.GetByCnText("充值成功"), Color.green, true);
    }
}
