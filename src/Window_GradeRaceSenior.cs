/*
 * Shows the player's grade race status, meaning group, rank, points, win/loss count, round and
 * match counts and the next opponent, plus one countdown whose target depends on the race stage.
 * Init reads GradeRaceAccessor, works out the stage, sets the countdown fields, fills every text
 * and calls FreshTime. While mIsFreshTime is set, Update calls FreshTime every 30th frame.
 * FreshTime either redraws the remaining time or, once a target passes, re-runs Init, pulls fresh
 * race data or reopens the grade race view. Server replies to a battle or a data pull also end in
 * Init, so Init is where the whole screen is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.IO;
using DG.Tweening;

public class Window_GradeRaceSenior : WindowBase
{
    /// <summary>
    /// Created on the first OpenWindow and reused on later opens.
    /// </summary>
    ViewObj mViewObj;
    /// <summary>
    /// Widget references, each looked up by name from the window's view.
    /// </summary>
    public class ViewObj
    {
        public TextButton BtnStartBattle;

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
        }
    }

    /// <summary>
    /// mViewObj must exist before Init runs, because Init dereferences it throughout.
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

    /// <summary>
    /// Sets the start-battle caption and the info title through LangMgr, then lets the base class
    /// run its own refresh.
    /// </summary>
    public override void FreshConstText()
    {
        mViewObj.BtnStartBattle.TextBtn.text = LangMgr.GetText("开始下场比赛");
        mViewObj.TextTitle_BiSaiXinXi.text = LangMgr.GetText("比赛信息");
        base.FreshConstText();
    }

    void Init()
    {
        UIExtend.SetOnAduioClick(mViewObj.BtnStartBattle, BtnEvt_StartBattle);

        GradeRaceAccessor gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
        GradeRaceBase gradeRace = gradeRaceAccessor.GradeRaceInfo;
        int maxRaceNum = GameConstUtils.max_grade_race_challenge_num;
        // All four countdown targets are cleared before any stage sets one. FreshTime acts on the
        // first non-zero target, so a stale value from an earlier Init would take over the
        // countdown.
        mStartTimeToday = 0;
        mEndTimeToday = 0;
        mGradeRaceEndTime = 0;
        mFreshTime = 0;
        mIsFreshTime = false;
        mCanPullGradeRace = false;
        mViewObj.TextTitleTime.gameObject.SetActive(true);
        // Settled stage: the VS panel is hidden, the battle button is disabled and the result
        // message is shown.
        if (gradeRaceAccessor.GradeRaceStep == RaceStageStep.CompeteEnd)
        {
            mViewObj.VsInfo.SetActive(false);
            mViewObj.ResultTips.SetActive(true);
            mViewObj.BtnStartBattle.Enabled = false;
            string tip = string.Empty;
            // The next level starts as the current index capped at max_grade_race_level. For
            // example, with index 3 and a maximum of 5 it starts at 3, becomes 4 on promotion and
            // 2 on relegation.
            int next = Mathf.Min(GameConstUtils.max_grade_race_level, gradeRaceAccessor.GradeRaceIndex);
            string nextName = GradeRaceAccessor.GetGradeRaceName(next);
            if (gradeRaceAccessor.IsSelfRiseToChampionRace())
            {
                tip = LangMgr.GetText("恭喜您获得冠军赛资格");
            }
            else
            {
                int upGradeNum = GameConstUtils.max_grade_race_upgrade_num;
                int down = GameConstUtils.max_grade_race_degrade_num;
                int memberNum = GameConstUtils.max_grade_race_group_member;
                bool isMaxLevel = gradeRaceAccessor.GradeRaceIndex >= GameConstUtils.max_grade_race_level;
                // A result of -1 is handled as relegation and 0 as keeping the level; any other
                // value is handled as promotion.
                int changedLevel = GradeRaceAccessor.GetGradeRacePromoted(gradeRace.MyPointRank, upGradeNum, down, memberNum, isMaxLevel);
                if (changedLevel == -1)
                {
                    // For relegation, next is lowered and nextName is fetched again, so the
                    // message and the countdown title name the lower level.
                    next--;
                    nextName = GradeRaceAccessor.GetGradeRaceName(next);
                    tip = LangMgr.GetTextFormat("遗憾降级至: {0}", nextName);
                }
                else if (changedLevel == 0)
                {
                    tip = LangMgr.GetText("保级成功");
                }
                else
                {
                    // The cap is applied again, so at the top level a promotion still names the
                    // top level.
                    next = Mathf.Min(GameConstUtils.max_grade_race_level, next + 1);
                    nextName = GradeRaceAccessor.GetGradeRaceName(next);
                    tip = LangMgr.GetTextFormat("恭喜您成功晋级至: {0}", nextName);
                }
            }
            mViewObj.TextTip_Result.text = tip;
            // The target is 30 * 1000 ms, i.e. 30 seconds after GradeRaceEndTime. When it passes,
            // FreshTime calls OpenGradeRace.
            mGradeRaceEndTime = gradeRaceAccessor.GradeRaceEndTime + 30 * 1000;
            mIsFreshTime = true;

            mViewObj.TextTitleTime.text = LangMgr.GetTextFormat("距离{0}开始剩余时间：", nextName);
        }
        else
        {
            // All times compared here are millisecond timestamps from AppTimer.
            long curTime = AppTimer.CurTimeStampMsSecond;
            long startTime = GradeRaceAccessor.GetGradeRaceStartTime(true);
            // Before today's start time the battle button stays disabled and the countdown runs to
            // the start.
            if (curTime < startTime)
            {
                mViewObj.BtnStartBattle.Enabled = false;
                mViewObj.VsInfo.SetActive(true);
                mViewObj.ResultTips.SetActive(false);
                mStartTimeToday = startTime;
                mIsFreshTime = true;
                mViewObj.TextTitleTime.text = LangMgr.GetText("距离本轮开始剩余时间：");
            }
            else
            {
                long endTime = GradeRaceAccessor.GetGradeRaceEndToadyTime();
                // FreshDay is zero-based. With 5 battle days, FreshDay 4 gives 4 + 1 >= 5, which
                // marks the final day.
                bool isEndRace = gradeRace.FreshDay + 1 >= GradeRaceAccessor.GetMaxBattleDayNum(true);
                if (curTime < endTime)
                {
                    mViewObj.TextTitleTime.text = LangMgr.GetText("距离本轮结束剩余时间：");
                    mEndTimeToday = endTime;
                    mIsFreshTime = true;
                    // Once today's match limit is reached, battles are blocked and a waiting
                    // message is shown. Which message appears depends on whether this is the final
                    // day.
                    if (gradeRace.BattleNum >= maxRaceNum)
                    {
                        if (isEndRace)
                        {
                            mViewObj.TextTip_Result.text = LangMgr.GetText("您已完成本届联赛，请等待结算");
                        }
                        else
                        {
                            mViewObj.TextTip_Result.text = LangMgr.GetText("今日比赛已结束，请等待结算");
                        }
                        mViewObj.ResultTips.SetActive(true);
                        mViewObj.VsInfo.SetActive(false);
                        mViewObj.BtnStartBattle.Enabled = false;
                    }
                    else
                    {
                        mViewObj.ResultTips.SetActive(false);
                        mViewObj.VsInfo.SetActive(true);
                        mViewObj.BtnStartBattle.Enabled = true;
                    }
                }
                else
                {
                    // After today's end time no battle can be started in any sub-case.
                    mViewObj.BtnStartBattle.Enabled = false;
                    // Once past the next refresh time, the settling message replaces the
                    // countdown. A data pull at refresh + 30 s is scheduled only if the current
                    // time is still within those 30 seconds; otherwise nothing further is
                    // scheduled.
                    if (curTime > gradeRaceAccessor.GradeRaceNextRefreshTime)
                    {
                        mViewObj.TextTitleTime.gameObject.SetActive(false);
                        mViewObj.TextTip_Result.text = LangMgr.GetText("结算中");
                        mViewObj.ResultTips.SetActive(true);
                        mViewObj.VsInfo.SetActive(false);
                        if (curTime < (gradeRaceAccessor.GradeRaceNextRefreshTime + 30 * 1000))
                        {
                            mCanPullGradeRace = true;
                            mFreshTime = gradeRaceAccessor.GradeRaceNextRefreshTime + 30 * 1000;
                            mIsFreshTime = true;
                        }
                    }
                    else if (!isEndRace)
                    {
                        // Before the refresh time on a non-final day, the countdown runs to the
                        // next round's start via GetGradeRaceStartTime(false). On the final day
                        // before refresh, no countdown target is set.
                        mViewObj.TextTitleTime.text = LangMgr.GetText("距离下轮开始剩余时间：");
                        mViewObj.TextTip_Result.text = LangMgr.GetText("今日比赛已结束，请等待下轮比赛开启");
                        mViewObj.VsInfo.SetActive(false);
                        mViewObj.ResultTips.SetActive(true);
                        mStartTimeToday = GradeRaceAccessor.GetGradeRaceStartTime(false);
                        mIsFreshTime = true;
                    }
                }
            }
        }
        // MyPointRank is zero-based, so 0 shows "1". A negative rank shows the unranked marker,
        // and a value above 1000 shows "1000+".
        string rankName = (gradeRace.MyPointRank + 1).ToString();
        if (gradeRace.MyPointRank < 0) {
            rankName = "无";  //未上榜
        } else if (gradeRace.MyPointRank > 1000) {
            rankName = "1000+";
        }
        // Match count against the daily limit. The round text below adds 1 to FreshDay for
        // display.
        mViewObj.TextRemainNum.text = LangMgr.GetTextFormat("本轮场次：{0}/{1}", gradeRace.BattleNum, maxRaceNum);
        mViewObj.TextMyRank.text = LangMgr.GetTextFormat("当前排名：{0}", rankName);
        mViewObj.TextMyPoint.text = LangMgr.GetTextFormat("我的积分：{0}", gradeRace.MyPoint);
        mViewObj.TextTeam.text = LangMgr.GetTextFormat("所在小组：第{0}组", gradeRace.MyTeamIndex + 1);
        mViewObj.TextWinLose.text = LangMgr.GetTextFormat("胜/负场次：{0}/{1}", gradeRace.ChallengeWinNum, gradeRace.ChallengeFailNum);
        mViewObj.TextGradeNum.text = LangMgr.GetTextFormat("当前轮次：{0}/{1}", gradeRace.FreshDay + 1, GradeRaceAccessor.GetMaxBattleDayNum(true));
        mViewObj.TextName0.text = PlayerPrefsBridge.Instance.PlayerData.Name;
        mViewObj.TextName1.text = gradeRace.NextBattleEnemy;
        mViewObj.Text_Zhan.text = LangMgr.GetText("战");
        // The rank button listener is attached again on every Init.
        UIExtend.SetOnAduioClick(mViewObj.BtnPointRank, BtnEvt_OpenPointRank);

        // Called straight away so the countdown text is correct on open, rather than waiting for
        // the next 30-frame tick.
        FreshTime();
    }

    /// <summary>
    /// The reply handler is registered before the request is sent, so the reply has a handler when
    /// it arrives.
    /// </summary>
    void BtnEvt_StartBattle()
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.GradeRaceChallenge, S2C_StartBattle);
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GradeRaceChallenge(), true);
    }

    /// <summary>
    /// The reply body is not read here. Init rebuilds from the accessor, which updates the match
    /// count and may disable the button once the limit is reached.
    /// </summary>
    void S2C_StartBattle(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        Init();
    }

    /// <summary>
    /// While the current time is before NextPullGradeRaceRank, the cached rank list is shown
    /// directly. Otherwise the list is requested from the server and the rows are built in
    /// S2C_PullPointRank.
    /// </summary>
    void BtnEvt_OpenPointRank()
    {
        GradeRaceAccessor gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
        if (AppTimer.CurTimeStampMsSecond < gradeRaceAccessor.NextPullGradeRaceRank)
        {
            Window_RaceRank window = UIRootMgr.Instance.OpenWindow<Window_RaceRank>(WinName.Window_RaceRank, CloseUIEvent.None);
            window.OpenWindow();

            int upGradeNum = GameConstUtils.max_grade_race_upgrade_num;
            int down = GameConstUtils.max_grade_race_degrade_num;
            int member = GameConstUtils.max_grade_race_group_member;
            bool isMaxLevel = gradeRaceAccessor.GradeRaceIndex >= GameConstUtils.max_grade_race_level;
            List<RaceRankItemWithGradeRise> datas = new List<RaceRankItemWithGradeRise>();
            List<RankPlayerItemWinFailNum> list = gradeRaceAccessor.GradeRacePoinRankList;
            for (int i = 0; i < list.Count; i++)
            {
                RaceRankItemWithGradeRise item = new RaceRankItemWithGradeRise(list[i]);
                // Each row's State uses the same GetGradeRacePromoted mapping as the player's own
                // result: -1, 0 or another value.
                item.State = GradeRaceAccessor.GetGradeRacePromoted(item.Rank, upGradeNum, down, member, isMaxLevel);
                if (isMaxLevel)
                {
                    // Only at the top level are rows flagged for the champion race, namely those
                    // ranked below RankToChampion. For example, RankToChampion 3 flags ranks 0, 1
                    // and 2.
                    item.RiseToChampionRace = item.Rank < gradeRaceAccessor.RankToChampion;
                }
                datas.Add(item);
            }
            window.Init(datas, true);
        }
        else
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullGradeRaceRank, S2C_PullPointRank);
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullGradeRaceRank(), true);
        }
    }

    /// <summary>
    /// Builds the same rows as the cached path. The list is read from the accessor, not from ios.
    /// </summary>
    void S2C_PullPointRank(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        List<RankPlayerItemWinFailNum> datas = new List<RankPlayerItemWinFailNum>();
        GradeRaceAccessor gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
        datas = gradeRaceAccessor.GradeRacePoinRankList;
        int upGradeNum = GameConstUtils.max_grade_race_upgrade_num;
        int down = GameConstUtils.max_grade_race_degrade_num;
        int member = GameConstUtils.max_grade_race_group_member;
        bool isMaxLevel = gradeRaceAccessor.GradeRaceIndex >= GameConstUtils.max_grade_race_level;
        List<RaceRankItemWithGradeRise> list = new List<RaceRankItemWithGradeRise>();
        for (int i = 0; i < datas.Count; i++)
        {
            RaceRankItemWithGradeRise item = new RaceRankItemWithGradeRise(datas[i]);
            item.State = GradeRaceAccessor.GetGradeRacePromoted(item.Rank, upGradeNum, down, member, isMaxLevel);
            if (isMaxLevel)
            {
                item.RiseToChampionRace = item.Rank < gradeRaceAccessor.RankToChampion;
            }
            list.Add(item);
        }
        Window_RaceRank window = UIRootMgr.Instance.OpenWindow<Window_RaceRank>(WinName.Window_RaceRank, CloseUIEvent.None);
        window.OpenWindow();
        window.Init(list, true);
    }

    /// <summary>
    /// Set only by Init, inside the 30-second settlement window. PullGradeRace clears it before
    /// sending, so repeated FreshTime ticks past mFreshTime send a single request.
    /// </summary>
    bool mCanPullGradeRace;
    void PullGradeRace()
    {
        if (!mCanPullGradeRace) return;
        mCanPullGradeRace = false;
        // The handler is registered on GameClient directly. Its Init call clears mFreshTime and
        // recomputes the stage from the pulled data.
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullGradeRace, (ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            Init();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullGradeRace(), true);
    }

    /// <summary>
    /// Countdown targets as millisecond timestamps, where zero means unset. mOffsetTime keeps the
    /// remaining milliseconds of the last target checked.
    /// </summary>
    long mStartTimeToday;
    long mEndTimeToday;
    long mGradeRaceEndTime;
    long mFreshTime;
    long mCurTime;
    bool mIsFreshTime;
    long mOffsetTime;

    /// <summary>
    /// Checks the targets in the fixed order start, end, refresh, race end, and only the first
    /// non-zero one is acted on. A passed start or end re-runs Init, a passed refresh pulls data,
    /// and a passed race end reopens the grade race view.
    /// </summary>
    void FreshTime()
    {
        mCurTime = AppTimer.CurTimeStampMsSecond;
        if (mStartTimeToday > 0)
        {
            mOffsetTime = mStartTimeToday - mCurTime;
            if (mOffsetTime <= 0)
            {
                Init();
            }
        }
        else if (mEndTimeToday > 0)
        {
            mOffsetTime = mEndTimeToday - mCurTime;
            if (mOffsetTime <= 0)
            {
                Init();
            }
        }
        else if (mFreshTime > 0)
        {
            if (mFreshTime - mCurTime <= 0)
            {
                PullGradeRace();
            }
        }
        else if (mGradeRaceEndTime > 0)
        {
            mOffsetTime = mGradeRaceEndTime - mCurTime;
            if (mOffsetTime <= 0)
            {
                LobbySceneMainUIMgr.Instance.OpenGradeRace();
            }
        }
        // The time text is redrawn only while time remains and no refresh target is set, so the
        // settling screen shows no countdown.
        if (mOffsetTime > 0 && mFreshTime <= 0)
        {
            mViewObj.TextTime.text = TUtility.GetStringTime(ClassExtensionUtils.ToInt_1000(mOffsetTime), TimeUnit.Second);
        }
    }

    /// <summary>
    /// While a countdown is active, FreshTime runs every 30 frames, which is about twice a second
    /// at 60 fps.
    /// </summary>
    void Update()
    {
        if (mIsFreshTime)
        {
            if (Time.frameCount % 30 == 0)
            {
                FreshTime();
            }
        }
    }
}
