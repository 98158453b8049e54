/*
 * Shows the knockout stage of a cup race: a six-slot bracket for one group, a switchable list of
 * groups, and a countdown to the next round. InitKnockoutInfo picks the group to show and calls
 * BtnEvt_OpenTeamBattleInfo, which sends a group pull through PullCrossChildRaceGroup. The reply
 * handler reloads the cached race item, then fills the bracket with InitVsTree or shows a no-info
 * message, and re-arms the timer with InitBattleTime. Update refreshes the countdown every 30
 * frames. Once a round is more than 30 seconds overdue, FreshTime requests the group again, but
 * only once per round; the mCanPullBattleInfo flag enforces this.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_CupRaceKnockout : SubPanel
{
    /// <summary>
    /// Created lazily on the first InitKnockoutInfo and reused after that, so later calls skip the
    /// component lookups.
    /// </summary>
    ViewObj mViewObj;
    /// <summary>
    /// Team buttons are instantiated only when the group panel is first opened; later openings
    /// resize the same list for the current grade's team count.
    /// </summary>
    List<TeamBtnObj> mTeamBtnList;

    CupRaceItem mCurRaceItem;
    int mCurCupRaceSort;

    /// <summary>
    /// Millisecond timestamp, compared against AppTimer.CurTimeStampMsSecond.
    /// </summary>
    long mNextRoundTime;
    bool mIsBattleOver;
    /// <summary>
    /// One-shot guard for the overdue-round pull in FreshTime. It is cleared when that pull is sent
    /// and set again only when InitBattleTime sees a round start that is still in the future.
    /// </summary>
    bool mCanPullBattleInfo = true;
    /// <summary>
    /// -1 means no group is selected. In that case the pull runs with showVsTree false and only the
    /// round label is updated.
    /// </summary>
    int mCurTeamIndex;

    #region Init & CallBack
    /// <summary>
    /// Must run before Update ticks usefully, because FreshTime reads mCurRaceItem and mViewObj,
    /// which are first assigned here.
    /// </summary>
    public void InitKnockoutInfo(int cupRaceSort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(this.gameObject.GetComponent<UIViewBase>());
        }

        mCurCupRaceSort = cupRaceSort;
        mCurRaceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(cupRaceSort);

        UIExtend.SetOnAduioClick(mViewObj.BtnSwitchTeam, BtnEvt_OpenTeamPanel);
        UIExtend.SetOnClick(mViewObj.BtnGroupMask, ()=> { mViewObj.PanelGroup.gameObject.SetActive(false); });
        mViewObj.TextTitleTime.text = LangMgr.GetText("距离下轮比赛开始时间：");

        // Group switching is offered only from grade 1 upward; at grade 0 the switch button is
        // hidden.
        bool isOptioanlTreeView = mCurRaceItem.KnockoutInfo.CurCupGrade >= 1;
        mViewObj.BtnSwitchTeam.gameObject.SetActive(isOptioanlTreeView);

        // Order of choice: the player's own team index if the player's grade has reached the
        // current grade, otherwise group 0 when switching is allowed, otherwise -1. Example:
        // MyCupGrade 1, CurCupGrade 2, CurCupGrade >= 1 gives group 0.
        int showTreeGroup = -1;
        if (mCurRaceItem.KnockoutInfo.MyCupGrade >= mCurRaceItem.KnockoutInfo.CurCupGrade)//自己的组
        {
            showTreeGroup = mCurRaceItem.KnockoutInfo.MyTeamIndex;
        }
        if (showTreeGroup == -1 && isOptioanlTreeView)
            showTreeGroup = 0;

        if (showTreeGroup >= 0)
        {
            mViewObj.TextNoBattleInfo.gameObject.SetActive(false);
            mViewObj.BtnBattleReport.gameObject.SetActive(true);
        }
        else
        {
            mViewObj.TextNoBattleInfo.text = CLobbyDialogue.GetDescStr("desc_cup_race_knockout");
            mViewObj.TextNoBattleInfo.gameObject.SetActive(true);
            mViewObj.BtnBattleReport.gameObject.SetActive(false);
        }

        // The bracket stays hidden until a successful group reply reaches InitVsTree with
        // showVsTree true.
        mViewObj.VsTree.SetActive(false);
        // Called even with -1, so a group request is still sent and the reply updates the round
        // label and the timer.
        BtnEvt_OpenTeamBattleInfo(showTreeGroup);

        InitBattleTime();
    }

    /// <summary>
    /// Sends a request for one player's details in a group. The registered handler clears the
    /// loading flag, decodes the reply packet and opens the player window together with the cup
    /// race's Number from the config fetcher.
    /// </summary>
    void BtnEvt_OpenHeroGroup(int playerIdx, int groupKey)
    {
        this.RegisterNetCodeHandlerSym(SymmetricEnum.PullCupRaceOtherPlayer, (ios) => {

            UIRootMgr.Instance.IsLoading = false;

            var mPacket = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_PullCupRaceOtherPlayer>(SymmetricEnum.PullCupRaceOtherPlayer, ios);
            var cupRace = CCupRace.Fetcher.GetCCupRaceBySortNoCopy(mCurCupRaceSort);
            UIRootMgr.Instance.OpenWindow<Window_RaceOtherPlayer>(WinName.Window_RaceOtherPlayer).OpenWindow(mPacket.RaceOtherPlayer, cupRace.Number);
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullCupRaceOtherPlayer(mCurCupRaceSort, groupKey, playerIdx));
    }

    /// <summary>
    /// The group key is built from the current grade and the team index, the same way
    /// BtnEvt_OpenTeamBattleInfo and FreshTime build it, so all three address the same group.
    /// </summary>
    void BtnEvt_OpenBattleReport(int teamIndex)
    {
        int groupKey = CupRaceAccessor.GetGroupKey(mCurRaceItem.KnockoutInfo.CurCupGrade, teamIndex);
        this.RegisterNetCodeHandlerSym(SymmetricEnum.PullCupRaceKnockoutBattle, (ios) => {

            UIRootMgr.Instance.IsLoading = false;

            UIRootMgr.Instance.OpenWindow<Window_RaceBattlePlayBack>(WinName.Window_RaceBattlePlayBack).OpenWindow(mCurRaceItem.KnockoutInfo.CurCupGrade, teamIndex, mCurCupRaceSort);
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullCupRaceKnockoutBattle(mCurCupRaceSort, groupKey));
    }

    /// <summary>
    /// Rebuilds the group picker on every opening, so the button count follows the current grade's
    /// team count.
    /// </summary>
    void BtnEvt_OpenTeamPanel()
    {
        mViewObj.PanelGroup.gameObject.SetActive(true);
        if (mTeamBtnList == null)
        {
            mTeamBtnList = new List<TeamBtnObj>();
        }

        int eachGradeTeamNumber = CupRaceAccessor.GetTeamNum(mCurRaceItem.KnockoutInfo.CurCupGrade);
        mTeamBtnList = TAppUtility.Instance.AddViewInstantiate<TeamBtnObj>(mTeamBtnList, mViewObj.Part_ItemCupRaceGroup, mViewObj.RootGroup, eachGradeTeamNumber);
        for (int i = 0; i < eachGradeTeamNumber; i++)
        {
            // Copied into a local so each click closure keeps its own index instead of the loop
            // variable.
            int tempIndex = i;
            UIExtend.SetOnAduioClick(mTeamBtnList[i].BtnTeam, () => BtnEvt_OpenTeamBattleInfo(tempIndex));
            mTeamBtnList[i].BtnTeam.TextBtn.text = string.Format("第{0}组", i + 1);
            // The player's own group is drawn in a different text color from the others.
            if (i == mCurRaceItem.KnockoutInfo.MyTeamIndex)
            {
                mTeamBtnList[i].BtnTeam.TextBtn.color = new Color(4 / 255f, 124 / 255f, 0 / 255f);
            }
            else
            {
                mTeamBtnList[i].BtnTeam.TextBtn.color = new Color(90 / 255f, 48 / 255f, 8 / 255f);
            }
        }

        // Panel height is a base of 80 plus 94 per row of four buttons. Example: 5 teams gives
        // ceil(5/4)=2 rows, so 80+188=268.
        int h = 80 + 94 * Mathf.CeilToInt(1.0f * eachGradeTeamNumber / 4);
        mViewObj.PanelGroup.sizeDelta = new Vector2(855.69f, h);
    }

    /// <summary>
    /// Used both for the initial view and for team-button clicks. It stores the index, re-binds the
    /// battle-report button to it, sets the grade label, then asks the server for that group.
    /// </summary>
    void BtnEvt_OpenTeamBattleInfo(int teamIndex)
    {
        mCurTeamIndex = teamIndex;
        bool isShowKnockoutTeam = mCurTeamIndex >= 0;
        mViewObj.PanelGroup.gameObject.SetActive(false);
        var battleGroupDic = mCurRaceItem.KnockoutInfo.BattlePlayerDic;
        int groupKey = CupRaceAccessor.GetGroupKey(mCurRaceItem.KnockoutInfo.CurCupGrade, mCurTeamIndex);
        UIExtend.SetOnAduioClick(mViewObj.BtnBattleReport, () => BtnEvt_OpenBattleReport(mCurTeamIndex));

        if (isShowKnockoutTeam)
        {
            // The last two grades of the rank table get the champion label and disable group
            // switching. Example: with a 5-entry table, grades 3 and 4 qualify.
            if (mCurRaceItem.KnockoutInfo.CurCupGrade >= GameConstUtils.array_cup_race_knockout_rank.Length - 2)
            {
                mViewObj.TextGrade.text = LangMgr.GetText("冠军组");
                mViewObj.BtnSwitchTeam.Enabled = false;
            }
            else
            {
                // Combines the rank entry for the current grade with the 1-based group number.
                mViewObj.TextGrade.text = string.Format("{0}强第{1}组",
                    GameConstUtils.array_cup_race_knockout_rank[mCurRaceItem.KnockoutInfo.CurCupGrade],
                    mCurTeamIndex + 1);
                mViewObj.BtnSwitchTeam.Enabled = true;
            }
        }

        PullCrossChildRaceGroup(groupKey, true, isShowKnockoutTeam);
    }

    /// <summary>
    /// In the reply handler, mCurRaceItem is fetched again because the reply's data is read from
    /// the accessor cache, not from the packet. A key missing from BattlePlayerDic produces a
    /// message box instead of a bracket. InitBattleTime always runs afterwards so the countdown
    /// follows any new round time.
    /// </summary>
    void PullCrossChildRaceGroup(int key, bool getKnockoutInfo, bool showVsTree)
    {
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullCupRaceKnockoutGroup(mCurCupRaceSort, key, getKnockoutInfo));
        this.RegisterNetCodeHandlerSym(SymmetricEnum.PullCupRaceKnockoutGroup, (ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            mCurRaceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(mCurCupRaceSort);
            var battleGroupDic = mCurRaceItem.KnockoutInfo.BattlePlayerDic;
            if (battleGroupDic.ContainsKey(key))
            {
                InitVsTree(battleGroupDic[key].PlayerList,
                    battleGroupDic[key].Round,
                    key,
                    showVsTree);
            }
            else
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_MEI_YOU_XIN_XI);
            }
            InitBattleTime();
        });
    }
    #endregion
    
    #region Ticker
    /// <summary>
    /// Throttled to every 30th frame to avoid reformatting the countdown each frame.
    /// </summary>
    void Update()
    {
        if (Time.frameCount % 30 == 0)
        {
            FreshTime();
        }
    }

    void FreshTime()
    {
        // Set by InitBattleTime when every scheduled battle time has been used; the countdown then
        // stops updating.
        if (mIsBattleOver)
            return;

        // Negative once the round start has passed. The pull below fires only after a further 30
        // seconds.
        long leftMilliTime = mNextRoundTime - AppTimer.CurTimeStampMsSecond;
        if (leftMilliTime < -30 * 1000 && mCanPullBattleInfo)//后端计算需要30秒
        {
            mCanPullBattleInfo = false;
            // Rebuilt from the current grade, which may have advanced since the group was first
            // shown.
            int grouKey = CupRaceAccessor.GetGroupKey(mCurRaceItem.KnockoutInfo.CurCupGrade, mCurTeamIndex);
            PullCrossChildRaceGroup(grouKey, true, mCurTeamIndex >= 0);
        }

        // While the round start is in the future a countdown is shown; otherwise a
        // fighting-in-progress text is shown.
        if (leftMilliTime > 0)
        {
            mViewObj.TextTime.text = TUtility.TimeSecondsToDayStr_LCD((int)leftMilliTime / 1000);
        }
        else
        {
            mViewObj.TextTime.text = "比斗中";
        }
    }

    /// <summary>
    /// The race counts as finished when CupRaceBattleNum reaches the number of entries in the
    /// battle-time table. Example: a 4-entry table with 4 battles done shows the finished text.
    /// </summary>
    void InitBattleTime()
    {
        if (mCurRaceItem.KnockoutInfo.CupRaceBattleNum >= GameConstUtils.array_cup_race_knockout_battle_time.Length)
        {
            mIsBattleOver = true;
            mViewObj.TextTime.text = "已结束";
            return;
        }


        mIsBattleOver = false;
        mNextRoundTime = mCurRaceItem.KnockoutInfo.KnockoutNexBattleTime;

        // mCanPullBattleInfo is re-armed only for a future round start. If the server still
        // returns a past time, no further overdue pull happens.
        if (AppTimer.CurTimeStampMsSecond < mNextRoundTime)
        {
            mCanPullBattleInfo = true;
        }

        FreshTime();
    }
    #endregion

    /// <summary>
    /// Fills the six bracket slots and the winner slot when showVsTree is set; otherwise it only
    /// writes the round label. Each slot's button opens that player's details, except for byes,
    /// which have no positive uid.
    /// </summary>
    void InitVsTree(List<CupRacePlayer> players, int raceRound, int groupKey, bool showVsTree)
    {
        if (showVsTree)
        {
            mViewObj.VsTree.SetActive(true);

            // The winner slot defaults to a pending label with its button disabled, until a player
            // with 2 or more points is found below.
            mViewObj.OutPlayerObj.TextName.text = LangMgr.GetText("待定");//冠军
            mViewObj.OutPlayerObj.BtnPlayer.enabled = false;
            string outStr = LangMgr.GetText("淘汰");

            List<CupRacePlayer> roundPlayers;

            // Before any round is played, the bracket is just the player list.
            if (raceRound <= 0)
            {
                roundPlayers = players;
            }
            else
            {
                // The list is copied and players with points are appended, so slots after the
                // first round hold the advancers. iMax is fixed at the original count, so appended
                // entries are not scanned again. Example: points A1 B0 C2 D0 give [A,B,C,D,A,C],
                // and C also fills the winner slot.
                roundPlayers = new List<CupRacePlayer>(players);
                for (int ii = 0, iMax = roundPlayers.Count; ii < iMax; ii++)
                {
                    if (roundPlayers[ii].Point > 0)
                    {
                        roundPlayers.Add(roundPlayers[ii]);
                    }

                    if (roundPlayers[ii].Point >= 2)
                    {
                        int tempPlayerIdx = roundPlayers[ii].PlayerUid;
                        if (tempPlayerIdx > 0)//轮空没有PlayerIdx
                        {
                            mViewObj.OutPlayerObj.BtnPlayer.enabled = true;
                            UIExtend.SetOnAduioClick(mViewObj.OutPlayerObj.BtnPlayer, () => BtnEvt_OpenHeroGroup(tempPlayerIdx, groupKey));
                        }

                        mViewObj.OutPlayerObj.TextName.text = roundPlayers[ii].Name;
                    }
                }
            }

            // Slots past the end of roundPlayers show the pending label with no button.
            for (int ii = 0; ii < mViewObj.PlayerLsit.Count; ii++)
            {
                Panel_CupRaceKnockout.PlayerObj playerObj = mViewObj.PlayerLsit[ii];
                if (ii < roundPlayers.Count)
                {
                    playerObj.TextName.text = roundPlayers[ii].Name;
                    // Players with fewer points than the current round number are marked as
                    // eliminated. Example: raceRound 2 marks A with 1 point, at both of its
                    // positions.
                    if (roundPlayers[ii].Point < raceRound)
                    {
                        playerObj.MarkOut.text = outStr;
                        playerObj.MarkOut.gameObject.SetActive(true);
                    }
                    else
                    {
                        playerObj.MarkOut.gameObject.SetActive(false);
                    }
                    playerObj.BtnPlayer.enabled = true;

                    int tempPlayerIdx = roundPlayers[ii].PlayerUid;
                    if (tempPlayerIdx > 0)//轮空没有PlayerIdx
                    {
                        UIExtend.SetOnAduioClick(playerObj.BtnPlayer, () => BtnEvt_OpenHeroGroup(tempPlayerIdx, groupKey));
                        playerObj.BtnPlayer.enabled = true;
                    }
                    else
                    {
                        playerObj.BtnPlayer.enabled = false;
                    }
                }
                else
                {
                    playerObj.BtnPlayer.enabled = false;
                    playerObj.TextName.text = LangMgr.GetText("待定");
                    playerObj.MarkOut.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // The displayed round is capped at 2. Example: raceRound 0 shows round 1, and
            // raceRound 3 shows round 2.
            int nextRound = Mathf.Min(2, raceRound + 1);
            mViewObj.TextGrade.text = string.Format("{0}强第{1}轮",
                    GameConstUtils.array_cup_race_knockout_rank[mCurRaceItem.KnockoutInfo.CurCupGrade],
                    nextRound);
        }
    }

    /// <summary>
    /// Looks up the panel's widgets by name once. PlayerLsit holds Player0 to Player5 in order, and
    /// InitVsTree indexes it by roundPlayers position.
    /// </summary>
    public class ViewObj
    {
        public Text TextGrade;
        public Text TextTime;
        public UIViewBase Player0;
        public UIViewBase Player1;
        public UIViewBase Player2;
        public UIViewBase Player3;
        public UIViewBase Player4;
        public UIViewBase Player5;
        public UIViewBase OutPlayer;
        public TextButton BtnBattleReport;

        public GameObject Part_ItemCupRaceGroup;
        public RectTransform PanelGroup;
        public Transform RootGroup;
        public TextButton BtnSwitchTeam;

        public GameObject VsTree;
        public Button BtnGroupMask;

        public List<PlayerObj> PlayerLsit;
        public PlayerObj OutPlayerObj;
        public Text TextTitleTime;
        public Text TextNoBattleInfo;

        public ViewObj(UIViewBase view)
        {
            TextGrade = view.GetCommon<Text>("TextGrade");
            TextTime = view.GetCommon<Text>("TextTime");
            Player0 = view.GetCommon<UIViewBase>("Player0");
            Player1 = view.GetCommon<UIViewBase>("Player1");
            Player2 = view.GetCommon<UIViewBase>("Player2");
            Player3 = view.GetCommon<UIViewBase>("Player3");
            Player4 = view.GetCommon<UIViewBase>("Player4");
            Player5 = view.GetCommon<UIViewBase>("Player5");
            OutPlayer = view.GetCommon<UIViewBase>("OutPlayer");
            BtnBattleReport = view.GetCommon<TextButton>("BtnBattleReport");

            Part_ItemCupRaceGroup = view.GetCommon<GameObject>("Part_ItemCupRaceGroup");
            PanelGroup = view.GetCommon<RectTransform>("PanelGroup");
            RootGroup = view.GetCommon<Transform>("RootGroup");
            BtnSwitchTeam = view.GetCommon<TextButton>("BtnSwitchTeam");
            VsTree = view.GetCommon<GameObject>("VsTree");
            BtnGroupMask = view.GetCommon<Button>("BtnGroupMask");
            TextTitleTime = view.GetCommon<Text>("TextTitleTime");
            TextNoBattleInfo = view.GetCommon<Text>("TextNoBattleInfo");

            PlayerLsit = new List<PlayerObj>()
            {
                new PlayerObj(Player0),
                new PlayerObj(Player1),
                new PlayerObj(Player2),
                new PlayerObj(Player3),
                new PlayerObj(Player4),
                new PlayerObj(Player5),
            };

            // The extra slot shown as the group's winner.
            OutPlayerObj = new PlayerObj(OutPlayer);
        }
    }

    /// <summary>
    /// The name, eliminated mark and click button of one bracket slot.
    /// </summary>
    public class PlayerObj
    {
        public Text TextName;
        public Text MarkOut;
        public Button BtnPlayer;

        public PlayerObj(UIViewBase view)
        {
            TextName = view.GetCommon<Text>("TextName");
            MarkOut = view.GetCommon<Text>("MarkOut");
            BtnPlayer = view.GetCommon<Button>("BtnPlayer");
        }
    }

    public class TeamBtnObj : SmallViewObj
    {
        public TextButton BtnTeam;
        public TeamBtnObj()
        {

        }

        /// <summary>
        /// The View check makes a reused instance skip re-initialization, so BtnTeam is looked up
        /// only once.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
                return;

            base.Init(view);

            BtnTeam = view.GetCommon<TextButton>("BtnTeam");
        }
    }


}
