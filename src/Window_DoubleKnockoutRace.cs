/*
 * Shows the knockout stage of one double race as pages, one per round, with a win-group panel and
 * a lose-group panel, a countdown to the next battle, and a player-info popup. OpenWindow opens on
 * the current round's page; paging and timer refreshes go through SwitchToRaceRound and
 * InitRoundRace. SwitchToRaceRound pulls a round from the server when it has been reached but is
 * not cached yet, then InitRoundRace redraws both panels and the timer. Update calls FreshTime
 * every 30 frames, which pulls once when a round is more than a minute overdue. Player details are
 * cached per player until their NextPullTime and dropped when the window closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_DoubleKnockoutRace : WindowBase
{
    private ViewObj mViewObj;

    private Panel_DoubleRaceKnockoutGroup mPanelGroupWin;
    private Panel_DoubleRaceKnockoutGroup mPanelGroupLose;

    private int mCurRaceSort;

    /// <summary>
    /// Round shown on the current page, always curPage - 1; the timer pull and redraw use it.
    /// </summary>
    private int mCurRound;
    private bool mIsBattleOver;
    private long mNextRoundTime;
    private bool mCanPullBattleInfo;

    private int curPage = 1; // 当前那一个page,16进8的时候 1表示16 2表示 8
    private int maxPage = 1; // 当前一共有几个page

    /// <summary>
    /// Cache of player details; an entry is pulled again once its NextPullTime has passed.
    /// </summary>
    private Dictionary<long, RaceOtherPlayer> mRacePlayerDic = new Dictionary<long, RaceOtherPlayer>(); // playerIdx*1000000000+raceSort

    public Window_DoubleKnockoutRace() { }

    public void OpenWindow(int curSort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        if (mPanelGroupWin == null)
        {
            mPanelGroupWin = this.AddSubPanel<Panel_DoubleRaceKnockoutGroup>(mViewObj.PanelGroupWin);
        }

        if (mPanelGroupLose == null)
        {
            mPanelGroupLose = this.AddSubPanel<Panel_DoubleRaceKnockoutGroup>(mViewObj.PanelGroupLose);
        }

        OpenWin();

        mCurRaceSort = curSort;
        UIExtend.SetOnAduioClick(mViewObj.BtnQA, () => { UIRootMgr.Instance.Introduce.ShowIntroduce("desc_champion_race"); });
        DoubleRaceItem curRaceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        // Starts on the page of the current round, capped at the last page. Example: a table
        // length of 5 gives at most 4 pages; KnockoutRound 2 opens page 3 (round 2), and
        // KnockoutRound 6 opens page 4.
        curPage = Mathf.Min(curRaceItem.KnockoutRound + 1, GameConstUtils.time_double_race_knockout_battle.Length - 1);

        SwitchToRaceRound(curPage - 1);
    }

    /// <summary>
    /// Reopens both group panels and passes this window to them.
    /// </summary>
    public override void FreshInfo()
    {
        base.FreshInfo();
        mPanelGroupWin.OpenPanel(this);
        mPanelGroupLose.OpenPanel(this);
    }

    /// <summary>
    /// Draws a round, first pulling it from the server if the knockout stage is running (or the
    /// group stage has ended by time), the round has been reached, and the lose-group cache has no
    /// entry for it. Later rounds and earlier stages are drawn from whatever is cached.
    /// </summary>
    private void SwitchToRaceRound(int round)
    {
        DoubleRaceItem curRaceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        if (curRaceItem.DoubleRaceStage == DoubleRaceStage.Knockout || (curRaceItem.DoubleRaceStage == DoubleRaceStage.Group && AppTimer.CurTimeStampMsSecond > curRaceItem.GroupRaceEndTime))
        {
            if (round <= curRaceItem.KnockoutRound && !curRaceItem.KnockoutPlayerDicLose.ContainsKey(round))
            {
                RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceKnockoutRound, delegate (System.IO.BinaryReader ios)
                {
                    UIRootMgr.Instance.IsLoading = false;
                    InitRoundRace(round);
                });
                GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleKnockoutRound(mCurRaceSort, round), true);
            }
            else
            {
                InitRoundRace(round);
            }
        }
        else
        {
            InitRoundRace(round);
        }

        // The change-group button is only active for players who joined this race.
        if (!curRaceItem.IsJoinRace())
        {
            mViewObj.BtnChangeGroup.Enabled = false;
            mViewObj.BtnChangeGroup.TextBtn.color = TUtility.Color_Text_Disable;
        }
        else
        {
            mViewObj.BtnChangeGroup.Enabled = true;
            mViewObj.BtnChangeGroup.TextBtn.color = TUtility.Color_Btn_Enable;
            UIExtend.SetOnAduioClick(mViewObj.BtnChangeGroup, BtnEvt_ChangeGroup);
        }
    }

    /// <summary>
    /// Redraws everything for a round: labels, both panels (the win group first, then the lose
    /// group), page buttons, timer and page label.
    /// </summary>
    private void InitRoundRace(int round)
    {
        mCurRound = round;
        mViewObj.TextRaceGrade.text = LangMgr.GetTextFormat("比赛进程：第{0}轮", TUtility.GetRankNumStrLower(round + 1));
        mViewObj.TextTitleStartTime.text = LangMgr.GetText("比赛开始时间：");
        mPanelGroupWin.InitPanel(true, round, mCurRaceSort);
        mPanelGroupLose.InitPanel(false, round, mCurRaceSort);

        UIExtend.SetOnAduioClick(mViewObj.BtnL, () => { BtnEvt_TurnPage(-1); });
        UIExtend.SetOnAduioClick(mViewObj.BtnR, () => { BtnEvt_TurnPage(1); });

        InitBattleTime(round);
        InitTurnPage();
    }
    /// <summary>
    /// The page count is one less than the knockout battle time table length.
    /// </summary>
    private void InitTurnPage()
    {
        maxPage = GameConstUtils.time_double_race_knockout_battle.Length - 1;

        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = maxPage > 1;

        mViewObj.TextPageNum.text = LangMgr.GetTextFormat("第{0}轮", TUtility.GetRankNumStrLower(curPage));
    }

    //--------------------------------------------------------------------
    private void BtnEvt_ChangeGroup()
    {
        Window_DoubleRaceChangeFormat window = UIRootMgr.Instance.OpenWindow<Window_DoubleRaceChangeFormat>(WinName.Window_DoubleRaceChangeFormat, CloseUIEvent.None);
        window.OpenWindow(mCurRaceSort);
    }
    //--------------------------------------------------------------------

    private void InitBattleTime(int round)
    {
        DoubleRaceItem curRaceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);

        if (curRaceItem.KnockoutRound > round 
            || curRaceItem.KnockoutRound > GameConstUtils.time_double_race_knockout_battle.Length - 1)
        {
            mIsBattleOver = true;
            mViewObj.TextStartTime.text = LangMgr.GetText("已结束");
            return;
        }

        if (curRaceItem.KnockoutRound < round 
            || (curRaceItem.DoubleRaceStage == DoubleRaceStage.Group && AppTimer.CurTimeStampMsSecond < curRaceItem.GroupRaceEndTime))
        { 
            mIsBattleOver = true;
            mViewObj.TextStartTime.text = LangMgr.GetText("未开始");
            return;
        }
        mIsBattleOver = false;
        mNextRoundTime = curRaceItem.KnockoutNextBattleTime;
        // Unlike the group window, a pull is only allowed when the next battle time is still ahead
        // at the moment the round is drawn.
        mCanPullBattleInfo = mNextRoundTime > AppTimer.CurTimeStampMsSecond;
        FreshTime();
    }

    /// <summary>
    /// Shows one player's details, reusing the cached entry while it is fresh. The squad size
    /// passed to the popup is the race config's battle members plus backups.
    /// </summary>
    public void OpenPlayerInfo(int playerIdx)
    {
        long key = playerIdx * 1000000000 + mCurRaceSort;

        CDoubleRace cDoubleRace = CDoubleRace.Fetcher.GetCDoubleRaceBySortNoCopy(mCurRaceSort);
        if (!mRacePlayerDic.ContainsKey(key) || mRacePlayerDic[key].NextPullTime < AppTimer.CurTimeStampMsSecond)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceOtherPlayer, delegate (System.IO.BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                var packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_PullDoubleRaceOtherPlayer>(SymmetricEnum.PullDoubleRaceOtherPlayer, ios);
                Window_RaceOtherPlayer racePlayerWindow = UIRootMgr.Instance.OpenWindow<Window_RaceOtherPlayer>(WinName.Window_RaceOtherPlayer, CloseUIEvent.None);
                racePlayerWindow.OpenWindow(packet.RaceOtherPlayer, cDoubleRace.MaxBattleMember + cDoubleRace.MaxBackup);
                // The reply is stored after the popup opens, so the next click within the
                // freshness window skips the request.
                mRacePlayerDic[key] = packet.RaceOtherPlayer;
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRaceOtherPlayer(mCurRaceSort, playerIdx), true);
        }
        else
        {
            Window_RaceOtherPlayer racePlayerWindow = UIRootMgr.Instance.OpenWindow<Window_RaceOtherPlayer>(WinName.Window_RaceOtherPlayer, CloseUIEvent.None);
            racePlayerWindow.OpenWindow(mRacePlayerDic[key], cDoubleRace.MaxBattleMember + cDoubleRace.MaxBackup);
        }
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        // Clearing the cache makes the next opening of the window pull fresh player details.
        mRacePlayerDic.Clear();
        base.CloseWindow(actionType);
    }
    private void Update()
    {
        // Throttles the countdown to every 30th frame.
        if (Time.frameCount % 30 == 0)
        {
            FreshTime();
        }
    }

    /// <summary>
    /// Shows the time left and, once a round is more than 60000 ms overdue, sends a single pull for
    /// the round on screen.
    /// </summary>
    private void FreshTime()
    {
        if (mIsBattleOver) { return; }

        // 下一轮战斗的时间距离现在还差以
        long anoRoundBattleTime = mNextRoundTime - AppTimer.CurTimeStampMsSecond;

        if (anoRoundBattleTime < -60000L && mCanPullBattleInfo)
        {
            mCanPullBattleInfo = false;
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceKnockoutRound, delegate (System.IO.BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                // InitBattleTime reads the new round time; InitRoundRace then redraws both panels
                // and the timer from the new data.
                InitBattleTime(mCurRound);
                mCanPullBattleInfo = mNextRoundTime > AppTimer.CurTimeStampMsSecond;
                InitRoundRace(mCurRound);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleKnockoutRound(mCurRaceSort, mCurRound), true);
        }

        if (anoRoundBattleTime > 0L)
        {
            // The cast happens before the division, so milliseconds become whole seconds. Example:
            // 90500 ms shows as 90 seconds.
            mViewObj.TextStartTime.text = TUtility.TimeSecondsToDayStr_LCD((int)anoRoundBattleTime / 1000);
        }
        else
        {
            mViewObj.TextStartTime.text = "比斗中";
        }
    }

    //--------------------------------------------------------------------
    private void BtnEvt_TurnPage(int num)
    {
        curPage += num;
        curPage = Mathf.Clamp(curPage, 1, maxPage);
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;
        mViewObj.TextPageNum.text = LangMgr.GetTextFormat("第{0}轮", TUtility.GetRankNumStrLower(curPage));
        SwitchToRaceRound(curPage - 1);
    }
    //--------------------------------------------------------------------

    #region ViewObj

    public class ViewObj
    {
        public Text TextRaceGrade;
        public Text TextStartTime;
        public Text TextTitleStartTime;


        public GameObject PanelGroupWin;
        public GameObject PanelGroupLose;
        public TextButton BtnChangeGroup;

        public Text TextPageNum;
        public Button BtnL;
        public Button BtnR;
        public Button BtnQA;
        public ViewObj(UIViewBase view)
        {
            if (TextRaceGrade != null) { return; }
            TextRaceGrade = view.GetCommon<Text>("TextRaceGrade");
            TextStartTime = view.GetCommon<Text>("TextStartTime");
            TextTitleStartTime = view.GetCommon<Text>("TextTitleStartTime");
            PanelGroupWin = view.GetCommon<GameObject>("PanelGroupWin");
            PanelGroupLose = view.GetCommon<GameObject>("PanelGroupLose");
            BtnChangeGroup = view.GetCommon<TextButton>("BtnChangeGroup");

            TextPageNum = view.GetCommon<Text>("TextPageNum");
            BtnL = view.GetCommon<Button>("BtnL");
            BtnR = view.GetCommon<Button>("BtnR");
            BtnQA = view.GetCommon<Button>("BtnQA");
        }
    }
    #endregion
}
