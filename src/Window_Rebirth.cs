/*
 * Shows the rebirth confirmation window. On each open it registers both reply handlers, blanks the
 * cost and disables the confirm button, then requests the rebirth cost. The cost reply fills in
 * the diamond price and enables the button. Confirming through a message box sends the verify
 * request, and the verify reply opens role creation with all other windows closed.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 轮回：拉取轮回费用（钻石）并确认；服务器验证轮回后重新创建角色
/// </summary>
public class Window_Rebirth : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;
        public Button BtnClose;
        public Text TextTitle;
        public Text TextDesc;
        public Text TextCost;
        public TextButton TBtnRebirth;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TextCost = view.GetCommon<Text>("TextCost");
            TBtnRebirth = view.GetCommon<TextButton>("TBtnRebirth");
        }
    }

    private ViewObj mViewObj;

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        UIExtend.SetOnClick(mViewObj.BtnMask, () => CloseWindow());
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => CloseWindow());
        UIExtend.SetOnAduioClick(mViewObj.TBtnRebirth, BtnEvt_Rebirth);
        // Both handlers are registered before any request is sent, so neither reply can arrive
        // unhandled.
        RegisterNetCodeHandlerSym(SymmetricEnum.PullRebirthInfo, S2C_PullRebirthInfo);
        RegisterNetCodeHandlerSym(SymmetricEnum.VerifyRebirth, S2C_VerifyRebirth);

        // 费用到了才能轮回
        mViewObj.TextCost.text = string.Empty;
        mViewObj.TBtnRebirth.Enabled = false;
        // The request is sent after the button is disabled, so only S2C_PullRebirthInfo can
        // re-enable it.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullRebirthInfo(), true);
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("轮回");
        mViewObj.TextDesc.text = LangMgr.GetText("轮回后将重新创建角色");
        mViewObj.TBtnRebirth.TextBtn.text = LangMgr.GetText("轮回");
        base.FreshConstText();
    }

    private void S2C_PullRebirthInfo(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_PullRebirthInfo>(SymmetricEnum.PullRebirthInfo, ios);
        // PayDiamond is shown as the cost; the client does not check it against the player's
        // balance.
        mViewObj.TextCost.text = LangMgr.GetTextFormat("消耗{0}钻石", msg.PayDiamond);
        mViewObj.TBtnRebirth.Enabled = true;
    }

    private void BtnEvt_Rebirth()
    {
        // The verify request is sent only from the confirm callback; cancelling sends nothing.
        UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetText("确定要轮回吗?"), () =>
        {
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_VerifyRebirth(), true);
        });
    }

    private void S2C_VerifyRebirth(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        // The packet is parsed but its contents are not used; receiving this reply is what moves
        // on to role creation.
        MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_VerifyRebirth>(SymmetricEnum.VerifyRebirth, ios);
        // Opens role creation with all other windows closed, passing true.
        UIRootMgr.Instance.OpenWindow<Window_CreateRole>(WinName.Window_CreateRole, CloseUIEvent.CloseAll).OpenWindow(true);
    }
}
