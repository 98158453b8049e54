/*
 * Shows the point stage of a cup race: remaining challenges, next opponent and rank, the player's
 * own rank, points and win/loss counts, and two countdowns. InitMyRaceInfo reads the cached race
 * item and works out the deadlines, and Update calls FreshTime every 30 frames. When a deadline
 * passes, FreshTime either re-runs InitMyRaceInfo or sends a one-time PullCupRace request; that
 * request's handler re-inits the parent window. The challenge and rank buttons send their own
 * requests, and their handlers call InitMyRaceInfo again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_CupRacePointStage : SubPanel
{
    ViewObj mViewObj;
    Window_CupRace mFatherWindow;
    CupRaceItem mCupRaceItem;

    /// <summary>
    /// Set on the first InitMyRaceInfo; until then Update does nothing, because FreshTime needs
    /// mCupRaceItem.
    /// </summary>
    bool mIsRankStage;
    /// <summary>
    /// One-shot flags so each deadline triggers at most one server pull per InitMyRaceInfo.
    /// </summary>
    bool mCanPullRaceInfo;
    int mCurCupRaceSort;
    bool isCompeteEnd;

    long mPointStageEndTime;
    long mFreshChallengeTime;
    bool mCanPullChallengeNum;
    /// <summary>
    /// Blocks recursion: InitMyRaceInfo ends by calling FreshTime, which can call InitMyRaceInfo
    /// again.
    /// </summary>
    bool mIsReIniting;


    public Panel_CupRacePointStage()
    {
    }

    /// <summary>
    /// Also the refresh path, called after a challenge, after a rank pull and from FreshTime, so
    /// all derived state is recomputed here on every call.
    /// </summary>
    public void InitMyRaceInfo(Window_CupRace fatherWindow, int cupRaceSort)
    {
        mIsRankStage = true;
        mFatherWindow = fatherWindow;

        if (mViewObj == null)
            mViewObj = new ViewObj(this.gameObject.GetComponent<UIViewBase>());

        mCurCupRaceSort = cupRaceSort;
        mCupRaceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(mCurCupRaceSort);

        // If the next challenge refresh falls after the competition deadline, the refresh
        // countdown is turned off; a zero time disables that block in FreshTime.
        if(mCupRaceItem.NextFreshTime > mCupRaceItem.PointStageCompeteEndTime)
        {
            mCanPullChallengeNum = false;
            mFreshChallengeTime = 0;
            mViewObj.TextFreshTime.text = string.Empty;
        }
        else
        {
            // A 30 second margin is added after the refresh time before pulling. The pull is
            // allowed only if that moment is still ahead.
            mFreshChallengeTime = mCupRaceItem.NextFreshTime + 30 * 1000;
            mCanPullChallengeNum = mFreshChallengeTime > AppTimer.CurTimeStampMsSecond;
        }
        

        // The competition counts as ended 30 seconds after its end time. The tracked deadline then
        // moves to the point stage end plus 30 seconds, and the title switches to the countdown to
        // the knockout stage.
        isCompeteEnd = mCupRaceItem.PointStageCompeteEndTime + 30 * 1000 < AppTimer.CurTimeStampMsSecond;
        mPointStageEndTime = isCompeteEnd ? mCupRaceItem.PointStageEndTime + 30 * 1000 : mCupRaceItem.PointStageCompeteEndTime;
        mCanPullRaceInfo = mPointStageEndTime > AppTimer.CurTimeStampMsSecond;

        mViewObj.TextTitleEndTime.text = isCompeteEnd ? LangMgr.GetText("距离淘汰赛开始时间：") : LangMgr.GetText("距离比斗结束时间：");

        var pointStageInfo = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(mCurCupRaceSort).PointStageInfo;

        UIExtend.SetOnAduioClick(mViewObj.BtnFresh, () => PullCupRaceInfo(mCurCupRaceSort));
        mViewObj.TextEnemyNum.text =  LangMgr.GetTextFormat("剩余挑战次数：{0}", pointStageInfo.GetReaminChallengeNum());

        string nextEnemyName = pointStageInfo.EnemyName;
        // Ranks are stored zero-based and shown one-based, for example rank 0 displays as 1.
        string nextEnemyRank = (pointStageInfo.EnemyRank + 1).ToString();
       
        if (pointStageInfo.GetReaminChallengeNum() <= 0)
        {
            nextEnemyName = LangMgr.GetText("无");
            nextEnemyRank = LangMgr.GetText("无");
            mViewObj.BtnStartBattle.Enabled = false;
        }
        else
        {
            // An empty opponent name falls back to the name of the cup race's configured battle
            // setting.
            if(nextEnemyName == string.Empty)
            {
                var cupRace = CCupRace.Fetcher.GetCCupRaceBySortNoCopy(mCurCupRaceSort);
                nextEnemyName = CBattleSetting.GetName(cupRace.BattleSetting);
            }

            // A negative rank means unranked, and ranks above 1000 are shown as 1000+.
            if (pointStageInfo.EnemyRank < 0)
                nextEnemyRank = "无";
            else if (pointStageInfo.EnemyRank > 1000)
                nextEnemyRank = "1000+";

            // Challenges are allowed only until the competition end time, without the 30 second
            // margin.
            mViewObj.BtnStartBattle.Enabled = AppTimer.CurTimeStampMsSecond < mCupRaceItem.PointStageCompeteEndTime;
        }

        mViewObj.TextNextEnemy.text = LangMgr.GetTextFormat("下个对手：{0}", nextEnemyName);
        mViewObj.TextNextEnemyRank.text = LangMgr.GetTextFormat("对手排名：{0}", nextEnemyRank);


        string myRankText = (pointStageInfo.MyRank + 1).ToString();
        if (pointStageInfo.MyRank < 0)
            myRankText = "无";
        else if (pointStageInfo.MyRank > 1000)
            myRankText = "1000+";

        mViewObj.TextMyRank.text = LangMgr.GetTextFormat("我的排名：{0}", myRankText);
        mViewObj.TextMyPoint.text = LangMgr.GetTextFormat("我的积分：{0}", pointStageInfo.MyPoint);
        mViewObj.TextWinNum.text = LangMgr.GetTextFormat("胜/负场次：{0}/{1}",
            pointStageInfo.ChallengeWinNum,
            pointStageInfo.ChallengeFailNum);
        
        UIExtend.SetOnAduioClick(mViewObj.BtnStartBattle, this.BtnEvt_CupRaceChallenge);
        UIExtend.SetOnAduioClick(mViewObj.BtnPointRank, this.BtnEvt_CupRacePointRank);

        FreshTime();
    }

    #region Ticker
    /// <summary>
    /// Does nothing until InitMyRaceInfo has set mIsRankStage.
    /// </summary>
    void Update()
    {
        if (mIsRankStage)
        {
            if (Time.frameCount % 30 == 0)
            {
                FreshTime();
            }
        }
    }

    void FreshTime()
    {
        // Zero means no refresh countdown applies. After the countdown expires, the info is pulled
        // once.
        if (mFreshChallengeTime > 0)
        {
            long leftSceond = mFreshChallengeTime - AppTimer.CurTimeStampMsSecond;
            if (leftSceond > 0)
            {
                mViewObj.TextFreshTime.text = LangMgr.GetTextFormat("({0}后刷新)", TUtility.GetStringTime(ClassExtensionUtils.ToInt_1000(leftSceond), TimeUnit.Second));
            }
            else
            {
                mViewObj.TextFreshTime.text = LangMgr.GetText("(已刷新)");
                if (mCanPullChallengeNum)
                {
                    mCanPullChallengeNum = false;
                    PullCupRaceInfo(mCurCupRaceSort);
                }
            }
        }

        // The refresh button stays disabled while NextPullPointRankTime is in the future, with the
        // remaining value from ToInt_1000 in its label.
        long leftMilliTime = mCupRaceItem.NextPullPointRankTime - AppTimer.CurTimeStampMsSecond;
        if (leftMilliTime > 0)
        {
            mViewObj.BtnFresh.TextBtn.text = LangMgr.GetTextFormat("刷新（{0}）",leftMilliTime.ToInt_1000());
            mViewObj.BtnFresh.Enabled = false;
        }
        else
        {
            mViewObj.BtnFresh.TextBtn.text = LangMgr.GetText("刷新");
            mViewObj.BtnFresh.Enabled = true;
        }

        long leftPointStageMilliTime = mPointStageEndTime - AppTimer.CurTimeStampMsSecond;
        // Once the competition deadline passes, InitMyRaceInfo is re-run so isCompeteEnd and the
        // deadline are recomputed. The end text then counts down to the point stage end plus 30
        // seconds.
        if(leftPointStageMilliTime < 0)
        {
            if(!isCompeteEnd)
            {
                // Without this guard, a deadline still in the past after re-init would have
                // InitMyRaceInfo and FreshTime call each other without end.
                if (!mIsReIniting)
                {
                    mIsReIniting = true;
                    try
                    {
                        InitMyRaceInfo(mFatherWindow, mCurCupRaceSort);
                    }
                    finally
                    {
                        mIsReIniting = false;
                    }
                }
                leftPointStageMilliTime = mCupRaceItem.PointStageEndTime + 30 * 1000 - AppTimer.CurTimeStampMsSecond;
                mViewObj.TextEndTime.text = TUtility.GetStringTime(ClassExtensionUtils.ToInt_1000(leftPointStageMilliTime), TimeUnit.Second);
            }
            else
            {
                // Both deadlines have passed, so the race info is pulled once and the parent
                // window rebuilds the view.
                mViewObj.TextEndTime.text = LangMgr.GetText("已刷新");
                if (mCanPullRaceInfo)
                {
                    mCanPullRaceInfo = false;
                    PullCupRaceInfo(mCurCupRaceSort);
                }
            }
        }
        else
        {
            mViewObj.TextEndTime.text = TUtility.GetStringTime(ClassExtensionUtils.ToInt_1000(leftPointStageMilliTime), TimeUnit.Second);
        }
    }
    #endregion

    #region Click CallBack
    /// <summary>
    /// The handler is registered on GameClient and re-inits the parent window for the sort, which
    /// rebuilds the panels. The request uses the sort from the config fetched for cupRaceSort.
    /// </summary>
    void PullCupRaceInfo(int cupRaceSort)
    {
        if(mCupRaceItem != null)
        {
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullCupRace, (ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                mFatherWindow.Init(cupRaceSort);
            });
            var cupRaceData = CCupRace.Fetcher.GetCCupRaceBySortNoCopy(cupRaceSort);
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullCupRace(cupRaceData.Sort));
        }
    }

    void BtnEvt_CupRaceChallenge()
    {
        var pointStageInfo = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(mCurCupRaceSort).PointStageInfo;

        // With no challenges left, the request is stopped only if ShowStatus returns true;
        // otherwise the challenge request is still sent.
        if (pointStageInfo.GetReaminChallengeNum() <= 0)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOBBY_WARN_TIAO_ZHAN_CI_SHU_BU_ZU))
                return;
        }

        this.RegisterNetCodeHandlerSym(SymmetricEnum.CupRaceChallenge, S2C_CupRaceChallenge);
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CupRaceChallenge(mCurCupRaceSort));
    }

    /// <summary>
    /// Clears the loading flag and redraws the panel from the cached race item after a challenge
    /// reply.
    /// </summary>
    void S2C_CupRaceChallenge(System.IO.BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        InitMyRaceInfo(mFatherWindow, mCurCupRaceSort);
    }

    void BtnEvt_CupRacePointRank()
    {
        var raceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(mCurCupRaceSort);
        // Before NextPullRankListTime, the rank window opens from cached data without a request;
        // after it, the list is pulled first and the panel redrawn.
        if (AppTimer.CurTimeStampMsSecond > raceItem.NextPullRankListTime)
        {
            this.RegisterNetCodeHandlerSym(SymmetricEnum.PullCupRaceRank, (ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                InitMyRaceInfo(mFatherWindow, mCurCupRaceSort);
                var windowRank = UIRootMgr.Instance.OpenWindow<Window_RaceRank>(WinName.Window_RaceRank);
                windowRank.OpenWindow();
                windowRank.Init(raceItem.PointStageInfo.PoinRankList, raceItem.PointStageInfo.MyRank, false);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullCupRaceRank(mCurCupRaceSort));
        }
        else
        {
            var windowRank = UIRootMgr.Instance.OpenWindow<Window_RaceRank>(WinName.Window_RaceRank);
            windowRank.OpenWindow();
            windowRank.Init(raceItem.PointStageInfo.PoinRankList, raceItem.PointStageInfo.MyRank, false);
        }
    }
    #endregion

    /// <summary>
    /// Looks up the point stage widgets by name from the panel's UIViewBase.
    /// </summary>
    public class ViewObj
    {
        public Text TextTitle_BiSaiXinXi;
        public Text TextEnemyNum;
        public Text TextNextEnemy;
        public Text TextNextEnemyRank;
        public Text TextTitle_WoDeXinXi;
        public Text TextMyRank;
        public Text TextMyPoint;
        public Text TextWinNum;
        public TextButton BtnStartBattle;
        public TextButton BtnPointRank;
        public Text TextFreshTime;
        public TextButton BtnFresh;
        public Text TextTitleEndTime;
        public Text TextEndTime;


        public ViewObj(UIViewBase view)
        {
            if (TextTitle_BiSaiXinXi != null)
                return;

            TextTitle_BiSaiXinXi = view.GetCommon<Text>("TextTitle_BiSaiXinXi");
            TextEnemyNum = view.GetCommon<Text>("TextEnemyNum");
            TextNextEnemy = view.GetCommon<Text>("TextNextEnemy");
            TextNextEnemyRank = view.GetCommon<Text>("TextNextEnemyRank");
            TextTitle_WoDeXinXi = view.GetCommon<Text>("TextTitle_WoDeXinXi");
            TextMyRank = view.GetCommon<Text>("TextMyRank");
            TextMyPoint = view.GetCommon<Text>("TextMyPoint");
            TextWinNum = view.GetCommon<Text>("TextWinNum");
            BtnStartBattle = view.GetCommon<TextButton>("BtnStartBattle");
            BtnPointRank = view.GetCommon<TextButton>("BtnPointRank");
            TextFreshTime = view.GetCommon<Text>("TextFreshTime");
            BtnFresh = view.GetCommon<TextButton>("BtnFresh");

            TextTitleEndTime = view.GetCommon<Text>("TextTitleEndTime");
            TextEndTime = view.GetCommon<Text>("TextEndTime");
        }
    }
}
