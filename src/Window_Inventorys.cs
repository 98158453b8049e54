/*
 * Drives a three-tab inventory window (spell books, food, decorations) built on two sub-panels:
 * one lists the items of the selected tab and one shows a chosen item's details. OpenWindow builds
 * the view once, opens the window, creates each sub-panel on first use and then runs Init, which
 * wires the buttons and opens the spell book tab. A tab change stores the current ItemType,
 * highlights its button and hands that type's list from PlayerPrefsBridge to the list panel. A
 * decoration snapshot event and the public FreshInventory both redraw the current tab without a
 * reset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Window_Inventorys : WindowBase
{
    public class ViewObj
    {
        public TextureButton BtnSpellBook;
        public TextureButton BtnFood;
        public TextureButton BtnDecorate;
        public GameObject PanelItemInfo;
        public GameObject PanelInventory;
        public Button BtnBack;
        public List<TextureButton> TextBtnList = new List<TextureButton>();

        public ViewObj(UIViewBase view)
        {
            BtnSpellBook = view.GetCommon<TextureButton>("BtnSpellBook");
            BtnFood = view.GetCommon<TextureButton>("BtnFood");
            BtnDecorate = view.GetCommon<TextureButton>("BtnDecorate");
            PanelItemInfo = view.GetCommon<GameObject>("PanelItemInfo");
            PanelInventory = view.GetCommon<GameObject>("PanelInventory");
            BtnBack = view.GetCommon<Button>("BtnBack");
            // Buttons are added in enum order, so an ItemType cast to int is the index of its tab
            // button in this list.
            TextBtnList.Add(BtnSpellBook);
            TextBtnList.Add(BtnFood);
            TextBtnList.Add(BtnDecorate);
        }

        public void SelectTabBtn(ItemType child)
        {
            TAppUtility.Instance.SelectTabBtn(TextBtnList, (int)child);
        }
    }

    private ViewObj mViewObj = null;
    private ItemType mItemType;
    Panel_InventoryItemInfo mPanelItemInfo = null;
    Panel_Inventorys mPanelInventory = null;
    public enum ItemType
    {
        SpellBook = 0,
        Food = 1,
        Decorate = 2,
    }


    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        // The window is opened after the view exists and before the sub-panels open, each of which
        // is given this window.
        OpenWin();
        if (mPanelItemInfo == null)
        {
            mPanelItemInfo = AddSubPanel<Panel_InventoryItemInfo>(mViewObj.PanelItemInfo);
        }
        mPanelItemInfo.OpenPanel(this);

        if (mPanelInventory == null)
        {
            mPanelInventory = AddSubPanel<Panel_Inventorys>(mViewObj.PanelInventory);
        }
        mPanelInventory.OpenPanel(this);

        Init();
    }

    public override void FreshConstText()
    {
        mViewObj.BtnFood.TextDisable.text = LangMgr.GetText("食物");
        mViewObj.BtnFood.TextEnable.text = LangMgr.GetText("食物");
        mViewObj.BtnDecorate.TextDisable.text = LangMgr.GetText("装饰物");
        mViewObj.BtnDecorate.TextEnable.text = LangMgr.GetText("装饰物");
        mViewObj.BtnSpellBook.TextDisable.text = LangMgr.GetText("技能书");
        mViewObj.BtnSpellBook.TextEnable.text = LangMgr.GetText("技能书");
        base.FreshConstText();
    }

    void Init()
    {
        mViewObj.BtnSpellBook.SetOnAduioClick(() => BtnEvt_OpenChildInventory(Window_Inventorys.ItemType.SpellBook));
        mViewObj.BtnFood.SetOnAduioClick(() => BtnEvt_OpenChildInventory(Window_Inventorys.ItemType.Food));
        mViewObj.BtnDecorate.SetOnAduioClick(() => BtnEvt_OpenChildInventory(Window_Inventorys.ItemType.Decorate));
        mViewObj.BtnBack.SetOnAduioClick(CloseWin);

        // Each open starts on the spell book tab with a reset. The snapshot handler later redraws
        // whichever tab is current at that time and keeps its state.
        BtnEvt_OpenChildInventory(ItemType.SpellBook);
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotDecorate, () =>
        {
            FreshInventory(mItemType, false);
        });
    }

    public void CloseWin()
    {
        CloseWindow();
        LobbySceneMainUIMgr.Instance.TurnToMainLobby();
    }

    public void BtnEvt_OpenChildInventory(ItemType toTab,bool needReset = true)
    {
        // Stored first so that later InitItemInfo calls and snapshot redraws use this tab.
        mItemType = toTab;
        mViewObj.SelectTabBtn(toTab);
        FreshInventory(toTab, needReset);
    }

    void FreshInventory(ItemType toTab, bool needReset)
    {
        // Starts empty, so a type with no branch hands the panel an empty list. The lists returned
        // by the getters are passed on as they are.
        List<DescObject> list =new List<DescObject>();
        if (toTab == ItemType.Food)
        {
            list = PlayerPrefsBridge.Instance.GetFoodBaseListNoCopy();
        }
        else if(toTab == ItemType.SpellBook)
        {
            list = PlayerPrefsBridge.Instance.GetSpellBookBaseListNoCopy();
        }
        else if (toTab == ItemType.Decorate)
        {
            list = PlayerPrefsBridge.Instance.GetDecorateBaseListNoCopy();
        }
        mPanelInventory.InitInventory(list, toTab, needReset);
    }

    public void InitItemInfo(DescObject item)
    {
        // A null item is ignored, leaving the detail panel as it was.
        if (item != null)
        {
            mPanelItemInfo.InitItem(mItemType, item);
        }
    }

    /// <summary>
    /// Redraws the current tab without a reset, for callers outside this class.
    /// </summary>
    public void FreshInventory()
    {
        BtnEvt_OpenChildInventory(mItemType, false);
    }
}
