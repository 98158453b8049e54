/*
 * Shows a panel where the player picks Alipay or WeChat for an Android purchase, or dismisses it
 * by tapping the mask. OpenWindow builds the ViewObj once from mViewBase, stores the recharge and
 * product ids, opens the window and then wires the buttons in Init. Both pay buttons go through
 * BtnEvt_Buy, which passes the stored ids and the chosen channel to PurchaseMgr and closes the
 * panel. Closing through CloseWin re-enables the lobby's add-diamond button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_AndroidPay : WindowBase
{
    public class ViewObj
    {
        public Transform  Root;                 //根节点
        public Button BtnAndroidPayMask;
        public Button BtnAndroidAliPay;
        public Button BtnAndroidWeChatPay;


        public ViewObj( UIViewBase view)
        {
            Root = view.GetCommon<Transform>("Root");            
            BtnAndroidPayMask = view.GetCommon<Button>("BtnAndroidPayMask");
            BtnAndroidAliPay = view.GetCommon<Button>("BtnAndroidAliPay");
            BtnAndroidWeChatPay = view.GetCommon<Button>("BtnAndroidWeChatPay");            
            
        }
    }

    private ViewObj mViewObj;
    //记住类型专用字段
    private int mRechargeId;
    //记住产品
    private string mProduceID;

    //可以使用初始化的函数来初始化界面中的元素。
    public Window_AndroidPay()
    {
    }

    public void OpenWindow(int rechargeId, string productID)
    {
        // The component lookup happens only on the first open; later opens reuse the same ViewObj.
        if(mViewObj == null)
        {
            //如果为空则创建
            mViewObj = new ViewObj(mViewBase);
        }

        // A later OpenWindow overwrites these; the click handlers read the fields when clicked,
        // not when registered.
        mRechargeId = rechargeId;
        mProduceID = productID;
        OpenWin();
        Init();
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
    }

    public void Init()
    {
        // Tapping the mask closes without buying, taking the same path as after a purchase.
        UIExtend.SetOnAduioClick(mViewObj.BtnAndroidPayMask, CloseWin);//遮罩
        //支付宝按钮
        UIExtend.SetOnAduioClick(mViewObj.BtnAndroidAliPay, delegate ()
        {
            BtnEvt_Buy(PurchaserChannel.AndroidAliPay);
        });

        //微信按钮
        UIExtend.SetOnAduioClick(mViewObj.BtnAndroidWeChatPay, delegate ()
        {
            BtnEvt_Buy(PurchaserChannel.AndroidWeChatPay);
        });
        

    }
    //购买按钮
    public void BtnEvt_Buy(PurchaserChannel channel)
    {
        // The purchase request is sent first, and the panel closes straight away without waiting
        // for its result.
        PurchaseMgr.Instance.PurcharseAndroid(mRechargeId, mProduceID, channel);//参数：充值窗口索引、确认购买的产品
        CloseWin();
    }

    //关闭窗口
    public void CloseWin()
    {
        //按钮出现
        LobbySceneMainUIMgr.Instance.SetButtonAddDiamond(true);
        CloseWindow(CloseActionType.None);//关闭窗口
    }
}
