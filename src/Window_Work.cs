/*
 * A tabbed touring window with two child panels. OpenWindow builds the view and both sub panels
 * once, opens the window, rebinds the close and tab buttons, and always starts on the Work tab.
 * OpenChildPanel highlights the tab button whose list index equals the ChildTab value, then closes
 * the other panel before showing the chosen one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 巡演：两个页签，巡演列表(Panel_Work)和巡演组合(Panel_WorkGroup)
/// </summary>
public class Window_Work : WindowBase
{
    public enum ChildTab
    {
        Work = 0,   //巡演
        WorkGroup,  //组合
    }

    public class ViewObj
    {
        public Text TextTitle;
        public Button BtnClose;
        public TextButton TBtnWork;
        public TextButton TBtnWorkGroup;
        public GameObject PanelWork;
        public GameObject PanelWorkGroup;

        /// <summary>
        /// OpenChildPanel casts ChildTab to int to index this list.
        /// </summary>
        public List<TextButton> TabBtnList = new List<TextButton>();

        public ViewObj(UIViewBase view)
        {
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TBtnWork = view.GetCommon<TextButton>("TBtnWork");
            TBtnWorkGroup = view.GetCommon<TextButton>("TBtnWorkGroup");
            PanelWork = view.GetCommon<GameObject>("PanelWork");
            PanelWorkGroup = view.GetCommon<GameObject>("PanelWorkGroup");

            // 顺序与 ChildTab 一致
            TabBtnList.Add(TBtnWork);
            TabBtnList.Add(TBtnWorkGroup);
        }
    }

    private ViewObj mViewObj;
    private Panel_Work mWorkPanel;
    private Panel_WorkGroup mWorkGroupPanel;

    public Window_Work() { }

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
            mWorkPanel = AddSubPanel<Panel_Work>(mViewObj.PanelWork);
            mWorkGroupPanel = AddSubPanel<Panel_WorkGroup>(mViewObj.PanelWorkGroup);
        }
        OpenWin();

        mViewObj.BtnClose.SetOnAduioClick(() => { CloseWindow(CloseActionType.None); });
        mViewObj.TBtnWork.SetOnAduioClick(() => { OpenChildPanel(ChildTab.Work); });
        mViewObj.TBtnWorkGroup.SetOnAduioClick(() => { OpenChildPanel(ChildTab.WorkGroup); });
        // Every open resets to the Work tab, whatever tab was shown last.
        OpenChildPanel(ChildTab.Work);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        // The title and the first tab use the same text key.
        mViewObj.TextTitle.text = LangMgr.GetText("巡演");
        mViewObj.TBtnWork.TextBtn.text = LangMgr.GetText("巡演");
        mViewObj.TBtnWorkGroup.TextBtn.text = LangMgr.GetText("组合");
    }

    public void OpenChildPanel(ChildTab toTab)
    {
        TAppUtility.Instance.SelectTabBtn(mViewObj.TabBtnList, (int)toTab);
        if (toTab == ChildTab.Work)
        {
            mWorkGroupPanel.ClosePanel();
            mWorkPanel.OpenPanel();
        }
        else
        {
            mWorkPanel.ClosePanel();
            mWorkGroupPanel.Init();
        }
    }
}
