/*
 * Shows the reward screen after a hero's development finishes. OpenWindow builds the cached view
 * wrappers, opens the window, then fills the reward list, the description and the background size.
 * The reward list and the button handlers are rebuilt on every open. An optional close callback is
 * stored per open and consumed by CloseWindow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Window_HeroDevelopFinish : WindowBase
{
    private Window_HeroDevelopFinish.ViewObj mViewObj;

    private List<Part_ItemGoodsDrop> mItemGoodsList = new List<Part_ItemGoodsDrop>();

    public Window_HeroDevelopFinish()
      :  base()
    {
    }

    public void OpenWindow(List<GoodsDrop> drops)
    {
        // The view wrapper is created on the first open and reused, so later opens skip the
        // lookups by name.
        if (this.mViewObj == null)
            this.mViewObj = new Window_HeroDevelopFinish.ViewObj(this.mViewBase);
        // The window is opened before Init, so the content is filled into the opened view.
        this.OpenWin();
        this.Init(drops);
    }

    private System.Action mCloseAction;

    /// <summary>
    /// onClose runs once, when this window closes.
    /// </summary>
    public void OpenWindow(List<GoodsDrop> drops, System.Action onClose)
    {
        this.OpenWindow(drops);
        // This is assigned after opening, so it replaces any callback still pending from an
        // earlier open.
        this.mCloseAction = onClose;
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
        // The field is cleared before the callback runs, so the callback fires once, and a
        // callback that reopens this window with a new callback keeps that new one.
        System.Action onClose = this.mCloseAction;
        this.mCloseAction = null;
        if (onClose != null)
            onClose();
    }

    public override void FreshConstText()
    {
        this.mViewObj.TextName.text = LangMgr.GetText("培养完成");
        this.mViewObj.TextRewardTitle.text = LangMgr.GetText("获得奖励");
        this.mViewObj.BtnOpenHeroInventory.TextBtn.text = LangMgr.GetText("去精英院");
        this.mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        base.FreshConstText();
    }

    private void Init(List<GoodsDrop> drops)
    {
        UnityAction onClose;
        // The close and OK buttons both open the recruit map window with CloseAll instead of only
        // hiding this one.
        onClose = new UnityAction(() => UIRootMgr.Instance.OpenWindow<Window_ChooseRecruitMap>(WinName.Window_ChooseRecruitMap, CloseUIEvent.CloseAll).OpenWindow());
        UIExtend.SetOnAduioClick(this.mViewObj.BtnClose, onClose);
        UIExtend.SetOnAduioClick(this.mViewObj.BtnOk, onClose);
        UIExtend.SetOnAduioClick(this.mViewObj.BtnOpenHeroInventory, new UnityAction(this.BtnEvt_OpenHeroInventory));
        // The returned list replaces the field, so the next open passes the current item instances
        // back in.
        this.mItemGoodsList = TAppUtility.Instance.AddDropInstantiate(this.mItemGoodsList, this.mViewObj.Part_ItemGoodsDrop, this.mViewObj.RootItem, drops, true);
        this.mViewObj.TextDesc.text = CLobbyDialogue.GetDescStr("desc_hero_develop_finish");
        Vector2 preferredSize = this.mViewObj.RootItem.GetComponent<ContentImmediate>().GetPreferredSize();
        // The height grows with the reward rows. For example, items with a preferred height of 200
        // give a size of 879 by 753.
        this.mViewObj.Bg.sizeDelta = new Vector2(879f, 553f + preferredSize.y);
    }

    private void BtnEvt_OpenHeroInventory()
    {
        // The inventory window receives a copy of the developed heroes, not the stored list.
        List<HeroItem> allCopy = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
        UIRootMgr.Instance.OpenWindow<Window_HeroInventory>(WinName.Window_HeroInventory, CloseUIEvent.CloseAll).OpenWindow(allCopy);
    }

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ItemGoodsDrop;
        public RectTransform RootItem;
        public Text TextName;
        public Text TextDesc;
        public Text TextRewardTitle;
        public TextButton BtnOk;
        public RectTransform Bg;
        public Button BtnClose;
        public TextButton BtnOpenHeroInventory;

        public ViewObj(UIViewBase view)
        {
            if (this.BtnMask != null)
                return;
            this.BtnMask = view.GetCommon<Button>("BtnMask");
            this.Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            this.RootItem = view.GetCommon<RectTransform>("RootItem");
            this.TextName = view.GetCommon<Text>("TextName");
            this.TextDesc = view.GetCommon<Text>("TextDesc");
            this.TextRewardTitle = view.GetCommon<Text>("TextRewardTitle");
            this.BtnOk = view.GetCommon<TextButton>("BtnOk");
            this.Bg = view.GetCommon<RectTransform>("Bg");
            this.BtnClose = view.GetCommon<Button>("BtnClose");
            this.BtnOpenHeroInventory = view.GetCommon<TextButton>("BtnOpenHeroInventory");
        }
    }
}
