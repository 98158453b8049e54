/*
 * Shows a notice window with a list of titles on the left and the selected notice's content,
 * author and time on the right. OpenWindow builds the ViewObj once, opens the window, then runs
 * Init. Init makes one list item per entry in ServerNoticeInfo.NoticeList, wires each item's click
 * to BtnEvt_ItemDetail and selects the first entry. BtnEvt_ItemDetail is the one place that
 * changes the selection: it swaps each item's visible button, fills the right panel, reformats the
 * time and resizes the content text for scrolling. When the list is empty, only the TextNull hint
 * is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Window_ServerNotice : WindowBase
{
    public class ViewObj
    {
        public Text                                 TextTitle         = null; //标题

        public GameObject                           Part_ItemServerNotice= null; //项预制体

        public Text                                 TextContent       = null; //右边公告内容

        public Transform                            RootItem          = null; //项根节点

        public TextButton                           TBtnOk            = null; //确定

        public GameObject                           LeftPanel         = null; //左边

        public GameObject                           Panel_Content     = null; //右边

        public GameObject                           TextNull          = null; //没有公告提示

        public Text                                 TextAuthor        = null; //公告作者

        public Text                                 TextTime          = null; //公告日期

        public Button                               BtnClose          = null; //关闭

        public ScrollRect                           ScrollView        = null; //右测滚动

        public ViewObj(UIViewBase view)
        {
            if (TextTitle != null)
                return;

            TextTitle       = view.GetCommon<Text>("TextTitle");
            Part_ItemServerNotice = view.GetCommon<GameObject>("Part_ItemServerNotice");
            TextContent     = view.GetCommon<Text>("TextContent");
            RootItem        = view.GetCommon<Transform>("RootItem");
            TBtnOk          = view.GetCommon<TextButton>("TBtnOk");
            LeftPanel       = view.GetCommon<GameObject>("LeftPanel");
            Panel_Content   = view.GetCommon<GameObject>("Panel_Content");
            TextNull        = view.GetCommon<GameObject>("TextNull");
            TextAuthor      = view.GetCommon<Text>("TextAuthor");
            TextTime        = view.GetCommon<Text>("TextTime");
            BtnClose        = view.GetCommon<Button>("BtnClose");
            ScrollView      = view.GetCommon<ScrollRect>("ScrollView");

        }
    }

    /// <summary>
    /// Created on the first OpenWindow and kept for later openings, so the view lookups run only
    /// once.
    /// </summary>
    private  ViewObj mViewObj = null;                                           //viewDetail

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            // Must exist before OpenWin, because FreshConstText and Init both read these
            // references.
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init();
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
    }

    /// <summary>
    /// Sets the localized title and OK button text before the base class does its own refresh.
    /// </summary>
    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("公告");
        mViewObj.TBtnOk.TextBtn.text = LangMgr.GetText("确定");
        base.FreshConstText();
    }

    /// <summary>
    /// Replaced by the list that AddViewInstantiate returns on each Init; the loops below index it
    /// up to NoticeList.Count.
    /// </summary>
    private List<NoticeItemObj> mEventItemList = new List<NoticeItemObj>();                   //左边小详细视图事件列表
    public class NoticeItemObj : SmallViewObj                               //左边小详细视图对象
    {
        public TextButton BtnTitle;          //标题按钮
        /// <summary>
        /// The button shown in place of BtnTitle for the selected row, with the same title text.
        /// </summary>
        public TextButton Disable;     //选中状态
        public NoticeItemObj() { 

        }
        public override void Init(UIViewBase view)
        {
            base.Init(view);
            BtnTitle        = view.GetCommon<TextButton>("BtnTitle");
            Disable      = view.GetCommon<TextButton>("Disable");
        }
    }

    private void Init()
    {
        // Init runs on every OpenWindow, so items and click handlers are set up again each time
        // the window opens.
        mEventItemList = TAppUtility.Instance.AddViewInstantiate(mEventItemList, mViewObj.Part_ItemServerNotice, mViewObj.RootItem, ServerNoticeInfo.NoticeList.Count);

        for (int i = 0; i < ServerNoticeInfo.NoticeList.Count; i++)
        {
            // A for loop shares one i across all iterations, so without this copy every click
            // would use the final value of i (the list count).
            int tempIndex = i;
            mEventItemList[i].BtnTitle.TextBtn.text = ServerNoticeInfo.NoticeList[i].Title;
            mEventItemList[i].Disable.TextBtn.text = ServerNoticeInfo.NoticeList[i].Title;
            UIExtend.SetOnAduioClick(mEventItemList[i].BtnTitle, ()=> 
            {
                BtnEvt_ItemDetail(tempIndex);
            });

            // Selects the first notice as soon as it is set up, so the right panel is never blank
            // while the list has entries.
            if (i == 0)
                BtnEvt_ItemDetail(0);
        }

        if (ServerNoticeInfo.NoticeList.Count <= 0)
        {
            mViewObj.TextNull.SetActive(true);
            mViewObj.LeftPanel.SetActive(false);
            mViewObj.Panel_Content.SetActive(false);
        }
        else
        {
            mViewObj.TextNull.SetActive(false);
            mViewObj.LeftPanel.SetActive(true);
            mViewObj.Panel_Content.SetActive(true);
        }
           
        // The OK and close buttons both close the window through BtnEvt_Ok.
        UIExtend.SetOnAduioClick(mViewObj.TBtnOk, BtnEvt_Ok);
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, BtnEvt_Ok);
    }

    public void BtnEvt_ItemDetail(int tempIndex)
    {
        // Indices at or past the list count are ignored.
        if (tempIndex >= ServerNoticeInfo.NoticeList.Count)
            return;

        for (int i = 0; i < mEventItemList.Count; i++)
        {
            // The selected row shows its Disable button and hides BtnTitle; every other row does
            // the reverse.
            mEventItemList[i].Disable.gameObject.SetActive(tempIndex == i);
            mEventItemList[i].BtnTitle.gameObject.SetActive(!(tempIndex == i));
        }
        mViewObj.TextContent.text = ServerNoticeInfo.NoticeList[tempIndex].Context;
        mViewObj.TextAuthor.text = ServerNoticeInfo.NoticeList[tempIndex].Author;

        string strTime = ServerNoticeInfo.NoticeList[tempIndex].Time;
        // When Time is null, TextTime keeps whatever text it showed before.
        if (strTime != null)
        {
            // Spaces are removed, then the text is split on dots, for example " 1. 2 .3" becomes
            // "1.2.3", which is shown as 1年2月3日. Leading zeros are lost, so "05" is shown as 5.
            strTime = strTime.Replace(" ", string.Empty);
            try
            {
                string[] times = strTime.Split('.');
                mViewObj.TextTime.text = string.Format("{0}年{1}月{2}日", int.Parse(times[0]), int.Parse(times[1]), int.Parse(times[2]));
            }
            catch
            {
                mViewObj.TextTime.text = ServerNoticeInfo.NoticeList[tempIndex].Time;
            }
        }

        RectTransform rectTrans = mViewObj.TextContent.GetComponent<RectTransform>();
        // The width is fixed at 440 and the height follows the new text plus 100. For example, a
        // preferred height of 600 gives 700, so the ScrollRect can scroll the whole notice.
        rectTrans.sizeDelta = new Vector2(440, mViewObj.TextContent.preferredHeight + 100);
        // Stops leftover scroll momentum from the previously shown notice.
        mViewObj.ScrollView.StopMovement();
        rectTrans.anchoredPosition = new Vector2(-220, 0);

        // Only the selected row's BtnTitle gets the highlight tint; all the others are reset to
        // white.
        for (int i = 0; i < mEventItemList.Count; i++)
        {
            if (tempIndex == i)
            {
                mEventItemList[i].BtnTitle.targetGraphic.color = new Color(255f, 255f, 0f);
            }
            else
            {
                mEventItemList[i].BtnTitle.targetGraphic.color = Color.white;
            }
        }
    }

    private void BtnEvt_Ok()
    {
         CloseWindow();
    }
}
