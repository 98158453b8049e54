/*
 * Shows a tabbed charge window with two tab buttons and opens the child window for the chosen tab
 * inside it. OpenWindow builds the ViewObj lookups once, opens the window, and then Init wires the
 * tab clicks and starts on the Charge tab. FreshConstText and OpenChildWindow both read mViewObj,
 * which only OpenWindow assigns, so they depend on it having run.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Charge Window.
/// </summary>
public class WindowBig_Charge : WindowBase
{
    /// <summary>
    /// Child Window Type
    /// </summary>
    public enum ChildTab
    {
        Charge = 0, //充值
        Vip, //月卡
    }

    /// <summary>
    /// All MainGround View UI
    /// </summary>
    public class ViewObj
    {
        public TextureButton BtnCharge = null;
        public TextureButton BtnVip = null;

        public List<TextureButton> TextBtnList = new List<TextureButton>();
        public ViewObj(UIViewBase view)
        {
            BtnCharge = view.GetCommon<TextureButton>("BtnCharge");
            BtnVip = view.GetCommon<TextureButton>("BtnVip");

            // The order must match the ChildTab values, because SelectTabBtn uses the enum value
            // as the list index: Charge (0) picks BtnCharge and Vip (1) picks BtnVip.
            TextBtnList = new List<TextureButton>();
            TextBtnList.Add(BtnCharge);
            TextBtnList.Add(BtnVip);
        }

        public void SelectTabBtn(ChildTab child)
        {
            TAppUtility.Instance.SelectTabBtn(TextBtnList, (int)child);
        }
    }

    ViewObj mViewObj = null;

    public WindowBig_Charge()
    {
    }

    /// <summary>
    /// Open Window.
    /// </summary>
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

        string chargeStr = LangMgr.GetText("充值");
        string vipStr = LangMgr.GetText("月卡");
        // Each label goes to both TextDisable and TextEnable, so the same word shows in either
        // state of the button.
        mViewObj.BtnCharge.TextDisable.text = chargeStr;
        mViewObj.BtnCharge.TextEnable.text = chargeStr;
        mViewObj.BtnVip.TextDisable.text = vipStr;
        mViewObj.BtnVip.TextEnable.text = vipStr;
    }

    #region Funcs

    void Init()
    {
        mViewObj.BtnCharge.SetOnAduioClick(() => { OpenChildWindow(ChildTab.Charge); });
        mViewObj.BtnVip.SetOnAduioClick(() => { OpenChildWindow(ChildTab.Vip); });

        OpenChildWindow(ChildTab.Charge);
    }

    public void OpenChildWindow(ChildTab toTab)
    {
        // The highlight moves before the switch, so it changes for every tab, including Vip, where
        // the switch opens no child window.
        mViewObj.SelectTabBtn(toTab);

        switch (toTab)
        {
            case ChildTab.Charge:
                OpenChildTabWindow<Window_Charge>(WinName.Window_Charge, CloseUIEvent.None).OpenWindow();
                break;
            case ChildTab.Vip:
                break;
            default:
                break;
        }
    }

    /// <summary>
	/// Close Window 
	/// </summary>
	public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
    }
    #endregion
}
