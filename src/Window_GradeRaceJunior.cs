/*
 * Shows the junior grade race panel: the player's stage (PkNpc or PkPlayer), rank, points,
 * win/loss counts, round, next opponent and a countdown to the next stage boundary. OpenWindow
 * builds the ViewObj once, opens the window and calls Init. Init reads GradeRaceAccessor from
 * PlayerPrefsBridge, lets InitTime pick a countdown target, then sets which panels and buttons
 * show. While mIsFreshTime is set, Update calls FreshTime every 30th frame; when the target
 * passes, FreshTime re-runs Init, asks the server for fresh data through PullGradeRace, or opens
 * the grade race. Each button registers a response handler before sending its request, and the
 * handlers clear the loading flag and rebuild the panel.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public class Window_GradeRaceJunior : WindowBase
{
    /// <summary>
    /// Built in OpenWindow from mViewBase; every other method dereferences it, so OpenWindow must
    /// run before Init, FreshTime or any button handler.
    /// </summary>
    private ViewObj mViewObj;
    /// <summary>
    /// Gates Update; InitTime clears it and sets it again only when it arms one of the countdown
    /// targets below.
    /// </summary>
    private bool mIsFreshTime = false;
    /// <summary>
    /// Countdown targets in milliseconds. InitTime zeroes all five and sets at most one, and
    /// FreshTime checks them in this declaration order.
    /// </summary>
    private long mPkNpcStartTime = 0;
    private long mPkNpcEndTime = 0;
    private long mPkPlayerStartTime = 0;
    private long mPkPlayerEndTime = 0;
    private long mJuniorRaceEndTime = 0;
    /// <summary>
    /// Remaining milliseconds to the active target, recomputed by FreshTime; when no target is set
    /// it keeps its previous value.
    /// </summary>
    private long mOffsetTime = 0;
    private long mCurTime = 0;
    /// <summary>
    /// Latch for PullGradeRace. InitTime sets it only when it arms an end target, and PullGradeRace
    /// clears it before sending, so FreshTime running every 30 frames after expiry sends one
    /// request rather than one per tick.
    /// </summary>
    private bool mCanPullGradeRace = false;
    public Window_GradeRaceJunior()
    {
    }
    /// <summary>
    /// The ViewObj is looked up only on first open and reused afterwards; OpenWin runs before Init
    /// so the view is open when its texts and buttons are set.
    /// </summary>
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init();
    }
    public override void FreshConstText()
    {
        mViewObj.BtnStartBattle.TextBtn.text = LangMgr.GetText("开始下场比赛");
        mViewObj.BtnRestart.TextBtn.text = LangMgr.GetText("重新开始");
        mViewObj.TextTitle_BiSaiXinXi.text = LangMgr.GetText("比赛信息");
        base.FreshConstText();
    }
    /// <summary>
    /// Rebuilds the whole panel from accessor state and is re-entered from every server response
    /// and from FreshTime, so it has to be repeatable. InitTime runs first because it resets the
    /// countdown targets and writes TextTitleTime, which the branches below leave alone.
    /// </summary>
    private void Init()
    {
        var raceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
        var raceInfo = raceAccessor.JuniorRaceInfo;
        InitTime(raceAccessor);
        UIExtend.SetOnAduioClick(mViewObj.BtnPointRank, BtnEvt_OpenPointRank);
        // A PkPlayer stage with a negative MyPointRank means the player holds no rank in the
        // ranking stage. The panel then shows the knockout description with zeroed stats and
        // returns before BtnStartBattle gets a click handler.
        if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkPlayer && raceInfo.MyPointRank < 0)
        {
            mViewObj.VsInfo.SetActive(false);
            mViewObj.ResultTips.SetActive(true);
            mViewObj.BtnStartBattle.Enabled = false;
            mViewObj.TextTip_Result.text = CLobbyDialogue.GetDescStr("desc_junior_race_knockout");
            mViewObj.TextTeam.text = LangMgr.GetText("所在阶段：排位赛");
            mViewObj.TextMyRank.text = LangMgr.GetText("当前排名：无");
            mViewObj.TextMyPoint.text = LangMgr.GetText("我的积分：0");
            mViewObj.TextWinLose.text = LangMgr.GetText("胜/负场次：0/0");
            mViewObj.TextGradeNum.text = LangMgr.GetText("当前轮次：0/0");
            mViewObj.TextRemainNum.text = LangMgr.GetTextFormat("本轮场次：0/0", 0, GameConstUtils.max_junior_race_pk_player_challenge_num);
            return;
        }
        // Bound only past the early return, so an unranked PkPlayer never gets a working start
        // button.
        UIExtend.SetOnAduioClick(mViewObj.BtnStartBattle, BtnEvt_StartBattle);
        // Stays 0 when the stage is neither PkNpc nor PkPlayer, so the round count then reads
        // BattleNum/0.
        int maxChallengeNum = 0;
        if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc)
        {
            mViewObj.TextTeam.text = LangMgr.GetText("所在阶段：入围赛");
            maxChallengeNum = GameConstUtils.max_junior_race_pk_npc_challenge_num;
            // Before the NPC stage opens, the VS info is visible but the start button stays
            // disabled.
            if (AppTimer.CurTimeStampMsSecond < raceAccessor.PkNpcStartTime)
            {
                mViewObj.ResultTips.SetActive(false);
                mViewObj.VsInfo.SetActive(true);
                mViewObj.BtnStartBattle.gameObject.SetActive(true);
                mViewObj.BtnRestart.gameObject.SetActive(false);
                mViewObj.BtnStartBattle.Enabled = false;
            }
            else if (!raceInfo.PkNpcSuccess)
            {
                // Every NPC challenge used without PkNpcSuccess: the start button is hidden and
                // the restart button is shown with its handler.
                if (raceInfo.BattleNum >= maxChallengeNum)
                {
                    mViewObj.TextTip_Result.text = LangMgr.GetText("未获得小组冠军，请重新完成入围赛");
                    mViewObj.ResultTips.gameObject.SetActive(true);
                    mViewObj.VsInfo.SetActive(false);
                    mViewObj.BtnStartBattle.gameObject.SetActive(false);
                    mViewObj.BtnRestart.gameObject.SetActive(true);
                    UIExtend.SetOnAduioClick(mViewObj.BtnRestart, BtnEvt_RestartJuniorRace);
                }
                else
                {
                    mViewObj.ResultTips.gameObject.SetActive(false);
                    mViewObj.VsInfo.SetActive(true);
                    mViewObj.BtnStartBattle.gameObject.SetActive(true);
                    mViewObj.BtnStartBattle.Enabled = true;
                    mViewObj.BtnRestart.gameObject.SetActive(false);
                }
            }
            else
            {
                // PkNpcSuccess: the start button stays visible but disabled until the ranking
                // stage takes over.
                mViewObj.TextTip_Result.text = LangMgr.GetText("恭喜晋级至排位赛，请等待排位赛开启");
                mViewObj.ResultTips.SetActive(true);
                mViewObj.VsInfo.SetActive(false);
                mViewObj.BtnRestart.gameObject.SetActive(false);
                mViewObj.BtnStartBattle.gameObject.SetActive(true);
                mViewObj.BtnStartBattle.Enabled = false;
            }
        }
        else if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkPlayer)
        {
            mViewObj.BtnRestart.gameObject.SetActive(false);
            mViewObj.BtnStartBattle.gameObject.SetActive(true);
            mViewObj.TextTeam.text = LangMgr.GetText("所在阶段：排位赛");
            maxChallengeNum = GameConstUtils.max_junior_race_pk_player_challenge_num;
            // Same waiting layout as the NPC stage before its start time.
            if (AppTimer.CurTimeStampMsSecond < raceAccessor.PkPlayerStartTime)
            {
                mViewObj.ResultTips.SetActive(false);
                mViewObj.VsInfo.SetActive(true);
                mViewObj.BtnStartBattle.Enabled = false;
            }
            else
            {
                // For example, with 3 battles fought and a cap of 5 the button is enabled; at 5
                // the finished message shows instead.
                if (raceInfo.BattleNum < maxChallengeNum)
                {
                    mViewObj.BtnStartBattle.Enabled = true;
                    mViewObj.VsInfo.SetActive(true);
                    mViewObj.ResultTips.SetActive(false);
                }
                else
                {
                    mViewObj.VsInfo.SetActive(false);
                    mViewObj.ResultTips.SetActive(true);
                    mViewObj.TextTip_Result.text = LangMgr.GetText("您已完成本届联赛，请等待联赛结算");
                    mViewObj.BtnStartBattle.Enabled = false;
                }
                // The CompeteEnd step overrides the block above: VS info is hidden and the result
                // text depends on IsPromotedToGradeRace for MyPointRank.
                if (raceAccessor.JuniorPkPlayerStep == RaceStageStep.CompeteEnd)
                {
                    mViewObj.VsInfo.SetActive(false);
                    mViewObj.ResultTips.SetActive(true);
                    if (GradeRaceAccessor.IsPromotedToGradeRace(raceInfo.MyPointRank))
                    {
                        mViewObj.TextTip_Result.text = LangMgr.GetText("已晋级到正式联赛");
                    }
                    else
                    {
                        mViewObj.TextTip_Result.text = LangMgr.GetText("晋级正式联赛失败");
                    }
                }
            }
        }
        mViewObj.TextRemainNum.text = LangMgr.GetTextFormat("本轮场次：{0}/{1}", raceInfo.BattleNum, maxChallengeNum);
        // MyPointRank is zero-based and displayed plus one, so 0 shows as 1. A negative rank shows
        // "无" and anything above 1000 shows "1000+"; a rank of exactly 1000 still shows 1001.
        string rank = (raceInfo.MyPointRank + 1).ToString();
        if (raceInfo.MyPointRank < 0)
        {
            rank = "无";
        }
        else if (raceInfo.MyPointRank > 1000)
        {
            rank = "1000+";
        }
        mViewObj.TextMyRank.text = LangMgr.GetTextFormat("当前排名：{0}",  rank);
        mViewObj.TextMyPoint.text = LangMgr.GetTextFormat("我的积分：{0}",  raceInfo.MyPoint);
        mViewObj.TextWinLose.text = LangMgr.GetTextFormat("胜/负场次：{0}/{1}",  raceInfo.ChallengeWinNum, raceInfo.ChallengeFailNum);
        // FreshDay is zero-based, so day 0 shows as round 1 of GetMaxBattleDayNum(false).
        mViewObj.TextGradeNum.text = LangMgr.GetTextFormat("当前轮次：{0}/{1}",   raceInfo.FreshDay + 1, GradeRaceAccessor.GetMaxBattleDayNum(false));
        mViewObj.TextName0.text = PlayerPrefsBridge.Instance.PlayerData.Name;
        mViewObj.TextName1.text = raceInfo.NextBattleEnemy;
        mViewObj.Text_Zhan.text = LangMgr.GetText("战");
    }
    /// <summary>
    /// The per-stage cap check returns only when BattleNum has reached the cap and ShowStatus
    /// returns true; if ShowStatus returns false the challenge request is still sent.
    /// </summary>
    private void BtnEvt_StartBattle()
    {
        var raceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
        var raceInfo = raceAccessor.JuniorRaceInfo;
        if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc)
        {
            if (raceAccessor.JuniorRaceInfo.BattleNum >= GameConstUtils.max_junior_race_pk_npc_challenge_num &&
                UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOBBY_WARN_TIAO_ZHAN_CI_SHU_BU_ZU, null))
            {
                return;
            }
        }
        else if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkPlayer)
        {
            if (raceAccessor.JuniorRaceInfo.BattleNum >= GameConstUtils.max_junior_race_pk_player_challenge_num &&
                UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOBBY_WARN_TIAO_ZHAN_CI_SHU_BU_ZU, null))
            {
                return;
            }
        }
        // The handler is registered before the send so the response finds it.
        RegisterNetCodeHandlerSym(SymmetricEnum.JuniorRaceChallenge, S2C_StartBattle);
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_JuniorRaceChallenge());
    }
    /// <summary>
    /// Response body is not read; the panel is rebuilt from the accessor state.
    /// </summary>
    private void S2C_StartBattle(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        Init();
    }
    private void BtnEvt_OpenPointRank()
    {
        var raceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
        RegisterNetCodeHandlerSym(SymmetricEnum.PullJuniorRaceRank, S2C_PullPointRank);
        // The flag passed is true only in the PkNpc stage, choosing which ranking to pull.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullJuniorRaceRank(raceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc));
    }
    /// <summary>
    /// Ignores the reader and takes the list from the accessor: the NPC ranking in PkNpc,
    /// PkPlayerPoinRankList in PkPlayer, and an empty list in any other stage. The rank window is
    /// opened before its Init is given the data.
    /// </summary>
    private void S2C_PullPointRank(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var allList = new List<RankPlayerItemWinFailNum>();
        var raceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
        if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc)
        {
            allList = raceAccessor.GetPkNpcRankList();
        }
        else if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkPlayer)
        {
            allList = raceAccessor.PkPlayerPoinRankList;
        }
        int myPointRank = raceAccessor.JuniorRaceInfo.MyPointRank;
        Window_RaceRank window = UIRootMgr.Instance.OpenWindow<Window_RaceRank>(WinName.Window_RaceRank, CloseUIEvent.None);
        window.OpenWindow();
        window.Init(allList, myPointRank, true);
    }
    /// <summary>
    /// Resets all targets, then arms the first matching branch: NPC stage before its end, then
    /// before PkPlayer start, before PkPlayer end, before the junior race end. End targets get 30
    /// 000 ms added, so a PkPlayerEndTime of 1 000 000 becomes a target of 1 030 000 and the pull
    /// happens 30 seconds after the server's end time.
    /// </summary>
    private void InitTime(GradeRaceAccessor raceAccessor)
    {
        mPkNpcStartTime = 0;
        mPkNpcEndTime = 0;
        mPkPlayerStartTime = 0;
        mPkPlayerEndTime = 0;
        mJuniorRaceEndTime = 0;
        mIsFreshTime = false;
        long curStamp = AppTimer.CurTimeStampMsSecond;
        // The NPC branch applies only while the NPC end time is still ahead; after it, even a
        // PkNpc stage falls through to the PkPlayer checks.
        if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc && curStamp < raceAccessor.PkNpcEndTime)
        {
            if (raceAccessor.PkNpcStartTime > AppTimer.CurTimeStampMsSecond)
            {
                mViewObj.TextTitleTime.text = LangMgr.GetText("距离比赛开始剩余时间：");
                mPkNpcStartTime = raceAccessor.PkNpcStartTime;
            }
            else
            {
                mViewObj.TextTitleTime.text = LangMgr.GetText("距离本轮结束剩余时间：");
                mPkNpcEndTime = raceAccessor.PkNpcEndTime + 30 * 1000;
                mCanPullGradeRace = true;
            }
            mIsFreshTime = true;
        }
        else if (curStamp < raceAccessor.PkPlayerStartTime)
        {
            mViewObj.TextTitleTime.text = LangMgr.GetText("距离下轮开始剩余时间：");
            mPkPlayerStartTime = raceAccessor.PkPlayerStartTime;
            mIsFreshTime = true;
        }
        else if (curStamp < raceAccessor.PkPlayerEndTime)
        {
            mViewObj.TextTitleTime.text = LangMgr.GetText("距离本轮结束剩余时间：");
            mPkPlayerEndTime = raceAccessor.PkPlayerEndTime + 30 * 1000;
            mCanPullGradeRace = true;
            mIsFreshTime = true;
        }
        else if (curStamp < raceAccessor.JuniorRaceEndTime)
        {
            // Only CompeteEnd gets a final countdown; any other step hides the time title and arms
            // no target, so Update stops refreshing.
            if (raceAccessor.JuniorPkPlayerStep == RaceStageStep.CompeteEnd)
            {
                mViewObj.VsInfo.SetActive(false);
                mViewObj.ResultTips.SetActive(true);
                if (GradeRaceAccessor.IsPromotedToGradeRace(raceAccessor.JuniorRaceInfo.MyPointRank))
                {
                    mViewObj.TextTitleTime.text = LangMgr.GetText("距离正式联赛开始剩余时间：");
                }
                else
                {
                    mViewObj.TextTitleTime.text = LangMgr.GetText("距离新手联赛开始剩余时间：");
                }
                mIsFreshTime = true;
                mViewObj.TextTitleTime.gameObject.SetActive(true);
                mJuniorRaceEndTime = raceAccessor.JuniorRaceEndTime + 30 * 1000;
                mCanPullGradeRace = true;
            }
            else
            {
                mViewObj.TextTitleTime.gameObject.SetActive(false);
            }
        }
        // Fills the countdown text at once instead of waiting up to 30 frames. Because FreshTime
        // reads the clock again, a target reached between the two reads is acted on immediately.
        FreshTime();
    }
    /// <summary>
    /// The restart response rebuilds the panel the same way as the other handlers.
    /// </summary>
    private void BtnEvt_RestartJuniorRace()
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.JuniorRaceRestart, (BinaryReader ios) => {
            UIRootMgr.Instance.IsLoading = false;
            Init();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_JuniorRaceRestart());
    }
    /// <summary>
    /// Only the first nonzero target is checked. A reached start target re-runs Init, which arms
    /// the next target; a reached end target goes through PullGradeRace and its latch; a reached
    /// race end opens the grade race. The text updates only while the offset is positive, so at
    /// zero the last value remains until Init rewrites the panel.
    /// </summary>
    private void FreshTime()
    {
        mCurTime = AppTimer.CurTimeStampMsSecond;
        if (mPkNpcStartTime > 0)
        {
            mOffsetTime = mPkNpcStartTime - mCurTime;
            if (mOffsetTime <= 0)
            {
                Init();
            }
        }
        else if (mPkNpcEndTime > 0)
        {
            mOffsetTime = mPkNpcEndTime - mCurTime;
            if (mOffsetTime <= 0)
            {
                PullGradeRace();
            }
        }
        else if (mPkPlayerStartTime > 0)
        {
            mOffsetTime = mPkPlayerStartTime - mCurTime;
            if (mOffsetTime <= 0)
            {
                Init();
            }
        }
        else if (mPkPlayerEndTime > 0)
        {
            mOffsetTime = mPkPlayerEndTime - mCurTime;
            if (mOffsetTime <= 0)
            {
                PullGradeRace();
            }
        }
        else if (mJuniorRaceEndTime > 0)
        {
            mOffsetTime = mJuniorRaceEndTime - mCurTime;
            if (mOffsetTime <= 0)
            {
                LobbySceneMainUIMgr.Instance.OpenGradeRace();
            }
        }
        if (mOffsetTime > 0)
        {
            // Milliseconds go through ToInt_1000 and are formatted by TUtility.GetStringTime in
            // seconds.
            mViewObj.TextTime.text = TUtility.GetStringTime(mOffsetTime.ToInt_1000(), TimeUnit.Second);
        }
    }
    /// <summary>
    /// Registers on GameClient.Instance directly rather than through the window's
    /// RegisterNetCodeHandlerSym; the response rebuilds the panel, and InitTime can re-arm the
    /// latch.
    /// </summary>
    private void PullGradeRace()
    {
        if (!mCanPullGradeRace)
        {
            return;
        }
        mCanPullGradeRace = false;
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullGradeRace, (BinaryReader ios) => {
            UIRootMgr.Instance.IsLoading = false;
            Init();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullGradeRace());
    }
    private void Update()
    {
        // Every 30th frame, about twice a second at 60 fps, keeps the countdown current without
        // per-frame text updates.
        if (mIsFreshTime && Time.frameCount % 30 == 0)
        {
            FreshTime();
        }
    }
    /// <summary>
    /// Holds each widget, looked up by name through GetCommon once in the constructor.
    /// </summary>
    public class ViewObj
    {
        public TextButton BtnStartBattle;
        public TextButton BtnRestart;
        public Text TextTitle_BiSaiXinXi;
        public Text TextTeam;
        public Text TextMyRank;
        public Text TextGradeNum;
        public Text TextMyPoint;
        public Text TextWinLose;
        public Text TextTime;
        public Text TextRemainNum;
        public Text TextTitle_XiaChangBiSai;
        public Text TextName0;
        public Text Text_Zhan;
        public Text TextName1;
        public Text TextTitleTime;
        public TextButton BtnPointRank;
        public GameObject VsInfo;
        public Text TextTip_Result;
        public GameObject ResultTips;
        public ViewObj(UIViewBase view)
        {
            TextTitle_BiSaiXinXi = view.GetCommon<Text>("TextTitle_BiSaiXinXi");
            TextTeam = view.GetCommon<Text>("TextTeam");
            TextMyRank = view.GetCommon<Text>("TextMyRank");
            TextGradeNum = view.GetCommon<Text>("TextGradeNum");
            TextMyPoint = view.GetCommon<Text>("TextMyPoint");
            TextWinLose = view.GetCommon<Text>("TextWinLose");
            TextTime = view.GetCommon<Text>("TextTime");
            TextRemainNum = view.GetCommon<Text>("TextRemainNum");
            TextTitle_XiaChangBiSai = view.GetCommon<Text>("TextTitle_XiaChangBiSai");
            TextName0 = view.GetCommon<Text>("TextName0");
            Text_Zhan = view.GetCommon<Text>("Text_Zhan");
            TextName1 = view.GetCommon<Text>("TextName1");
            TextTitleTime = view.GetCommon<Text>("TextTitleTime");
            BtnPointRank = view.GetCommon<TextButton>("BtnPointRank");
            VsInfo = view.GetCommon<GameObject>("VsInfo");
            TextTip_Result = view.GetCommon<Text>("TextTip_Result");
            ResultTips = view.GetCommon<GameObject>("ResultTips");
            BtnStartBattle = view.GetCommon<TextButton>("BtnStartBattle");
            BtnRestart = view.GetCommon<TextButton>("BtnRestart");
        }
    }
}
