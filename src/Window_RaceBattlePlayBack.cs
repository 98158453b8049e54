/*
 * Shows a popup listing the battle records of one knockout group in a cup race, with one row per
 * battle that gives both players' names, win and loss labels, a round label and a replay button.
 * OpenWindow builds the view wrapper, binds the close buttons, and looks up the race by sort. It
 * then takes that group's battle list and player list from two dictionaries, which share a key
 * built from grade and team index, before calling InitPanel. InitPanel shows either the
 * empty-state text or the filled rows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
public class Window_RaceBattlePlayBack : WindowBase
{
    /// <summary>
    /// Built on the first OpenWindow call and reused on later openings.
    /// </summary>
    private ViewObj mViewObj = null;
    /// <summary>
    /// Row pool passed back into AddViewInstantiate on each refresh, together with the battle
    /// count.
    /// </summary>
    private List<PlayBackItem> mPlayBackList = null;
    private List<CupRaceBattleItem> mBattleItemList;
    private List<CupRacePlayer> mPlayerList;

    public Window_RaceBattlePlayBack()
    {

    }
    /// <summary>
    /// sort picks the race; KnockoutGradeIndex and curTeamIndex are combined by GetGroupKey into
    /// the key for both report dictionaries.
    /// </summary>
    public void OpenWindow(int KnockoutGradeIndex, int curTeamIndex, int sort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        UIExtend.SetOnClick(mViewObj.BtnMask, () =>
        {
            CloseWindow(CloseActionType.None);
        });
        UIExtend.SetOnClick(mViewObj.BtnClose, () =>
        {
            CloseWindow(CloseActionType.None);
        });
        mViewObj.TextTitle.text = LangMgr.GetText("战绩查询");
        var curRace = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(sort);
        int _groupK = CupRaceAccessor.GetGroupKey(KnockoutGradeIndex, curTeamIndex);
        // A missing key gives an empty list, so InitPanel takes its empty-state branch instead of
        // reading a null list.
        if (curRace.KnockoutInfo.BattleReportDic.ContainsKey(_groupK))
        {
            mBattleItemList = curRace.KnockoutInfo.BattleReportDic[_groupK];
        }
        else
        {
            mBattleItemList = new List<CupRaceBattleItem>();
        }
        if (curRace.KnockoutInfo.BattlePlayerDic.ContainsKey(_groupK))
        {
            mPlayerList = curRace.KnockoutInfo.BattlePlayerDic[_groupK].PlayerList;
        }
        else
        {
            mPlayerList = new List<CupRacePlayer>();
        }
        InitPanel();
    }
    /// <summary>
    /// pos indexes mPlayerList, so any pos at or past its count, such as when the group has no
    /// player entry, yields the fallback label.
    /// </summary>
    private string GetPlayerName(int pos)
    {
        if (pos < mPlayerList.Count)
        {
            return mPlayerList[pos].Name;
        }
        return "未知";
    }
    private void InitPanel()
    {
        // With no battles, the row root is hidden and no rows are built.
        if (mBattleItemList.Count <= 0)
        {
            mViewObj.TextNull.gameObject.SetActive(true);
            mViewObj.RootItem.gameObject.SetActive(false);
            return;
        }
        else
        {
            mViewObj.TextNull.gameObject.SetActive(false);
            mViewObj.RootItem.gameObject.SetActive(true);
        }
        if (mPlayBackList == null)
        {
            mPlayBackList = new List<PlayBackItem>();
        }
        mPlayBackList = TAppUtility.Instance.AddViewInstantiate<Window_RaceBattlePlayBack.PlayBackItem>(mPlayBackList, mViewObj.Part_RacePlayBack, mViewObj.RootItem, mBattleItemList.Count, true);
        {
            PlayBackItem item;
            CupRaceBattleItem one;
            for (int i = 0; i < mBattleItemList.Count; ++i)
            {
                one = mBattleItemList[i];
                item = mPlayBackList[i];
                item.TextRePlay.text = LangMgr.GetText("回放");
                item.TextNameL.text = GetPlayerName(one.AtkPos);
                item.TextNameR.text = GetPlayerName(one.DefPos);
                // Copied into a local because `one` is declared outside the loop, so a lambda
                // capturing it would see the last battle for every button.
                int battleIdx = one.BattleIdx;
                // The round number cycles 1, 2, 3 by list position. For example, i = 4 gives 4 % 3
                // + 1 = 2.
                item.TextRound.text = LangMgr.GetTextFormat("第{0}场", TUtility.GetRankNumStrLower(i % 3 + 1));
                UIExtend.SetOnAduioClick(item.BtnRePlay, () => { Btn_PlayBack(battleIdx); });
                // Only a match with AtkPos counts as a left-side win. Any other WinerPos marks the
                // left player as the loser.
                if (one.WinerPos == one.AtkPos)
                {
                    item.TextResultL.text = LangMgr.GetText("胜");
                    item.TextResultR.text = LangMgr.GetText("负");
                }
                else
                {
                    item.TextResultL.text = LangMgr.GetText("负");
                    item.TextResultR.text = LangMgr.GetText("胜");
                }
            }
        }
    }

    /// <summary>
    /// Hands the stored battle index to BattleMgr, which replays it with the Mongo save type.
    /// </summary>
    private void Btn_PlayBack(int battleIdx)
    {
        BattleMgr.Instance.ReplayBattle(battleIdx, PVESaveEnum.Mongo);
    }

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_RacePlayBack;
        public Text TextTitle;
        public Transform RootItem;
        public Text TextNull;
        public Button BtnClose;

        /// <summary>
        /// Looks up each control by its name in the view.
        /// </summary>
        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }
            this.BtnMask = view.GetCommon<Button>("BtnMask");
            this.Part_RacePlayBack = view.GetCommon<GameObject>("Part_RacePlayBack");
            this.TextTitle = view.GetCommon<Text>("TextTitle");
            this.RootItem = view.GetCommon<Transform>("RootItem");
            this.TextNull = view.GetCommon<Text>("TextNull");
            this.BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }
    public class PlayBackItem : SmallViewObj
    {
        public Text TextNameL;
        public Text TextResultL;
        public Text TextRound;
        public Text TextResultR;
        public Text TextNameR;
        public TextButton BtnRePlay;
        public Text TextRePlay;

        public override void Init(UIViewBase view)
        {
            // Rows already holding a View return here, so pooled rows keep the controls they found
            // before.
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextNameL = view.GetCommon<Text>("TextNameL");
            TextResultL = view.GetCommon<Text>("TextResultL");
            TextRound = view.GetCommon<Text>("TextRound");
            TextResultR = view.GetCommon<Text>("TextResultR");
            TextNameR = view.GetCommon<Text>("TextNameR");
            BtnRePlay = view.GetCommon<TextButton>("BtnRePlay");
            TextRePlay = view.GetCommon<Text>("TextRePlay");
        }
    }
}
