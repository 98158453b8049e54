/*
 * Shows a paged hall-of-fame list of past champions for one cup race, eight rows per page, with
 * session numbers counting down from the total. OpenWindow builds the ViewObj once, and Init then
 * reads the race's CupRaceItem, wires the buttons and shows page 1 through TurnPage. TurnPage uses
 * the champions already held in the race item when the page's first index lies within them;
 * otherwise it requests a batch from the server and redraws when the reply arrives. FreshItem
 * fills one ChampionRankItem row per champion, and each row fills four ItemTeamObj hero slots. The
 * paging methods share curPage, maxPage and mChampionList.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
/**名人堂*/
public class Window_CupRaceChampionList : WindowBase
{
    #region 结构

    /// <summary>
    /// One hero slot in a champion's lineup: it shows either a framed, colour-tinted head icon or
    /// the Empty placeholder.
    /// </summary>
    public class ItemTeamObj : SmallViewObj
    {
        public Image Frame;
        public Image BgHead;
        public Image IconHead;
        public GameObject Empty;
        public override void Init(UIViewBase view)
        {
            // Init can run more than once on the same object; once View is set, the lookups are
            // not repeated.
            if (View != null)
            {
                return;
            }
            base.Init(view);
            Frame = View.GetCommon<Image>("Frame");
            BgHead = View.GetCommon<Image>("BgHead");
            IconHead = View.GetCommon<Image>("IconHead");
            Empty = View.GetCommon<GameObject>("Empty");
        }
        /// <summary>
        /// Looks up the hero by index, and only indexes above zero are looked up. If the index is
        /// zero or less, or the lookup finds nothing, the method returns before touching the view,
        /// so the slot keeps whatever it showed before.
        /// </summary>
        public void InitItem(int bookCareerIdx)
        {

            CBookCareer careerBook = null;
            if(bookCareerIdx>0)
            {
                careerBook = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy(bookCareerIdx);
            }
            if (careerBook == null)
            {
                return;
            }
            Frame.gameObject.SetActive(true);
            Empty.gameObject.SetActive(false);
            Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(careerBook.HeadFrame);
            // SpeciesColor is a hex string that TUtility turns into the head background tint.
            BgHead.color = TUtility.Switch16ToColor(careerBook.SpeciesColor);
            IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(careerBook.Head);
        }
        public  void InitNull()
        {
            Frame.gameObject.SetActive(false);
            Empty.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// One row of the list: the session label, the champion's name, a medal icon and up to four
    /// hero slots under RootTeam.
    /// </summary>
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
            {
                return;
            }
            base.Init(view);
            TextLayer = View.GetCommon<Text>("TextLayer");
            TextName = View.GetCommon<Text>("TextName");
            Icon = View.GetCommon<Image>("Icon");
            RootTeam = View.GetCommon<Transform>("RootTeam");
            Part_ItemChampionTeam = View.GetCommon<GameObject>("Part_ItemChampionTeam");
        }
        /// <summary>
        /// index is the session number that FreshItem computes. It is formatted into the session
        /// label and then passed through LangMgr.
        /// </summary>
        public void InitItem(RaceChampionItem rankItem,int index)
        {
            TextLayer.text = LangMgr.GetText(string.Format("第{0}届", index));
            TextName.text = LangMgr.GetText(rankItem.Name);
            Icon.sprite = CMedal.GetMedalSprite(rankItem.TitleIconIdx);

            if (mTeamObjList == null)
            {
                mTeamObjList = new List<ItemTeamObj>();
            }
            // Asks for four slot views cloned from Part_ItemChampionTeam, reusing the ones already
            // in mTeamObjList.
            mTeamObjList = TAppUtility.Instance.AddViewInstantiate<ItemTeamObj>(mTeamObjList, Part_ItemChampionTeam, RootTeam, 4);
            for (int i= 0;i< mTeamObjList.Count;i++)
            {
                // Slots past the end of HeroIdxs show the empty state. For example, with 3 heroes,
                // slot 3 calls InitNull.
                if(i< rankItem.HeroIdxs.Count)
                {
                    mTeamObjList[i].InitItem(rankItem.HeroIdxs[i]);
                }
                else
                {
                    mTeamObjList[i].InitNull();
                }
            }

        }
    }
    /// <summary>
    /// Holds the window's widgets, found by name once when OpenWindow first runs.
    /// </summary>
    public class ViewObj
    {
        public Button BtnClose;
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
        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }
            BtnClose = view.GetCommon<Button>("BtnClose");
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
        }


    }
    #endregion
    private ViewObj mViewObj;
    private List<ChampionRankItem> mItemObjList;
    /// <summary>
    /// Champions cached in the race item. Their count decides whether a page can be drawn locally
    /// or has to be pulled from the server.
    /// </summary>
    private List<RaceChampionItem> mChampionList;
    private int mCupRaceSort;
    private CupRaceItem mCurRaceItem;
    /// <summary>
    /// Rows per page. The paging arithmetic, the server request size and the session numbering all
    /// use it.
    /// </summary>
    private int mMaxNumOnePage = 8;
    /// <summary>
    /// Pages are 1-based. BtnEvt_TurnPage clamps the value to the range 1 to maxPage.
    /// </summary>
    private int curPage = 1;
    private int maxPage = 1;
    /// <summary>
    /// The view lookups happen only on the first open. Every later open resets the page to 1 and
    /// reloads the race data through Init.
    /// </summary>
    public void OpenWindow(int cupRaceSort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init(cupRaceSort);
    }
    private void Init(int cupRaceSort)
    {
        mCupRaceSort = cupRaceSort;
        curPage = 1;
        // The other paging methods need mCurRaceItem, so it must be set before InitTurnPage and
        // TurnPage run.
        mCurRaceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(cupRaceSort);
        UIExtend.SetOnAduioClick(mViewObj.BtnL, () => {
            BtnEvt_TurnPage(-1);
        });
        UIExtend.SetOnAduioClick(mViewObj.BtnR, () => {
            BtnEvt_TurnPage(1);
        });
        InitTurnPage();

        UIExtend.SetOnClick(mViewObj.BtnMask, () => {
            CloseWindow(CloseActionType.None);
        });
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => {
            CloseWindow(CloseActionType.None);
        });

        mViewObj.TextTitle.text = LangMgr.GetText("名人堂");
        mViewObj.TextTitle_Session.text = LangMgr.GetText("届数");
        mViewObj.TextTitle_Name.text = LangMgr.GetText("名称");
        mViewObj.TextTitle_Team.text = LangMgr.GetText("阵容");
        TurnPage(curPage);
    }
    private void InitTurnPage()
    {
        mChampionList = mCurRaceItem.RaceChampionList;
        // Worked example: 10 champions gives 10 / 8 = 1 by integer division, plus 1, so 2 pages.
        maxPage = (mCurRaceItem.RaceChampionCount / mMaxNumOnePage) + 1;
        // Turning off the Button component stops it from taking clicks at the page limits.
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;
        mViewObj.TextPageNum.text = LangMgr.GetText(string.Format("{0}/{1}", curPage, maxPage));
    }
    /// <summary>
    /// The parameter hides the curPage field, so the reply handler below redraws the page that was
    /// requested.
    /// </summary>
    private void TurnPage(int curPage)
    {
        // The page starts at (curPage-1)*8. If the cached list does not reach that index, the rows
        // must come from the server. For example, page 2 with 5 cached champions checks 5 <= 8 and
        // sends a request.
        if(mChampionList.Count<=(curPage-1)*mMaxNumOnePage)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullCupRaceChampion, delegate (BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                // Runs InitTurnPage again so the cached list and page count reflect the reply
                // before the rows are redrawn.
                InitTurnPage();
                FreshItem(curPage);
            });
            // Without a known champion count, start stays -1 and the last request argument is
            // true.
            int start = -1;
            if (mCurRaceItem.RaceChampionCount > 0)
            {
                // The start counts down from the total. For example, 20 champions on page 2 gives
                // 20 - 8 = 12, and Mathf.Max keeps the value from going below 0.
                start = Mathf.Max(0, mCurRaceItem.RaceChampionCount - (curPage - 1) * mMaxNumOnePage);
            }
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullCupRaceChampion(mCupRaceSort,start, mMaxNumOnePage, mCurRaceItem.RaceChampionCount <= 0), true);
        }
        else
        {
            FreshItem(curPage);
        }
    }
    private void FreshItem(int page)
    {
        // Takes up to eight champions starting at (page-1)*8 from the race item. An empty result
        // shows TextNull.
        List<RaceChampionItem> list = mCurRaceItem.GetRaceChampionList((page - 1) * mMaxNumOnePage, mMaxNumOnePage);
        mViewObj.TextNull.gameObject.SetActive(list.Count<=0);
        if (mItemObjList == null)
        {
            mItemObjList = new List<ChampionRankItem>();
        }
        mItemObjList = TAppUtility.Instance.AddViewInstantiate<ChampionRankItem>(mItemObjList, mViewObj.Part_ChampionRankItem, mViewObj.RootItem, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            RaceChampionItem rankItem = list[i];
            // The session number counts down. For example, with 20 champions, page 1 gives rows
            // 20, 19 and so on, and page 2 starts at 20 - 8 = 12.
            int idx = mCurRaceItem.RaceChampionCount - (page - 1) * mMaxNumOnePage - i;
            mItemObjList[i].InitItem(rankItem, idx);
        }

    }
    private void BtnEvt_TurnPage(int num)
    {
        curPage += num;
        // The page is clamped, then the button states and the label are refreshed, and then the
        // page is loaded. Clicking past the last page still reloads that last page.
        curPage = Mathf.Clamp(curPage, 1, maxPage);
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;
        mViewObj.TextPageNum.text = LangMgr.GetText(string.Format("{0}/{1}", curPage, maxPage));
        TurnPage(curPage);
    }
}
