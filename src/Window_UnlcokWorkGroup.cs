/*
 * Shows a popup for a newly unlocked work group, listing its careers with counts as one text line
 * and its reward as item drop slots. OpenWindow builds the view lookups once, and Init wires the
 * close paths and fills the content from the CWorkGroup record for the given id. If no record is
 * found, only the close handlers are wired, and the texts and drops keep whatever they held
 * before.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;

public class Window_UnlcokWorkGroup : WindowBase
{
    ViewObj mViewObj;
    /// <summary>
    /// Drop slot list kept across openings. It is handed to AddDropInstantiate and replaced by the
    /// list that call returns.
    /// </summary>
    List<Part_ItemGoodsDrop> mGroupDrops;

    public Window_UnlcokWorkGroup()
    {

    }

    public void OpenWindow(int unLockGroup)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init(unLockGroup);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        mViewObj.TextCloseTips.text = LangMgr.GetText("点击任意空白处可关闭");
        mViewObj.TextTitle.text = LangMgr.GetText("解锁新组合");
        mViewObj.TextTitleGroup.text = LangMgr.GetText("组合详情");
        mViewObj.TextRewardGroup.text = LangMgr.GetText("组合奖励");
    }

    void Init(int unLockGroup)
    {
        // One delegate serves the OK button, the background mask and the close button, so all
        // three just close the window.
        UnityEngine.Events.UnityAction closeAc = delegate ()
        {
            CloseWindow();
        };
        mViewObj.BtnOk.SetOnAduioClick(closeAc);
        mViewObj.BtnMask.SetOnClick(closeAc);
        mViewObj.BtnClose.SetOnClick(closeAc);


        CWorkGroup workGroup = CWorkGroup.Fetcher.GetCWorkGroupNoCopy(unLockGroup);
        if (workGroup != null)
        {
            if (mGroupDrops == null)
            {
                mGroupDrops = new List<Part_ItemGoodsDrop>();
            }
            // The single Reward id is wrapped in an array to get its drop list from CLoot.
            List<GoodsDrop> lstDrop = CLoot.GetGoodsDropList(new int[] { workGroup.Reward });
            mGroupDrops = TAppUtility.Instance.AddDropInstantiate(mGroupDrops, mViewObj.Part_ItemGoodsDrop, mViewObj.RootItemGroup, lstDrop, true);

            StringBuilder sb = new StringBuilder();
            var group = workGroup.Group;
            // Group and Number are read at the same index, so Number needs at least as many
            // entries as Group. Two entries give a line like "A×2  B×1  ", with each pair followed
            // by two spaces.
            for (int i = 0; i < group.Length; i++)
            {
                sb.Append($"{CCareer.GetCareerNameByType(group[i])}×{workGroup.Number[i]}  ");
            }
            mViewObj.TextGroup.text = sb.ToString();
        }
    }

    public class ViewObj
    {
        public Button BtnMask;
        public Text TextTitle;
        public Text TextGroup;
        public Text TextRewardGroup;
        public Transform RootItemGroup;
        public TextButton BtnOk;
        public Text TextCloseTips;
        public GameObject Part_ItemGoodsDrop;
        public Button BtnClose;
        public Text TextTitleGroup;//组合详情

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }
            BtnMask = view.GetCommon<Button>("BtnMask");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextGroup = view.GetCommon<Text>("TextGroup");
            TextRewardGroup = view.GetCommon<Text>("TextRewardGroup");
            RootItemGroup = view.GetCommon<Transform>("RootItemGroup");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            TextCloseTips = view.GetCommon<Text>("TextCloseTips");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextTitleGroup = view.GetCommon<Text>("TextTitleGroup");
        }
    }
}
