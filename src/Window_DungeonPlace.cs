/*
 * Shows a place's detail popup for a mind-tree node and lets the player pick one of up to three
 * options, each of which runs that option's child nodes. OpenWindow builds the view wrapper once,
 * opens the window and calls Init. Init reads two dialog ids from the node's Values, joins both
 * descriptions and labels the option buttons from the second dialog's Button array. Option clicks,
 * and the guide highlight when guide step 4 is pending, both go to BtnEvt_ChooseOption. It maps
 * the button index onto the node's ChildNode list and hands that child's children to
 * MindTreeMapCtrl, using the node kept in mTreeNode since Init.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_DungeonPlace : WindowBase
{
    /// <summary>
    /// Widgets looked up by name in the window's view; BtnOptionList keeps the three option buttons
    /// in index order, so button i matches label i and child node i.
    /// </summary>
    public class ViewObj
    {
        public Button BtnMask;

        public Text TextName;

        public RectTransform Bg;

        public Button BtnClose;

        public RectTransform Desc;

        public Text TextDesc;

        public TextButton BtnOption0;

        public TextButton BtnOption1;

        public TextButton BtnOption2;

        public List<TextButton> BtnOptionList = new List<TextButton>();

        public MGridLayoutGroup RootItem;

        public Text TextTips;

        public ViewObj(UIViewBase view)
        {
            if (this.BtnMask != null)
            {
                return;
            }
            this.BtnMask = view.GetCommon<Button>("BtnMask");
            this.TextName = view.GetCommon<Text>("TextName");
            this.Bg = view.GetCommon<RectTransform>("Bg");
            this.BtnClose = view.GetCommon<Button>("BtnClose");
            this.Desc = view.GetCommon<RectTransform>("Desc");
            this.TextDesc = view.GetCommon<Text>("TextDesc");
            this.RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            this.TextTips = view.GetCommon<Text>("TextTips");
            this.BtnOption0 = view.GetCommon<TextButton>("BtnOption0");
            this.BtnOption1 = view.GetCommon<TextButton>("BtnOption1");
            this.BtnOption2 = view.GetCommon<TextButton>("BtnOption2");
            this.BtnOptionList = new List<TextButton>
            {
                this.BtnOption0,
                this.BtnOption1,
                this.BtnOption2
            };
        }
    }

    /// <summary>
    /// Created on the first OpenWindow and reused on later opens; Init and FreshGuide rely on it
    /// being set.
    /// </summary>
    private Window_DungeonPlace.ViewObj mViewObj;

    /// <summary>
    /// Node given to the last Init; its ChildNode list supplies the branch for each option index.
    /// </summary>
    private MindTreeNode mTreeNode;

    public Window_DungeonPlace()
    {
    }

    public void OpenWindow(MindTreeNode node, string placeName)
    {
        if (this.mViewObj == null)
        {
            this.mViewObj = new Window_DungeonPlace.ViewObj(this.mViewBase);
        }
        this.OpenWin();
        this.Init(node, placeName);
    }

    public override void FreshConstText()
    {
        this.mViewObj.TextTips.text = LangMgr.GetText("点击空白区域关闭");
        base.FreshConstText();
    }

    public void FreshGuide()
    {
        // Highlights the first option only when guide step 4 is pending and that button is active,
        // which needs at least one button label; the guide callback chooses option 0 exactly as a
        // click would.
        if (Window_Guide.IsNeedGuide(GuideStepNum._4, false) && this.mViewObj.BtnOptionList[0].gameObject.activeInHierarchy)
        {
            Window_Guide.CheckGuide(GuideStepNum._4, this.mViewObj.BtnOptionList[0].transform, this.mViewObj.BtnOptionList[0], delegate
            {
                this.BtnEvt_ChooseOption(0);
            }, false, 0f, 50f, 0f);
        }
    }

    private void Init(MindTreeNode node, string placeName)
    {
        this.mViewObj.BtnClose.SetOnAduioClick(delegate
        {
            this.CloseWindow(CloseActionType.None);
        });
        this.mViewObj.BtnMask.SetOnClick(delegate
        {
            this.CloseWindow(CloseActionType.None);
        });
        this.mTreeNode = node;
        this.mViewObj.TextName.text = LangMgr.GetText("地点详情");
        // Values[0] and Values[1] are parsed as dialog ids, so the node needs at least two values,
        // and int.Parse throws on non-numeric text.
        int id = int.Parse(node.Values[0]);
        int id2 = int.Parse(node.Values[1]);
        CDialog cDialogByNoCopy = CDialog.Fetcher.GetCDialogByNoCopy(id);
        CDialog cDialogByNoCopy2 = CDialog.Fetcher.GetCDialogByNoCopy(id2);
        // The first dialog's Desc is placed above the second's, separated by CRLF.
        this.mViewObj.TextDesc.text = string.Format("{0}\r\n{1}", cDialogByNoCopy.Desc, cDialogByNoCopy2.Desc);
        string[] button = cDialogByNoCopy2.Button;
        // Buttons past the label count are hidden; with two labels, buttons 0 and 1 show them and
        // button 2 is hidden, though every button still gets a handler.
        for (int i = 0; i < this.mViewObj.BtnOptionList.Count; i++)
        {
            if (i > button.Length - 1)
            {
                this.mViewObj.BtnOptionList[i].gameObject.SetActive(false);
            }
            else
            {
                this.mViewObj.BtnOptionList[i].gameObject.SetActive(true);
                this.mViewObj.BtnOptionList[i].TextBtn.text = button[i];
            }
            // Copies i so each delegate keeps its own index; a for-loop variable is shared, and
            // all handlers would otherwise see its final value 3.
            int index = i;
            this.mViewObj.BtnOptionList[i].SetOnAduioClick(delegate
            {
                this.BtnEvt_ChooseOption(index);
            });
        }
        this.mViewObj.RootItem.Rebuild();
        // The close button and tap-to-close hint appear only when the dialog has no option labels;
        // the mask closes the window in either case.
        this.mViewObj.BtnClose.gameObject.SetActive(button.Length <= 0);
        this.mViewObj.TextTips.gameObject.SetActive(button.Length <= 0);
        this.FreshGuide();
    }

    /// <summary>
    /// An index with no matching child is logged and ignored, and a child without children just
    /// closes the window. Otherwise its children are started, and the window stays open only if one
    /// of them is a setPlace node. For example, children [setPlace, X] keep it open, while [X, Y]
    /// close it after starting.
    /// </summary>
    private void BtnEvt_ChooseOption(int index)
    {
        if (index > this.mTreeNode.ChildNode.Count - 1)
        {
            TDebug.LogErrorFormat("节点错误，：{0}不存在子节点{1}", new object[]
            {
                this.mTreeNode.CacheString,
                index
            });
            return;
        }
        MindTreeNode mindTreeNode = this.mTreeNode.ChildNode[index];
        if (mindTreeNode.ChildNode == null || mindTreeNode.ChildNode.Count <= 0)
        {
            this.CloseWindow(CloseActionType.None);
            return;
        }
        bool flag = false;
        for (int i = 0; i < mindTreeNode.ChildNode.Count; i++)
        {
            if (mindTreeNode.ChildNode[i].Type == MindTreeNodeType.setPlace)
            {
                flag = true;
                break;
            }
        }
        // Runs before the possible close, so the children are started whether or not the window
        // stays open.
        MindTreeMapCtrl.Instance.StartDoList(mindTreeNode.ChildNode);
        if (!flag)
        {
            this.CloseWindow(CloseActionType.None);
        }
    }
}
