/*
 * Shows a paged list of past champions for one race sort, eight per page, newest session first.
 * OpenWindow binds the view once and calls Init, which resets to page 1, loads the player's
 * DoubleRaceItem for that sort and computes the page count before drawing page 1. TurnPage draws
 * from the locally held champion list when the requested page's first entry is already there;
 * otherwise it asks the server for that page and draws once the reply arrives. Each row is a
 * ChampionRankItem that lays out four ItemTeamObj slots for the champion's team.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class Window_DoubleRaceChampionList : WindowBase
{
    /// <summary>
    /// Built on the first OpenWindow call and reused on later openings.
    /// </summary>
    private ViewObj mViewObj;

    public class ItemTeamObj : SmallViewObj
    {
        public Image Frame;
        public Image BgHead;
        public Image IconHead;
        public GameObject Empty;

        public override void Init(UIViewBase view)
        {
            // Skips rebinding when View is already set, so a reused slot keeps the references it
            // found the first time.
            if (View != null)
                return;

            base.Init(view);

            Frame = view.GetCommon<Image>("Frame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            Empty = view.GetCommon<GameObject>("Empty");
        }

        /// <summary>
        /// Looks up the career entry for the index and shows its frame, species colour and head
        /// icon. An index of zero or below, or one with no entry, returns before touching any
        /// visuals, so the slot keeps whatever it showed before.
        /// </summary>
        public void InitItem(int bookCareerIdx)
        {
            CBookCareer cBookCareer = null;
            if (bookCareerIdx > 0)
            {
                cBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy(bookCareerIdx);
            }
            if (cBookCareer == null)
            {
                return;
            }

            Frame.gameObject.SetActive(true);
            Empty.gameObject.SetActive(false);
            Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(cBookCareer.HeadFrame);
            BgHead.color = TUtility.Switch16ToColor(cBookCareer.SpeciesColor);
            IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(cBookCareer.Head);
        }

        /// <summary>
        /// Hides the frame and shows the empty placeholder for a slot with no hero.
        /// </summary>
        public void InitNull()
        {
            Frame.gameObject.SetActive(false);
            Empty.gameObject.SetActive(true);
        }
    }

    public class ChampionRankItem : SmallViewObj
    {
        public Text TextLayer;
        public Text TextName;
        public Image Icon;
        public Transform RootTeam;
        public GameObject Part_ItemChampionTeam;
        

        private List<ItemTeamObj> mTeamObjList;

        public override void Init(UIViewBase view)
        {
            if (View != null)
                return;

            base.Init(view);

            TextLayer = view.GetCommon<Text>("TextLayer");
            TextName = view.GetCommon<Text>("TextName");
            Icon = view.GetCommon<Image>("Icon");
            RootTeam = view.GetCommon<Transform>("RootTeam");
            Part_ItemChampionTeam = view.GetCommon<GameObject>("Part_ItemChampionTeam");
        }

        /// <summary>
        /// The index argument is the session number printed in the layer text, not the row's
        /// position on the page.
        /// </summary>
        public void InitItem(RaceChampionItem rankItem, int index)
        {
            TextLayer.text = LangMgr.GetText(string.Format("第{0}届", index));
            TextName.text = LangMgr.GetText(rankItem.Name);
            Icon.overrideSprite = CMedal.GetMedalSprite(rankItem.TitleIconIdx);
            if (mTeamObjList == null)
            {
                mTeamObjList = new List<ItemTeamObj>();
            }
            // Always asks for four team slots. The loop below fills them from HeroIdxs in order
            // and blanks the rest, so a team of two shows two heads and two empty slots.
            mTeamObjList = TAppUtility.Instance.AddViewInstantiate(mTeamObjList, Part_ItemChampionTeam, RootTeam, 4);

            for (int index2 = 0; index2 < mTeamObjList.Count; index2++)
            {
                if (index2 < rankItem.HeroIdxs.Count)
                {
                    mTeamObjList[index2].InitItem(rankItem.HeroIdxs[index2]);
                }
                else
                {
                    mTeamObjList[index2].InitNull();
                }
            }
        }
    }

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ChampionRankItem;
        public Text TextTitle;
        public Text TextTitle_Session;
        public Text TextTitle_Name;
        public Text TextTitle_Team;
        public Transform RootItem;
        public Text TextPageNum;
        public Button BtnL;
        public Button BtnR;
        public Text TextNull;
        public Button BtnClose;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask)
                return;

            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_ChampionRankItem = view.GetCommon<GameObject>("Part_ChampionRankItem");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTitle_Session = view.GetCommon<Text>("TextTitle_Session");
            TextTitle_Name = view.GetCommon<Text>("TextTitle_Name");
            TextTitle_Team = view.GetCommon<Text>("TextTitle_Team");
            RootItem = view.GetCommon<Transform>("RootItem");
            TextPageNum = view.GetCommon<Text>("TextPageNum");
            BtnL = view.GetCommon<Button>("BtnL");
            BtnR = view.GetCommon<Button>("BtnR");
            TextNull = view.GetCommon<Text>("TextNull");
            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }

    /// <summary>
    /// Row views reused across pages; passed back into AddViewInstantiate on each redraw with the
    /// number of rows the page needs.
    /// </summary>
    private List<ChampionRankItem> mItemObjList;
    /// <summary>
    /// Reference to the DoubleRaceItem's champion list, refreshed in InitTurnPage; its Count
    /// decides whether a page must be pulled from the server.
    /// </summary>
    private List<RaceChampionItem> mChampionList;
    private int mDoubleRaceSort;
    private DoubleRaceItem mDoubleRaceItem;
    /// <summary>
    /// Rows per page, used alike for the page count, pull offsets, list slicing and session
    /// numbers.
    /// </summary>
    int mMaxNumOnePage = 8;
    /// <summary>
    /// One-based current page, kept within 1..maxPage by BtnEvt_TurnPage.
    /// </summary>
    int curPage = 1;
    int maxPage = 1;

    public void OpenWindow(int raceSort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init(raceSort);
    }

    void Init(int raceSort)
    {
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, new UnityAction(() => { CloseWindow(); }));

        mDoubleRaceSort = raceSort;
        // Every opening starts from page 1, whatever page was shown before.
        curPage = 1;
        mDoubleRaceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(raceSort);
 
        UIExtend.SetOnAduioClick(mViewObj.BtnL, new UnityAction(() => { BtnEvt_TurnPage(-1); }));
        UIExtend.SetOnAduioClick(mViewObj.BtnR, new UnityAction(() => { BtnEvt_TurnPage(1); }));
        InitTurnPage();
        UIExtend.SetOnClick(mViewObj.BtnMask, new UnityAction(() => { CloseWindow(); }));

        mViewObj.TextTitle.text = LangMgr.GetText("名人堂");
        mViewObj.TextTitle_Session.text = LangMgr.GetText("届数");
        mViewObj.TextTitle_Name.text = LangMgr.GetText("名称");
        mViewObj.TextTitle_Team.text = LangMgr.GetText("阵容");
        TurnPage(curPage);
    }

    void InitTurnPage()
    {
        mChampionList = mDoubleRaceItem.RaceChampionList;
        // Integer division plus one: 0 to 7 champions give one page, 8 give two, 20 give three.
        maxPage = mDoubleRaceItem.RaceChampionCount / mMaxNumOnePage + 1;
        mViewObj.BtnL.enabled = curPage > 1;
        // Here the right button is enabled whenever there is more than one page, without the
        // comparison against curPage that BtnEvt_TurnPage makes.
        mViewObj.BtnR.enabled = maxPage > 1;
        mViewObj.TextPageNum.text = LangMgr.GetText(string.Format("{0}/{1}", curPage, maxPage));
    }

    /// <summary>
    /// The curPage parameter shadows the field; the reply handler below captures this parameter, so
    /// it draws the page that was requested.
    /// </summary>
    void TurnPage(int curPage)
    {
        // When the cached list holds no more than (page-1)*8 entries, the page's first row is not
        // local yet, e.g. 8 cached entries and page 2, so the page is pulled.
        if (mChampionList.Count <= (curPage - 1) * mMaxNumOnePage)
        {
            // 拉取
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceChampion, delegate (BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;

                // Re-reads the list and page count from the race item after the reply, then draws
                // the requested page.
                InitTurnPage();
                FreshItem(curPage);
            });

            // Start index sent to the server: total count minus the entries on earlier pages,
            // floored at 0, e.g. 20 champions and page 2 give 12. It stays -1 when the count is
            // zero or less, and the final flag is then true.
            int firstPulledIdx = -1;
            if (mDoubleRaceItem.RaceChampionCount > 0)
            {
                firstPulledIdx = Mathf.Max(0,
                mDoubleRaceItem.RaceChampionCount - (curPage - 1) * mMaxNumOnePage);
            }

            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRaceChampion(mDoubleRaceSort,
                firstPulledIdx, mMaxNumOnePage, mDoubleRaceItem.RaceChampionCount <= 0), true);
        }
        else
        {
            FreshItem(curPage);
        }
    }

    void FreshItem(int page)
    {
        // Takes up to eight entries from the page's first offset, e.g. offset 8 for page 2.
        List<RaceChampionItem> rankList =
        mDoubleRaceItem.GetRaceChampionList((page - 1) * mMaxNumOnePage, mMaxNumOnePage);
        // The empty-state text shows only when the slice has no entries.
        mViewObj.TextNull.gameObject.SetActive(rankList.Count <= 0);

        if (mItemObjList == null)
        {
            mItemObjList = new List<ChampionRankItem>();
        }
        // Rows are indexed by position below, so the list must hold at least rankList.Count views
        // after this call.
        mItemObjList = TAppUtility.Instance.AddViewInstantiate(mItemObjList, mViewObj.Part_ChampionRankItem, mViewObj.RootItem, rankList.Count);

        for (int index = 0; index < rankList.Count; index++)
        {
            RaceChampionItem rankItem = rankList[index];
            // Session numbers count down from the total: with 20 champions, page 2 row 0 is
            // session 12 and row 1 is session 11.
            int sessionNum =
            mDoubleRaceItem.RaceChampionCount - (page - 1) * mMaxNumOnePage - index;
            mItemObjList[index].InitItem(rankItem, sessionNum);
        }
    }

    void BtnEvt_TurnPage(int num)
    {
        // Moves one page and clamps to 1..maxPage, so pressing left on page 1 stays on page 1 but
        // still calls TurnPage.
        curPage += num;
        curPage = Mathf.Clamp(curPage, 1, maxPage);
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;
        mViewObj.TextPageNum.text = LangMgr.GetText(string.Format("{0}/{1}", curPage, maxPage));

        TurnPage(curPage);
    }
}
