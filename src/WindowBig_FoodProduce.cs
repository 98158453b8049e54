/*
 * Two-tab food window. OpenWindow builds the view once and opens the window. Init wires the back
 * button to close and the two tabs to OpenChildWindow, then opens the kitchen tab by default.
 * FreshConstText sets both tab labels from the language table. OpenChildWindow highlights the tab
 * and opens the kitchen or food book child window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowBig_FoodProduce : WindowBase
{
    #region View
    public class ViewObj
    {
        public TextureButton BtnTitle0;
        public TextureButton BtnTitle1;
        public Button BtnBack;
        /// <summary>
        /// The order must match the ChildTab values, because SelectTabBtn uses the enum's int value
        /// as the list index.
        /// </summary>
        public List<TextureButton> TextBtnList = new List<TextureButton>();

        public ViewObj(UIViewBase view)
        {
            if (BtnTitle0 != null)
                return;

            BtnTitle0 = view.GetCommon<TextureButton>("BtnTitle0");
            BtnTitle1 = view.GetCommon<TextureButton>("BtnTitle1");
            BtnBack = view.GetCommon<Button>("BtnBack");

            TextBtnList = new List<TextureButton>()
            {
                BtnTitle0,
                BtnTitle1
            };
        }

        public void SelectTabBtn(ChildTab child)
        {
            TAppUtility.Instance.SelectTabBtn(TextBtnList, (int)child);
        }
    }
    #endregion
    private ViewObj mViewObj;

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init();
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        // Each label is set on both the disabled and the enabled text, so it reads the same in
        // either tab state.
        mViewObj.BtnTitle0.TextDisable.text = LangMgr.GetText("厨房");
        mViewObj.BtnTitle0.TextEnable.text = LangMgr.GetText("厨房");
        mViewObj.BtnTitle1.TextDisable.text = LangMgr.GetText("食物图鉴");
        mViewObj.BtnTitle1.TextEnable.text = LangMgr.GetText("食物图鉴");
    }

    private void Init() {
        mViewObj.BtnBack.SetOnAduioClick(() => {
            CloseWindow();
        });

        mViewObj.BtnTitle0.SetOnAduioClick(() => {
            OpenChildWindow(ChildTab.Kitchen);
        });

        mViewObj.BtnTitle1.SetOnAduioClick(() => {
            OpenChildWindow(ChildTab.Book);
        });

        // The kitchen tab opens on every open, so the window does not remember the last tab.
        OpenChildWindow(ChildTab.Kitchen);
    }

    /// <summary>
    /// Kitchen is 0 and Book is 1, matching BtnTitle0 and BtnTitle1 in TextBtnList.
    /// </summary>
    public enum ChildTab {
        Kitchen=0,
        Book,
    }

    public void OpenChildWindow(ChildTab toTab) {
        mViewObj.SelectTabBtn(toTab);

        switch (toTab)
        {
            case ChildTab.Kitchen:
                OpenChildTabWindow<Window_FoodKitchen>(WinName.Window_FoodKitchen).OpenWindow();
                break;
            case ChildTab.Book:
                OpenChildTabWindow<Window_FoodBook>(WinName.Window_FoodBook).OpenWindow();
                break;
            default:
                break;
        }

    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
    }
}
