/*
 * Shows an information window about ways to get stronger. It fills the title, the failure reason
 * and four tip texts from localized strings and description keys. It also binds buttons that close
 * the window or jump to other screens. OpenWindow creates the view lookup before Init, and Init
 * binds every button again each time the window opens.
 */
using UnityEngine.UI;

public class Window_AdvanceScheme : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;
        public Text TextFailedTips;
        public Text TextTitle;
        public TextButton BtnOk;
        public Image Icon0;
        public Text TextTips0;
        public TextButton Btn0;
        public Image Icon1;
        public Text TextTips1;
        public TextButton Btn1;
        public Image Icon2;
        public Text TextTips2;
        public Image Icon3;
        public Text TextTips3;

        /// <summary>
        /// Looks up the named child widgets of the window's view.
        /// </summary>
        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null) return;
            BtnMask = view.GetCommon<Button>("BtnMask");
            TextFailedTips = view.GetCommon<Text>("TextFailedTips");
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            Icon0 = view.GetCommon<Image>("Icon0");
            TextTips0 = view.GetCommon<Text>("TextTips0");
            Btn0 = view.GetCommon<TextButton>("Btn0");
            Icon1 = view.GetCommon<Image>("Icon1");
            TextTips1 = view.GetCommon<Text>("TextTips1");
            Btn1 = view.GetCommon<TextButton>("Btn1");
            Icon2 = view.GetCommon<Image>("Icon2");
            TextTips2 = view.GetCommon<Text>("TextTips2");
            Icon3 = view.GetCommon<Image>("Icon3");
            TextTips3 = view.GetCommon<Text>("TextTips3");
        }
    }

    private ViewObj mViewObj;

    public void OpenWindow()
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(mViewBase);
        OpenWin();
        Init();
    }


    private void Init()
    {
        // The OK button and the background mask both close the window with CloseActionType.None.
        UIExtend.SetOnAduioClick(mViewObj.BtnOk, () => { CloseWindow(CloseActionType.None); });
        UIExtend.SetOnClick(mViewObj.BtnMask, () => CloseWindow(CloseActionType.None));

        mViewObj.TextTitle.text = LangMgr.GetText("提升途径");
        mViewObj.TextFailedTips.text = LangMgr.GetText("失败原因：己方全体阵亡或最大回合数内未击败对方");
        mViewObj.TextTips0.text = CLobbyDialogue.GetDescStr("desc_advance_tips_0");
        mViewObj.TextTips1.text = CLobbyDialogue.GetDescStr("desc_advance_tips_1");
        mViewObj.TextTips2.text = CLobbyDialogue.GetDescStr("desc_advance_tips_2");
        mViewObj.TextTips3.text = CLobbyDialogue.GetDescStr("desc_advance_tips_3");

        // Opens the kitchen through the lobby panel and leaves this window open.
        UIExtend.SetOnAduioClick(mViewObj.Btn0, () =>
        {
            LobbySceneMainUIMgr.Instance.PanelLobby.OpenFoodKitchen();
        });
        UIExtend.SetOnAduioClick(mViewObj.Btn1, () =>
        {
            // This window is closed before the item inventory window is opened and shown.
            CloseWindow(CloseActionType.None);
            UIRootMgr.Instance.OpenWindow<Window_ItemInventorys>(WinName.Window_ItemInventorys).OpenWindow();
        });
    }
}
