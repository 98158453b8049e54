/*
 * Draws one knockout round card with two group panels, a round label and a start-time status.
 * InitItem initialises both groups, forces a layout rebuild so their sizes are current, sets the
 * time state, and then sizes the background and the card itself from the groups' heights.
 * FreshTime is public so the caller can refresh the countdown repeatedly; it does nothing for
 * rounds that are already over or not yet started.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;


public class Part_DoubleKnockoutInfo : SmallViewObj
{
    public Text TextRaceGrade;
    public Text TextTitleStartTime;
    public  Text TextStartTime;
    public  RectTransform Bg;
    public  RectTransform Grid;
    public  Panel_DoubleRaceKnockoutGroup VsGroup0;
    public  Panel_DoubleRaceKnockoutGroup VsGroup1;
    public  RectTransform PanelRectTrans;

    /// <summary>
    /// True for both finished and not-yet-started rounds; either way FreshTime returns at once.
    /// </summary>
    private bool mIsBattleOver;
    private long mNextRoundTime;
    private bool mCanPullBattleInfo;

    public override void Init(UIViewBase view)
    {
        if (View != null)
        {
            return;
        }
        base.Init(view);
        TextRaceGrade = view.GetCommon<Text>("TextRaceGrade");
        TextTitleStartTime = view.GetCommon<Text>("TextTitleStartTime");
        TextStartTime = view.GetCommon<Text>("TextStartTime");
        Bg = view.GetCommon<RectTransform>("Bg");
        Grid = view.GetCommon<RectTransform>("Grid");
        VsGroup0 = new Panel_DoubleRaceKnockoutGroup(view.GetCommon<UIViewBase>("VsGroup0"));
        VsGroup1 = new Panel_DoubleRaceKnockoutGroup(view.GetCommon<UIViewBase>("VsGroup1"));
        PanelRectTrans = view.GetComponent<RectTransform>();
    }

    public void InitItem(int roundIndex, int curRaceSort)
    {
        TextRaceGrade.text = LangMgr.GetTextFormat("比赛进程：第{0}轮", TUtility.GetRankNumStrLower(roundIndex + 1));
        TextTitleStartTime.text = LangMgr.GetText("比赛开始时间：");

        VsGroup0.InitPanel(true, roundIndex, curRaceSort);
        VsGroup1.InitPanel(false, roundIndex, curRaceSort);

        LayoutRebuilder.ForceRebuildLayoutImmediate(Grid);
        InitBattleTime(roundIndex, curRaceSort);

        // Height is 90 plus both group heights, so groups of 200 and 150 give 440, and the
        // background gets 440 - 73.5 = 366.5.
        float height = GetItemHeight();
        Bg.sizeDelta = new Vector2(Bg.sizeDelta.x, height - 73.5f);
        PanelRectTrans.sizeDelta = new Vector2(PanelRectTrans.sizeDelta.x, height);
    }

    private float GetItemHeight()
    {
        return 90f + VsGroup0.PanelRectTrans.sizeDelta.y + VsGroup1.PanelRectTrans.sizeDelta.y;
    }

    private void InitBattleTime(int round, int raceSort)
    {
        DoubleRaceAccessor accessor = PlayerPrefsBridge.Instance.DoubleRaceAccessor;
        DoubleRaceItem item = accessor.GetDoubleRaceItem(raceSort);

        // The round counts as finished once the item's KnockoutRound is past this round, or past
        // the last index of the configured knockout times.
        if (item.KnockoutRound > round || item.KnockoutRound > GameConstUtils.time_double_race_knockout_battle.Length - 1)
        {
            mIsBattleOver = true;
            TextStartTime.text = LangMgr.GetText("已结束");
            return;
        }
        else if (item.KnockoutRound < round || ((item.DoubleRaceStage == DoubleRaceStage.Group) && AppTimer.CurTimeStampMsSecond < item.GroupRaceEndTime))
        {
            mIsBattleOver = true;
            TextStartTime.text = LangMgr.GetText("未开始");
            return;
        }

        mIsBattleOver = false;
        mNextRoundTime = item.KnockoutNextBattleTime;
        mCanPullBattleInfo = mNextRoundTime > AppTimer.CurTimeStampMsSecond;
        FreshTime();
    }

    public void FreshTime()
    {
        if (mIsBattleOver)
        {
            return;
        }

        long offsetTime = mNextRoundTime - AppTimer.CurTimeStampMsSecond;
        if (offsetTime < -60000L && mCanPullBattleInfo)
        {
            mCanPullBattleInfo = false;
        }

        // Shows a countdown in whole seconds while the next battle time lies ahead, and the
        // in-battle label once it is reached.
        if (offsetTime > 0)
        {
            TextStartTime.text = TUtility.TimeSecondsToDayStr_LCD((int)offsetTime / 1000);
        }
        else
        {
            TextStartTime.text = "比斗中";
        }
    }
}
