/*
 * Shows one group-stage race of the double race: a point ranking and the match-up list for a
 * chosen group, plus a countdown to the next battle round. OpenWindow creates the view bindings
 * and both sub-panels once, then Init builds the group tab buttons and selects the player's own
 * group. A group's data is read from the cached DoubleRaceItem and is pulled from the server first
 * when it is missing or lacks the last finished round. InitBattleTime and FreshTime share the
 * next-round time and the pull flag; Update calls FreshTime every 30 frames, and FreshTime pulls
 * fresh data once when a round is more than a minute past due.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_DoubleGroupRace : WindowBase
{
    private ViewObj mViewObj;

    private Panel_DoubleRaceGroupPointRank mPointRankPanel;
    private Panel_DoubleRaceVsInfo mVsInfoPanel;

    /// <summary>
    /// Race sort passed to OpenWindow; every data lookup and server request uses it as its key.
    /// </summary>
    private int mCurRaceSort;
    /// <summary>
    /// Group currently on screen, reused when the timer pulls fresh data so the same group is
    /// redrawn.
    /// </summary>
    private int mTeamIndex;

    /// <summary>
    /// Set by InitBattleTime when the group stage is finished; FreshTime then does nothing.
    /// </summary>
    private bool mIsBattleOver;
    private long mNextRoundTime;
    /// <summary>
    /// Allows at most one automatic pull per round; cleared when the pull is sent and set again
    /// from the new round time.
    /// </summary>
    private bool mCanPullBattleInfo;

    public Window_DoubleGroupRace() { }

    /// <summary>
    /// Sub-panels are opened before Init so that Init, through OpenRaceTeam, can hand them data
    /// straight away.
    /// </summary>
    public void OpenWindow(int raceSort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        if (mPointRankPanel == null)
        {
            mPointRankPanel = this.AddSubPanel<Panel_DoubleRaceGroupPointRank>(mViewObj.PanelPointRank);
        }
        mPointRankPanel.OpenPanel();

        if (mVsInfoPanel == null)
        {
            mVsInfoPanel = this.AddSubPanel<Panel_DoubleRaceVsInfo>(mViewObj.PanelVsInfo);
        }
        mVsInfoPanel.OpenPanel();

        OpenWin();

        Init(raceSort);
    }

    private void Init(int douleRaceSort)
    {
        mCurRaceSort = douleRaceSort;
        UIExtend.SetOnAduioClick(mViewObj.BtnQA, () => { UIRootMgr.Instance.Introduce.ShowIntroduce("desc_champion_race"); });

        DoubleRaceItem curRaceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        
        mViewObj.TextRaceGrade.text = LangMgr.GetTextFormat("比赛进程：第{0}轮", TUtility.GetRankNumStrLower(curRaceItem.GroupRaceRound + 1));

        mViewObj.TextTitleStartTime.text = LangMgr.GetText("比赛开始时间：");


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

        if (mGroupBtnList == null)
        {
            mGroupBtnList = new List<GroupBtnObj>();
        }
        // Requests eight group button instances from the template under RootGoupBtn, reusing the
        // existing list.
        mGroupBtnList = TAppUtility.Instance.AddViewInstantiate(mGroupBtnList, mViewObj.Part_ItemChampionRaceGroupBtn, mViewObj.RootGoupBtn, 8, true);
        for (int i = 0; i < mGroupBtnList.Count; i++)
        {
            mGroupBtnList[i].BtnGroup.TextBtn.text = LangMgr.GetTextFormat("{0}组", TUtility.NumberToChar(i + 1));
            // The index is copied because a C# for-loop variable is shared by all closures;
            // without the copy every button would pass the final value, 8.
            var tempIndex = i;
            UIExtend.SetOnAduioClick(mGroupBtnList[i].BtnGroup, () => { BtnEvt_ClickTeamBtn(tempIndex); });
        }

        // A negative group index from the race item falls back to the first group, index 0.
        int teamIndex = Mathf.Max(0, curRaceItem.GetGroupIndex());
        BtnEvt_ClickTeamBtn(teamIndex);

        InitBattleTime();
    }

    /// <summary>
    /// Shows the chosen group, pulling it from the server first when the cache is empty or stale.
    /// Example: GroupRaceRound 2 gives doneRound 1, so a pull is made unless the result key for
    /// round 1, battle 0, 0 is present; in round 0 doneRound is -1 and only an empty player list
    /// triggers a pull.
    /// </summary>
    private void BtnEvt_ClickTeamBtn(int teamIndex)
    {
        DoubleRaceItem curRaceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        List<RankPlayerItemWinFailNum> playerList = curRaceItem.GetGroupRacePlayers(teamIndex);
        Dictionary<int, int> roundResult = curRaceItem.GetGroupRaceWinLose(teamIndex); // 每场比斗的胜负信息
        int doneRound = curRaceItem.GroupRaceRound - 1;
        if (playerList == null || playerList.Count <= 0 || (doneRound >= 0 && !roundResult.ContainsKey(DoubleRaceItem.GetGroupBattleKey(doneRound, 0, 0))))
        {
            // The reply handler clears the loading flag and then draws the group from the updated
            // cache.
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceGroup, delegate (System.IO.BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                OpenRaceTeam(teamIndex);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRaceGroup(mCurRaceSort, teamIndex), true);
        }
        else
        {
            OpenRaceTeam(teamIndex);
        }
    }

    /// <summary>
    /// Highlights the chosen tab and disables it so it cannot be clicked again, restores the
    /// others, and then feeds the cached ranking and match-up data to both panels.
    /// </summary>
    private void OpenRaceTeam(int teamIndex)
    {
        for (int i = 0; i < mGroupBtnList.Count; i++)
        {
            if (i == teamIndex)
            {
                mGroupBtnList[i].BtnGroup.TextBtn.color = TUtility.Color_Tab_Select;
                mGroupBtnList[i].BtnGroup.enabled = false;
            }
            else
            {
                mGroupBtnList[i].BtnGroup.TextBtn.color = new Color(0.3529412f, 0.1882353f, 0.03137255f);
                mGroupBtnList[i].BtnGroup.enabled = true;
            }
        }
        mTeamIndex = teamIndex;

        DoubleRaceItem curRaceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        List<RankPlayerItemWinFailNum> playerList = curRaceItem.GetGroupRacePlayers(teamIndex);
        mPointRankPanel.InitPointRank(playerList, teamIndex, mCurRaceSort);

        List<List<RankPlayerItemWinFailNum>> playerVsList = curRaceItem.GetGroupRaceVsInfo(teamIndex);
        Dictionary<int, int> roundResult = curRaceItem.GetGroupRaceWinLose(teamIndex); // 每场比斗的胜负信息
        mVsInfoPanel.InitVsInfo(playerVsList, roundResult, mCurRaceSort, teamIndex);
    }

    private void BtnEvt_ChangeGroup()
    {
        Window_DoubleRaceChangeFormat window = UIRootMgr.Instance.OpenWindow<Window_DoubleRaceChangeFormat>(WinName.Window_DoubleRaceChangeFormat, CloseUIEvent.None);
        window.OpenWindow(mCurRaceSort);
    }

    //--------------------------------------------------------------------
    private void InitBattleTime()
    {
        DoubleRaceItem curRaceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        if ((curRaceItem.DoubleRaceStage != DoubleRaceStage.Group)
            || (curRaceItem.GroupRaceRound >= GameConstUtils.time_double_race_group_battle.Length)
            || AppTimer.CurTimeStampMsSecond > curRaceItem.GroupRaceEndTime)
        {
            mIsBattleOver = true;
            mViewObj.TextStartTime.text = "已结束";
            mViewObj.TextRaceGrade.text = LangMgr.GetText("比赛进程：已结束");
            return;
        }
        mIsBattleOver = false;
        mNextRoundTime = curRaceItem.GroupRaceNextBattleTime;
        // The pull is allowed only if the round time is less than a minute old. Example: next
        // round at 100000 ms and now 130000 ms gives 160000 > 130000, so it is allowed; at now
        // 170000 it is not, and no automatic pull happens.
        mCanPullBattleInfo = mNextRoundTime + 60000L > AppTimer.CurTimeStampMsSecond;
        FreshTime();
    }

    private void Update()
    {
        // Throttles refreshing to every 30th frame instead of every frame.
        if (Time.frameCount % 30 == 0)
        {
            FreshTime();
        }
    }

    /// <summary>
    /// Runs from InitBattleTime and every 30 frames from Update; it shows the time left and
    /// triggers the automatic pull.
    /// </summary>
    private void FreshTime()
    {
        if (mIsBattleOver) { return; }

        // 下一轮战斗的时间距离现在还差以
        long anoRoundBattleTime = mNextRoundTime - AppTimer.CurTimeStampMsSecond;

        // Fires once the round is more than 60000 ms overdue; the flag is cleared first so later
        // ticks send no second request.
        if (anoRoundBattleTime < -60000L && mCanPullBattleInfo)
        {
            mCanPullBattleInfo = false;
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceGroup, delegate (System.IO.BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                // InitBattleTime reads the new round time, and the next line narrows the pull flag
                // to a round still in the future.
                InitBattleTime();
                mCanPullBattleInfo = mNextRoundTime > AppTimer.CurTimeStampMsSecond;
                OpenRaceTeam(mTeamIndex);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRaceGroup(mCurRaceSort, mTeamIndex), true);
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
    #region ViewObj

    public class GroupBtnObj : SmallViewObj
    {
        public TextButton BtnGroup;
        public override void Init(UIViewBase view)
        {
            if (View != null) { return; }
            base.Init(view);
            BtnGroup = view.GetCommon<TextButton>("BtnGroup");
        }
    }

    /// <summary>
    /// Holds the controls of the window, found by name in the view.
    /// </summary>
    public class ViewObj
    {
        public Text TextRaceGrade;
        public Text TextTitleStartTime;
        public Text TextStartTime;
        public GameObject PanelPointRank;
        public GameObject PanelVsInfo;
        public TextButton BtnChangeGroup;

        public Transform RootGoupBtn;
        public GameObject Part_ItemChampionRaceGroupBtn;
        public Button BtnQA;
        public ViewObj(UIViewBase view)
        {
            if (TextRaceGrade != null) { return; }
            TextRaceGrade = view.GetCommon<Text>("TextRaceGrade");
            TextTitleStartTime = view.GetCommon<Text>("TextTitleStartTime");
            TextStartTime = view.GetCommon<Text>("TextStartTime");
            PanelPointRank = view.GetCommon<GameObject>("PanelPointRank");
            PanelVsInfo = view.GetCommon<GameObject>("PanelVsInfo");
            BtnChangeGroup = view.GetCommon<TextButton>("BtnChangeGroup");
            RootGoupBtn = view.GetCommon<Transform>("RootGoupBtn");
            Part_ItemChampionRaceGroupBtn = view.GetCommon<GameObject>("Part_ItemChampionRaceGroupBtn");
            BtnQA = view.GetCommon<Button>("BtnQA");
        }
    }

    private List<GroupBtnObj> mGroupBtnList = new List<GroupBtnObj>();
    #endregion
}
