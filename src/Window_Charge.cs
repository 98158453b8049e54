using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 充值页签（WindowBig_Charge 的子窗口）：充值档位列表和首充入口；点击档位选择支付方式（Window_AndroidPay），由 PurchaseMgr 购买
/// </summary>
public class Window_Charge : WindowBase
{
    public class ViewObj
    {
        public Transform RootItem;
        public GameObject Part_ItemCharge;
        public TextButton TBtnFirstCharge;

        public ViewObj(UIViewBase view)
        {
            RootItem = view.GetCommon<Transform>("RootItem");
            Part_ItemCharge = view.GetCommon<GameObject>("Part_ItemCharge");
            TBtnFirstCharge = view.GetCommon<TextButton>("TBtnFirstCharge");
        }
    }

    public class ChargeItemObj : SmallViewObj
    {
        public Image Icon;
        public Text TextName;
        public Text TextDiamond;
        public Text TextDiamondAdd;
        public TextButton TBtnBuy;

        public override void Init(UIViewBase view)
        {
            // An item that is already bound is skipped, so calling Init again on a reused item
            // keeps its widgets.
            if (View != null)
                return;
            base.Init(view);
            Icon = view.GetCommon<Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
            TextDiamond = view.GetCommon<Text>("TextDiamond");
            TextDiamondAdd = view.GetCommon<Text>("TextDiamondAdd");
            TBtnBuy = view.GetCommon<TextButton>("TBtnBuy");
        }
    }

    private ViewObj mViewObj;
    private List<ChargeItemObj> mChargeObjs = new List<ChargeItemObj>();

    public Window_Charge() { }

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            // Widgets are looked up on the first open only. Later opens reuse them.
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        // Called after OpenWin, so the list is rebuilt from current data on every open.
        Init();
    }

    /// <summary>
    /// 刷新档位和首充入口（领取首充奖励后 Window_FirstCharge 也会调用）
    /// </summary>
    public void Init()
    {
        // 没有普通档位时取到 null
        List<CRecharge> recharges = CRecharge.RechargeFetcher.GetCRechargesByNoCopy() ?? new List<CRecharge>();
        // Exactly one item per recharge entry; with no entries the list is empty.
        mChargeObjs = TAppUtility.Instance.AddViewInstantiate(mChargeObjs, mViewObj.Part_ItemCharge, mViewObj.RootItem, recharges.Count, true);
        for (int i = 0; i < recharges.Count; i++)
        {
            CRecharge recharge = recharges[i];
            ChargeItemObj obj = mChargeObjs[i];
            obj.Icon.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite(recharge.Icon);
            obj.TextName.text = LangMgr.GetText(recharge.Name);
            obj.TextDiamond.text = LangMgr.GetTextFormat("{0}钻石", recharge.Diamond);
            // The bonus line stays blank when DiamondAdd is 0 or less.
            obj.TextDiamondAdd.text = recharge.DiamondAdd > 0 ? LangMgr.GetTextFormat("加送{0}钻石", recharge.DiamondAdd) : string.Empty;
            obj.TBtnBuy.TextBtn.text = LangMgr.GetTextFormat("￥{0}", recharge.Price);
            // Copied to locals so each button's handler keeps its own entry's id and product.
            int rechargeId = recharge.Idx;
            string productId = recharge.ProductID;
            obj.TBtnBuy.SetOnAduioClick(() => { BtnEvt_Buy(rechargeId, productId); });
        }

        // 首充状态：0 未充值，1 可领取，2 已领取
        int firstChargeState = PlayerPrefsBridge.Instance.PlayerData.FirstChargeState;
        mViewObj.TBtnFirstCharge.TextBtn.text = firstChargeState == 1 ? LangMgr.GetText("领取首充奖励") : LangMgr.GetText("首充奖励");
        // Hidden only after the reward has been claimed (state 2). States 0 and 1 both show the
        // entry.
        mViewObj.TBtnFirstCharge.gameObject.SetActive(firstChargeState != 2);
        mViewObj.TBtnFirstCharge.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_FirstCharge>(WinName.Window_FirstCharge, CloseUIEvent.None).OpenWindow();
        });
    }

    private void BtnEvt_Buy(int rechargeId, string productId)
    {
        // 选择支付宝/微信，关闭选择窗口时重新显示加钻石按钮
        LobbySceneMainUIMgr.Instance.SetButtonAddDiamond(false);
        UIRootMgr.Instance.OpenWindow<Window_AndroidPay>(WinName.Window_AndroidPay, CloseUIEvent.None).OpenWindow(rechargeId, productId);
    }
}
