/*
 * Builds three tower screens from pooled UI parts: a score sheet shown after a minigame, a ranking
 * board with four tabs and a daily ranking board with one list. Each window wraps its view in a
 * ViewObj on the first OpenWindow, opens, and then fills its rows through
 * TAppUtility.AddViewInstantiate, using the item list that call returns for indexing. The rank
 * rows and the player's own entry come from PlayerPrefsBridge.Instance.TowerAccessor. The tabbed
 * board asks the server for fresh data only when the current time is past the accessor's pull
 * time. Every button on the score sheet leads to Window_Tower, while the rank boards just close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Score sheet shown after a tower minigame, with one statistics row per entry and a build-progress
/// line; its height follows the number of rows.
/// </summary>
public class Window_TowerGameFinish : WindowBase
{
    #region 试图和数据
    private ViewObj mViewObj;
    /// <summary>
    /// Pooled row views; Init replaces this with the list AddViewInstantiate returns for
    /// statis.Count rows.
    /// </summary>
    private List<StatisObj> mStatisObjs = new List<StatisObj>();
    /// <summary>
    /// Holds the window's named child components, each looked up by name through GetCommon when the
    /// object is built.
    /// </summary>
    public class ViewObj
    {
        public Button BtnMask;
        public RectTransform BgDesc;
        public Text TextTitle;
        public Text TextProgress;
        public TextButton BtnOk;
        public Button BtnClose;
        public Text Title0;
        public Text Title1;
        public Text Title2;
        public Text Title3;
        public MGridLayoutGroup Grid;
        public GameObject Part_TowerStatis;
        public RectTransform Bg;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null) return;
            BtnMask = view.GetCommon<Button>("BtnMask");
            BgDesc = view.GetCommon<RectTransform>("BgDesc");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextProgress = view.GetCommon<Text>("TextProgress");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            BtnClose = view.GetCommon<Button>("BtnClose");
            Title0 = view.GetCommon<Text>("Title0");
            Title1 = view.GetCommon<Text>("Title1");
            Title2 = view.GetCommon<Text>("Title2");
            Title3 = view.GetCommon<Text>("Title3");
            Grid = view.GetCommon<MGridLayoutGroup>("Grid");
            Part_TowerStatis = view.GetCommon<GameObject>("Part_TowerStatis");
            Bg = view.GetCommon<RectTransform>("Bg");
        }
    }

    /// <summary>
    /// One statistics row: three numbers that depend on the game, plus the score. Init binds it to
    /// its own view.
    /// </summary>
    public class StatisObj : SmallViewObj
    {
        public Text TextNum0;
        public Text TextNum1;
        public Text TextNum2;
        public Text TextNum3;

        public StatisObj() { }

        public override void Init(UIViewBase view)
        {
            // A row that already has a View is not bound again, so calling Init again on a pooled
            // row leaves it as it is.
            if (this.View != null) return;
            base.Init(view);
            TextNum0 = view.GetCommon<Text>("TextNum0");
            TextNum1 = view.GetCommon<Text>("TextNum1");
            TextNum2 = view.GetCommon<Text>("TextNum2");
            TextNum3 = view.GetCommon<Text>("TextNum3");
        }

        /// <summary>
        /// TextNum3 always shows the score in default format. The other three columns depend on the
        /// game: FaMu uses one decimal place, so a Num0 of 3.14159 reads "3.1", and every other
        /// game uses plain ToString.
        /// </summary>
        public void InitItem(TowerGameStatis statis, TowerGameEnum gameEnum)
        {
            this.TextNum3.text = statis.Score.ToString();
            if (gameEnum == TowerGameEnum.FaMu)
            {
                this.TextNum0.text = statis.Num0.ToString("f1");
                this.TextNum1.text = statis.Num1.ToString("f1");
                this.TextNum2.text = statis.Num2.ToString("f1");
            }
            else
            {
                this.TextNum0.text = statis.Num0.ToString();
                this.TextNum1.text = statis.Num1.ToString();
                this.TextNum2.text = statis.Num2.ToString();
            }
        }
    }
    #endregion

    #region 打开关闭

    /// <summary>
    /// ViewObj is created on the first open only and reused afterwards. Each open then runs OpenWin
    /// and refills the titles, rows and button handlers from the arguments.
    /// </summary>
    public void OpenWindow(List<TowerGameStatis> gameStatis, int exp, TowerGameEnum gameEnum)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init(gameStatis, exp, gameEnum);
    }

    /// <summary>
    /// Reads mViewObj, so it needs the view object that OpenWindow builds.
    /// </summary>
    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("积分结算");
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        base.FreshConstText();
    }
    #endregion

    /// <summary>
    /// Sets the column titles for the game, one row per statistics entry, the window size and the
    /// progress line, where exp is the amount shown after "+".
    /// </summary>
    private void Init(List<TowerGameStatis> statis, int exp, TowerGameEnum gameEnum)
    {
        this.mViewObj.Title3.text = LangMgr.GetText("游戏得分");
        // An enum value outside these three cases leaves Title0 to Title2 holding whatever text
        // they had before.
        switch (gameEnum)
        {
            case TowerGameEnum.FaMu:
                this.mViewObj.Title0.text = LangMgr.GetText("力度");
                this.mViewObj.Title1.text = LangMgr.GetText("体力");
                this.mViewObj.Title2.text = LangMgr.GetText("速度");
                break;
            case TowerGameEnum.DaDiShu:
                this.mViewObj.Title0.text = LangMgr.GetText("蓝宝石");
                this.mViewObj.Title1.text = LangMgr.GetText("红宝石");
                this.mViewObj.Title2.text = LangMgr.GetText("误伤数");
                break;
            case TowerGameEnum.ZhaoGong:
                this.mViewObj.Title0.text = LangMgr.GetText("普通成功");
                this.mViewObj.Title1.text = LangMgr.GetText("二连成功");
                this.mViewObj.Title2.text = LangMgr.GetText("三连成功");
                break;
        }
        // The loop below indexes the returned list from 0 to statis.Count - 1, so it must hold at
        // least statis.Count rows.
        this.mStatisObjs = TAppUtility.Instance.AddViewInstantiate(this.mStatisObjs, this.mViewObj.Part_TowerStatis, this.mViewObj.Grid, statis.Count);
        for (int i = 0; i < statis.Count; i++)
        {
            this.mStatisObjs[i].InitItem(statis[i], gameEnum);
        }
        // The size depends only on the row count, not on what the rows contain.
        SetWindowSize(statis.Count);
        // Close, OK and the mask all run the same handler, OpenTowerWindow.
        mViewObj.BtnClose.SetOnAduioClick(OpenTowerWindow);
        mViewObj.BtnOk.SetOnAduioClick(OpenTowerWindow);
        mViewObj.BtnMask.SetOnClick(OpenTowerWindow);
        // The level-up flag is cleared as soon as it is read, so the floor-level line shows once
        // for each time the flag is set. Later sheets show only the progress, for example "+30"
        // for an exp of 30.
        if (TempStorage.Instance.IsTowerLevelUp)
        {
            TempStorage.Instance.IsTowerLevelUp = false;
            mViewObj.TextProgress.text = LangMgr.GetTextFormat("建设进度：+{0}  通天塔高度升高至{1}层", exp, PlayerPrefsBridge.Instance.TowerAccessor.MyTowerInfo.TowerLevel);
        }
        else
        {
            mViewObj.TextProgress.text = LangMgr.GetTextFormat("建设进度：+{0}", exp);
        }
    }

    /// <summary>
    /// Opens Window_Tower with CloseUIEvent.CloseAll and then calls that window's OpenWindow.
    /// </summary>
    private void OpenTowerWindow()
    {
        Window_Tower window_Tower = UIRootMgr.Instance.OpenWindow<Window_Tower>(WinName.Window_Tower, CloseUIEvent.CloseAll);
        window_Tower.OpenWindow();
    }

    /// <summary>
    /// The description box grows by 55 for each row after the first, and the outer background is a
    /// fixed 385.5 taller than that box. BgDesc must be set first because Bg reads its new height.
    /// For 3 rows, BgDesc is 143 + 2 × 55 = 253 high and Bg is 385.5 + 253 = 638.5 high.
    /// </summary>
    private void SetWindowSize(int statisNum)
    {
        this.mViewObj.BgDesc.sizeDelta = new Vector2(789.4f, 143 + (statisNum - 1) * 55);
        this.mViewObj.Bg.sizeDelta = new Vector2(879f, 385.5f + this.mViewObj.BgDesc.sizeDelta.y);
    }
}


/// <summary>
/// Ranking board whose four tabs each map to a TowerRankEnum value. It shows cached ranks, and
/// pulls from the server first once the pull time for that board has passed.
/// </summary>
public class Window_TowerRank : WindowBase
{
    #region 试图和数据
    private ViewObj mViewObj;
    /// <summary>
    /// Pooled rank rows, created on the first call to the list Init and passed back through
    /// AddViewInstantiate on each later call.
    /// </summary>
    private List<RankItemObj> mRankItemList;

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ItemTowerRank;
        public Text TextTitle;
        public Text TextTitle_Name;
        public Text TextTitle_Num;
        public Text TextTitle_Rank;
        public ScrollRect ScrollView;
        public Text TextNull;
        public MGridLayoutGroup RootItem;
        public Button BtnClose;
        public TextButton BtnRank0;
        public TextButton BtnRank1;
        public TextButton BtnRank2;
        public TextButton BtnRank3;
        /// <summary>
        /// The order of this list fixes tab index i to TowerRankEnum value i + 1, both in Init and
        /// in BtnEvt_OpenTowerRank.
        /// </summary>
        public List<TextButton> BtnTabRankList = new List<TextButton>();

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null) return;
            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_ItemTowerRank = view.GetCommon<GameObject>("Part_ItemTowerRank");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTitle_Name = view.GetCommon<Text>("TextTitle_Name");
            TextTitle_Num = view.GetCommon<Text>("TextTitle_Num");
            TextTitle_Rank = view.GetCommon<Text>("TextTitle_Rank");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            TextNull = view.GetCommon<Text>("TextNull");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            BtnClose = view.GetCommon<Button>("BtnClose");
            BtnRank0 = view.GetCommon<TextButton>("BtnRank0");
            BtnRank1 = view.GetCommon<TextButton>("BtnRank1");
            BtnRank2 = view.GetCommon<TextButton>("BtnRank2");
            BtnRank3 = view.GetCommon<TextButton>("BtnRank3");
            BtnTabRankList = new List<TextButton>()
            {
                BtnRank0,
                BtnRank1,
                BtnRank2,
                BtnRank3,
            };
        }

        /// <summary>
        /// index is the 0-based tab position, which is the enum value minus one.
        /// </summary>
        public void SelectTabBtn(int index)
        {
            TAppUtility.Instance.SelectTabBtn(BtnTabRankList, index);
        }
    }

    /// <summary>
    /// One rank row. The player's own row gets a green background and the player's current medal.
    /// </summary>
    public class RankItemObj : SmallViewObj
    {
        public Text TextName;
        public Text TextNum;
        public Text TextRank;
        public Image Bg;
        public Image IconMedal;

        public RankItemObj() { }

        public override void Init(UIViewBase view)
        {
            if (this.View != null) return;
            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextNum = view.GetCommon<Text>("TextNum");
            TextRank = view.GetCommon<Text>("TextRank");
            Bg = view.GetCommon<Image>("Bg");
            IconMedal = view.GetCommon<Image>("IconMedal");
        }

        /// <summary>
        /// Rank is 0-based and shown plus one, so a Rank of 0 reads "1". The self row takes its
        /// medal from the player's current medal index rather than the item's TitleIconIdx, and
        /// turns green (85, 199, 86); other rows stay white.
        /// </summary>
        public void InitItem(RankPlayerItem rankItem, bool isSelf)
        {
            Bg.color = isSelf ? new Color(85f / 255, 199f / 255, 86f / 255) : Color.white;
            TextName.text = rankItem.Name;
            TextNum.text = TUtility.GetLargerNumStr(rankItem.Num);
            TextRank.text = (rankItem.Rank + 1).ToString();
            //勋章
            int iconIdx = isSelf ? PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx : rankItem.TitleIconIdx;
            this.IconMedal.overrideSprite = CMedal.GetMedalSprite(iconIdx);
        }
    }
    #endregion

    #region 打开关闭

    /// <summary>
    /// The close and mask buttons only close this window. Init then selects and fills the requested
    /// tab.
    /// </summary>
    public void OpenWindow(TowerRankEnum rankEnum)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        mViewObj.BtnClose.SetOnAduioClick(() => { this.CloseWindow(); });
        mViewObj.BtnMask.SetOnClick(() => { this.CloseWindow(); });
        Init(rankEnum);
    }

    /// <summary>
    /// TextTitle_Num is not set here, because Init sets it for each tab to either floor or score.
    /// </summary>
    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("排行榜");
        mViewObj.TextTitle_Name.text = LangMgr.GetText("玩家名称");
        mViewObj.TextTitle_Rank.text = LangMgr.GetText("排名");
        mViewObj.TextNull.text = LangMgr.GetText("暂无人入榜");
        mViewObj.BtnRank0.TextBtn.text = LangMgr.GetText("楼层榜");
        mViewObj.BtnRank1.TextBtn.text = LangMgr.GetText("伐木榜");
        mViewObj.BtnRank2.TextBtn.text = LangMgr.GetText("挖矿榜");
        mViewObj.BtnRank3.TextBtn.text = LangMgr.GetText("招工榜");
        base.FreshConstText();
    }
    #endregion

    private void Init(TowerRankEnum rankEnum)
    {
        //排行榜标签
        for (int i = 0; i < mViewObj.BtnTabRankList.Count; i++)
        {
            // The value is copied into a new local on each pass because a for-loop variable is
            // shared across iterations; capturing i directly would give every tab the final value.
            // Tab 0 maps to enum value 1 and tab 3 to value 4.
            TowerRankEnum tempEnum = (TowerRankEnum)(i + 1);
            mViewObj.BtnTabRankList[i].SetOnAduioClick(() => BtnEvt_OpenTowerRank(tempEnum));
        }
        // Shows the requested tab straight away, the same as pressing its button.
        BtnEvt_OpenTowerRank(rankEnum);
    }


    /// <summary>
    /// Shows a tab either after a server pull or straight from the cache. If the current time in
    /// milliseconds is past the accessor's pull time for this board, a handler for the
    /// PullTowerRank reply is registered before the request is sent. That handler clears the
    /// loading flag, highlights the tab and renders the accessor's lists. Otherwise the highlight
    /// and render run at once.
    /// </summary>
    private void BtnEvt_OpenTowerRank(TowerRankEnum rankEnum)
    {
        TowerAccessor towerAccessor = PlayerPrefsBridge.Instance.TowerAccessor;
        long pullTime = towerAccessor.GetPullRankTime(rankEnum);
        if (AppTimer.CurTimeStampMsSecond > pullTime)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerRank, (ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                mViewObj.SelectTabBtn((int)rankEnum - 1);
                Init(towerAccessor.GetRankItemList(rankEnum), towerAccessor.GetSelfRankItem(rankEnum), rankEnum);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullTowerRank(rankEnum), true);
        }
        else
        {
            mViewObj.SelectTabBtn((int)rankEnum - 1);
            Init(towerAccessor.GetRankItemList(rankEnum), towerAccessor.GetSelfRankItem(rankEnum), rankEnum);
        }
    }

    /// <summary>
    /// Renders rankList in order and marks the row whose index equals selfRankItem.Rank, so
    /// rankList[i] must hold rank i. A player who is ranked (Rank &gt;= 0) but falls beyond the
    /// list gets one extra row with their name and medal. Example: with 50 entries, a Rank of 120
    /// gives 51 rows and the last one reads "121", while a Rank of 49 highlights the last of the
    /// 50.
    /// </summary>
    public void Init(List<RankPlayerItem> rankList, RankPlayerItem selfRankItem, TowerRankEnum rankEnum)
    {
        // The number column says floor only for the Tower board; every other board shows score.
        this.mViewObj.TextTitle_Num.text = rankEnum == TowerRankEnum.Tower ? LangMgr.GetText("楼层") : LangMgr.GetText("分数");
        // Scrolls back to the top whenever the tab changes.
        this.mViewObj.ScrollView.normalizedPosition = Vector2.one;
        this.mViewObj.ScrollView.enabled = true;
        if (mRankItemList == null) { this.mRankItemList = new List<RankItemObj>(); }
        // A null list counts as empty and takes the same path as a list with no entries.
        int listCount = rankList == null ? 0 : rankList.Count;
        // This runs before the empty check, so an empty board also passes a count of 0 to the pool
        // before TextNull is shown.
        this.mRankItemList = TAppUtility.Instance.AddViewInstantiate(this.mRankItemList, this.mViewObj.Part_ItemTowerRank, this.mViewObj.RootItem, listCount);
        if (listCount <= 0)
        {
            this.mViewObj.TextNull.gameObject.SetActive(true);
            return;
        }
        else
        {
            this.mViewObj.TextNull.gameObject.SetActive(false);
        }
        bool isfind = false;
        for (int i = 0; i < rankList.Count; i++)
        {
            if (i == selfRankItem.Rank)
            {
                isfind = true;
                this.mRankItemList[i].InitItem(rankList[i], true);
            }
            else
            {
                this.mRankItemList[i].InitItem(rankList[i], false);
            }
        }
        //排名靠后
        if (isfind == false && selfRankItem.Rank >= 0)
        {
            // The self entry is given the player's own name and current medal before it is
            // displayed.
            selfRankItem.Name = PlayerPrefsBridge.Instance.PlayerData.Name;
            selfRankItem.TitleIconIdx = PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx;
            // Asks for one more row than the list holds, so that index rankList.Count exists for
            // the self row.
            this.mRankItemList = TAppUtility.Instance.AddViewInstantiate(this.mRankItemList
                , this.mViewObj.Part_ItemTowerRank, this.mViewObj.RootItem, rankList.Count + 1);
            this.mRankItemList[rankList.Count].InitItem(selfRankItem, true);
        }
    }
}


/// <summary>
/// Version of the rank board with a single list: no tabs and no server pull, and the number column
/// always shows score. Rows come straight from the accessor's cached lists for the board given.
/// </summary>
public class Window_TowerRankToday : WindowBase
{
    #region 试图和数据
    private ViewObj mViewObj;
    private List<RankItemObj> mRankItemList;

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ItemTowerRank;
        public Text TextTitle;
        public Text TextTitle_Name;
        public Text TextTitle_Num;
        public Text TextTitle_Rank;
        public ScrollRect ScrollView;
        public Text TextNull;
        public MGridLayoutGroup RootItem;
        public Button BtnClose;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null) return;
            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_ItemTowerRank = view.GetCommon<GameObject>("Part_ItemTowerRank");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTitle_Name = view.GetCommon<Text>("TextTitle_Name");
            TextTitle_Num = view.GetCommon<Text>("TextTitle_Num");
            TextTitle_Rank = view.GetCommon<Text>("TextTitle_Rank");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            TextNull = view.GetCommon<Text>("TextNull");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }

    public class RankItemObj : SmallViewObj
    {
        public Text TextName;
        public Text TextNum;
        public Text TextRank;
        public Image Bg;
        public Image IconMedal;

        public RankItemObj() { }

        public override void Init(UIViewBase view)
        {
            if (this.View != null) return;
            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextNum = view.GetCommon<Text>("TextNum");
            TextRank = view.GetCommon<Text>("TextRank");
            Bg = view.GetCommon<Image>("Bg");
            IconMedal = view.GetCommon<Image>("IconMedal");
        }

        /// <summary>
        /// Works the same as the tabbed board's rows: Rank is shown plus one, and the self row is
        /// green and shows the player's own medal.
        /// </summary>
        public void InitItem(RankPlayerItem rankItem, bool isSelf)
        {
            Bg.color = isSelf ? new Color(85f / 255, 199f / 255, 86f / 255) : Color.white;
            TextName.text = rankItem.Name;
            TextNum.text = TUtility.GetLargerNumStr(rankItem.Num);
            TextRank.text = (rankItem.Rank + 1).ToString();
            //勋章
            int iconIdx = isSelf ? PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx : rankItem.TitleIconIdx;
            this.IconMedal.overrideSprite = CMedal.GetMedalSprite(iconIdx);
        }
    }
    #endregion

    #region 打开关闭

    public void OpenWindow(TowerRankEnum rankEnum)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        mViewObj.BtnClose.SetOnAduioClick(() => { this.CloseWindow(); });
        mViewObj.BtnMask.SetOnClick(() => { this.CloseWindow(); });
        Init(rankEnum);
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("今日排行榜");
        mViewObj.TextTitle_Name.text = LangMgr.GetText("玩家名称");
        mViewObj.TextTitle_Rank.text = LangMgr.GetText("排名");
        mViewObj.TextNull.text = LangMgr.GetText("暂无人入榜");
        mViewObj.TextTitle_Num.text = LangMgr.GetText("分数");
        base.FreshConstText();
    }
    #endregion

    /// <summary>
    /// Reads the cached list and the self entry for rankEnum and passes them to the public Init
    /// without checking any time.
    /// </summary>
    private void Init(TowerRankEnum rankEnum)
    {
        List<RankPlayerItem> rankList = PlayerPrefsBridge.Instance.TowerAccessor.GetRankItemList(rankEnum);
        RankPlayerItem selfRankItem = PlayerPrefsBridge.Instance.TowerAccessor.GetSelfRankItem(rankEnum);
        Init(rankList, selfRankItem, rankEnum);
    }

    /// <summary>
    /// Renders the same way as Window_TowerRank.Init: index i must hold rank i, a ranked player
    /// beyond the list gets one appended row, and a null or empty list shows TextNull.
    /// </summary>
    public void Init(List<RankPlayerItem> rankList, RankPlayerItem selfRankItem, TowerRankEnum rankEnum)
    {
        this.mViewObj.ScrollView.normalizedPosition = Vector2.one;
        this.mViewObj.ScrollView.enabled = true;
        if (mRankItemList == null) { this.mRankItemList = new List<RankItemObj>(); }
        int listCount = rankList == null ? 0 : rankList.Count;
        this.mRankItemList = TAppUtility.Instance.AddViewInstantiate(this.mRankItemList, this.mViewObj.Part_ItemTowerRank, this.mViewObj.RootItem, listCount);
        if (listCount <= 0)
        {
            this.mViewObj.TextNull.gameObject.SetActive(true);
            return;
        }
        else
        {
            this.mViewObj.TextNull.gameObject.SetActive(false);
        }
        bool isfind = false;
        for (int i = 0; i < rankList.Count; i++)
        {
            if (i == selfRankItem.Rank)
            {
                isfind = true;
                this.mRankItemList[i].InitItem(rankList[i], true);
            }
            else
            {
                this.mRankItemList[i].InitItem(rankList[i], false);
            }
        }
        //排名靠后
        if (isfind == false && selfRankItem.Rank >= 0)
        {
            selfRankItem.Name = PlayerPrefsBridge.Instance.PlayerData.Name;
            selfRankItem.TitleIconIdx = PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx;
            this.mRankItemList = TAppUtility.Instance.AddViewInstantiate(this.mRankItemList
                , this.mViewObj.Part_ItemTowerRank, this.mViewObj.RootItem, rankList.Count + 1);
            this.mRankItemList[rankList.Count].InitItem(selfRankItem, true);
        }
    }
}
