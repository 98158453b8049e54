/*
 * Shows a ranking list split into a top-three grid and a grid for everyone else, with the caller's
 * own row tinted green. OpenWindow builds the widget cache once and wires closing; Init then fills
 * both grids from a rank list and the caller's rank, so it must run after OpenWindow. An empty
 * list shows a placeholder message instead of rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Window_CupRaceRank : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ItemCupRaceRank;
        public Text TextTitle;
        public Text TextTitle_Name;
        public Text TextTitle_WinLose;
        public Text TextTitle_Point;
        public Text TextTitle_Rank;
        public MGridLayoutGroup RootItem;
        public MGridLayoutGroup RootItemTop3;
        public ScrollRect ScrollView;
        public Text TextNull;
        public Button BtnClose;
        public GameObject Spline;//n名选手分割线

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnClose = view.GetCommon<Button>("BtnClose");
            Part_ItemCupRaceRank = view.GetCommon<GameObject>("Part_ItemCupRaceRank");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTitle_Name = view.GetCommon<Text>("TextTitle_Name");
            TextTitle_WinLose = view.GetCommon<Text>("TextTitle_WinLose");
            TextTitle_Point = view.GetCommon<Text>("TextTitle_Point");
            TextTitle_Rank = view.GetCommon<Text>("TextTitle_Rank");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            TextNull = view.GetCommon<Text>("TextNull");
            Spline = view.GetCommon<GameObject>("Spline");
            RootItemTop3 = view.GetCommon<MGridLayoutGroup>("RootItemTop3");

        }
    }

    /// <summary>
    /// One ranking row, used by both the top-three grid and the normal grid.
    /// </summary>
    public class RankItemObj : SmallViewObj
    {
        public Text TextName;
        public Text TextWinLose;
        public Text TextPoint;
        public Text TextRank;
        public GameObject MarkEnterChampion;
        public Text TextGradeChange;
        public Image Bg;
        public Image IconMedal;

        /// <summary>
        /// Returns early once bound, so pooled rows skip the child lookups.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextWinLose = view.GetCommon<Text>("TextWinLose");
            TextPoint = view.GetCommon<Text>("TextPoint");
            TextRank = view.GetCommon<Text>("TextRank");
            MarkEnterChampion = view.GetCommon<GameObject>("MarkEnterChampion");
            TextGradeChange = view.GetCommon<Text>("TextGradeChange");
            Bg = view.GetCommon<Image>("Bg");
            IconMedal = view.GetCommon<Image>("IconMedal");

        }

        /// <summary>
        /// Rank is zero-based and shown plus one; the caller's own row takes its medal from the
        /// player's current medal rather than from the list entry, and the champion mark and grade
        /// change are always hidden here.
        /// </summary>
        public void InitItem(RankPlayerItemWinFailNum playerItem,bool isSelfRank)
        {
            Bg.color = isSelfRank ? new Color(0.33333334f, 0.78039217f, 0.3372549f) : Color.white;
            TextName.text = playerItem.Name;
            TextWinLose.text = string.Format("{0}/{1}", playerItem.WinNum, playerItem.FailNum);
            TextPoint.text = playerItem.Num.ToString();
            TextRank.text = (playerItem.Rank + 1).ToString();
            MarkEnterChampion.SetActive(false);
            TextGradeChange.gameObject.SetActive(false);
            int titleIconIdx = isSelfRank ? PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx : playerItem.TitleIconIdx;
            IconMedal.overrideSprite = CMedal.GetMedalSprite(titleIconIdx);
        }

    }

    private ViewObj mViewObj;
    /// <summary>
    /// Separate pools for the normal grid and the top-three grid, each resized by Init.
    /// </summary>
    private List<RankItemObj> mRankItemList;
    private List<RankItemObj> mRankItemTop3List;

    public void OpenWindow()
    {
        if(mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        mViewObj.BtnClose.SetOnAduioClick(() =>
        {
            CloseWindow();
        });
        mViewObj.BtnMask.SetOnClick(() =>
        {
            CloseWindow();
        });
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.TextNull.text = LangMgr.GetText("暂无人入榜");
        mViewObj.TextTitle.text = LangMgr.GetText("积分排行");
        mViewObj.TextTitle_Name.text = LangMgr.GetText("玩家名称");
        mViewObj.TextTitle_Point.text = LangMgr.GetText("积分");
        mViewObj.TextTitle_Rank.text = LangMgr.GetText("排名");
        mViewObj.TextTitle_WinLose.text = LangMgr.GetText("胜/负");
    }

    /// <summary>
    /// Resets the scroll to normalized (1, 1), the top for vertical scrolling, and enables
    /// scrolling only when asked. The first up to three entries fill the top grid and the rest the
    /// normal grid, e.g. 10 entries give 3 and 7. The own row is the one whose Rank equals
    /// selfRank.
    /// </summary>
    public void Init(List<RankPlayerItemWinFailNum> rankList, int selfRank,bool isScrollWindow = false)
    {
        mViewObj.ScrollView.normalizedPosition = Vector2.one;
        mViewObj.ScrollView.enabled = isScrollWindow;
        if(mRankItemTop3List == null)
        {
            mRankItemTop3List = new List<RankItemObj>();
        }
        int top3Num = Mathf.Min(rankList.Count, 3);
        mRankItemTop3List = TAppUtility.Instance.AddViewInstantiate<RankItemObj>(mRankItemTop3List,
            mViewObj.Part_ItemCupRaceRank,
            mViewObj.RootItemTop3,
            top3Num, true);
        for (int i = 0; i < top3Num; i++)
        {
            mRankItemTop3List[i].InitItem(rankList[i], rankList[i].Rank == selfRank);
        }

        int totalNormalItem = rankList.Count - top3Num;
        if (mRankItemList == null)
        {
            mRankItemList = new List<RankItemObj>();
        }
        // Both pools are resized before the empty check, so an empty list resizes them to zero.
        mRankItemList = TAppUtility.Instance.AddViewInstantiate<RankItemObj>(mRankItemList, 
            mViewObj.Part_ItemCupRaceRank, 
            mViewObj.RootItem, 
            totalNormalItem, true);

        if (rankList.Count <= 0)
        {
            mViewObj.Spline.SetActive(false);
            mViewObj.TextNull.gameObject.SetActive(true);
            return;
        }
        mViewObj.TextNull.gameObject.SetActive(false);

        // The divider appears only when the top grid is full; e.g. 2 entries fill two top rows and
        // hide it.
        mViewObj.Spline.SetActive(top3Num >= 3);

        for (int i = top3Num; i < rankList.Count; i++)
        {
            // Normal rows are offset by the top-three count so entry 3 goes to row 0.
            mRankItemList[i - top3Num].InitItem(rankList[i], rankList[i].Rank == selfRank);
        }
    }

}
