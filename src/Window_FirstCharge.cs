/*
 * Shows the first-charge reward popup. Rewards from the first-charge loot id are laid out in a
 * grid, and a single button's label, colours and action follow the player's FirstChargeState.
 * OpenWindow creates the view wrapper once, opens the window and runs Init. Init binds the close
 * handlers, builds the drop items, sets up the button and resizes the background to fit the grid.
 * Claiming sends a request whose registered response handler shows the drops, refreshes this
 * button and any open charge window, then closes this window.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Window_FirstCharge : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;

        public GameObject Part_ItemGoodsDrop;

        public MGridLayoutGroup RootItem;

        public Text TextName;

        public TextButton TBtnOk;

        public GameObject Bg;

        public Button BtnClose;

        public ViewObj(UIViewBase view)
        {
            if (this.BtnMask != null)
            {
                return;
            }
            this.BtnMask = view.GetCommon<Button>("BtnMask");
            this.Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            this.RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            this.TextName = view.GetCommon<Text>("TextName");
            this.TBtnOk = view.GetCommon<TextButton>("TBtnOk");
            this.Bg = view.GetCommon<GameObject>("Bg");
            this.BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }

    private Window_FirstCharge.ViewObj mViewObj;

    /// <summary>
    /// Drop item views kept across opens and handed back to AddDropInstantiate each time.
    /// </summary>
    private List<Part_ItemGoodsDrop> mDropItems = new List<Part_ItemGoodsDrop>();

    public Window_FirstCharge()
    {
    }

    public void OpenWindow()
    {
        if (this.mViewObj == null)
        {
            this.mViewObj = new Window_FirstCharge.ViewObj(this.mViewBase);
        }
        this.OpenWin();
        this.Init();
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
    }

    private void Init()
    {
        this.mViewObj.BtnClose.SetOnAduioClick(delegate
        {
            this.CloseWindow(CloseActionType.None);
        });
        this.mViewObj.BtnMask.SetOnClick(delegate
        {
            this.CloseWindow(CloseActionType.None);
        });
        List<GoodsDrop> goodsDropList = CLoot.GetGoodsDropList(new int[]
        {
            GameConstUtils.id_first_charge_reward
        });
        if (this.mDropItems == null)
        {
            this.mDropItems = new List<Part_ItemGoodsDrop>();
        }
        // The returned list replaces mDropItems, so the next open passes the same item views back
        // in.
        this.mDropItems = TAppUtility.Instance.AddDropInstantiate(this.mDropItems, this.mViewObj.Part_ItemGoodsDrop, this.mViewObj.RootItem, goodsDropList, true);
        this.FreshChargeItem();
        // Runs after the grid is filled so it reads the grid's resulting height.
        this.FreshCanvas();
    }

    /// <summary>
    /// State 0 makes the button close the window, state 1 makes it claim the reward, and state 2
    /// greys it out and disables it; any other value leaves the button as it was.
    /// </summary>
    private void FreshChargeItem()
    {
        int firstChargeState = PlayerPrefsBridge.Instance.PlayerData.FirstChargeState;
        if (firstChargeState == 0)
        {
            this.mViewObj.TBtnOk.TextBtn.text = LangMgr.GetText("前往充值");
            // Re-enabling and the white tint undo the state-2 styling, since the same button
            // object is restyled each time this runs.
            this.mViewObj.TBtnOk.enabled = true;
            this.mViewObj.TBtnOk.GetComponent<Image>().color = Color.white;
            this.mViewObj.TBtnOk.TextBtn.color = TUtility.Color_Btn_Enable;
            this.mViewObj.TBtnOk.SetOnAduioClick(delegate
            {
                this.CloseWindow(CloseActionType.None);
            });
            return;
        }
        if (firstChargeState == 1)
        {
            this.mViewObj.TBtnOk.TextBtn.text = LangMgr.GetText("领取奖励");
            this.mViewObj.TBtnOk.enabled = true;
            this.mViewObj.TBtnOk.GetComponent<Image>().color = Color.white;
            this.mViewObj.TBtnOk.TextBtn.color = TUtility.Color_Btn_Enable;
            this.mViewObj.TBtnOk.SetOnAduioClick(delegate
            {
                this.BtnEvt_GetFirstReward();
            });
            return;
        }
        if (firstChargeState == 2)
        {
            this.mViewObj.TBtnOk.TextBtn.text = LangMgr.GetText("已领取");
            this.mViewObj.TBtnOk.enabled = false;
            this.mViewObj.TBtnOk.GetComponent<Image>().color = TUtility.ConvertColorRGB(169, 169, 169);
            this.mViewObj.TBtnOk.TextBtn.color = TUtility.Color_Text_Disable;
            return;
        }
    }

    /// <summary>
    /// The response handler is registered before the request is sent. When the GetFirstChargeReward
    /// reply arrives, it clears the loading flag and reads the packet's drops. It then rebuilds
    /// this button from the current FirstChargeState, re-inits Window_Charge if that window is
    /// open, and closes.
    /// </summary>
    private void BtnEvt_GetFirstReward()
    {
        this.RegisterNetCodeHandlerSym(SymmetricEnum.GetFirstChargeReward, (BinaryReader ios) => {
            UIRootMgr.Instance.IsLoading = false;
            SymmetricPacket.S2C_GetFirstCharge s2C_GetFirstCharge = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_GetFirstCharge>(SymmetricEnum.GetFirstChargeReward, ios);
            LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(s2C_GetFirstCharge.Drops);
            this.FreshChargeItem();
            Window_Charge openListWindow = UIRootMgr.Instance.GetOpenListWindow<Window_Charge>(WinName.Window_Charge);
            if (openListWindow != null)
            {
                openListWindow.Init();
            }
            this.CloseWindow(CloseActionType.None);
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GetFirstCharge(), true);
    }

    private void FreshCanvas()
    {
        // The width is fixed at 879 and the height is 465 plus the grid's height; for example, a
        // grid 200 high gives a size of 879 by 665.
        this.mViewObj.Bg.GetComponent<RectTransform>().sizeDelta = new Vector2(879f, 465f + this.mViewObj.RootItem.GetComponent<RectTransform>().sizeDelta.y);
    }
}
