/*
 * Shows the season level leaderboard from the season pass accessor's cached list, plus a separate
 * row for the local player. OpenWindow builds the view wrapper and the player's own row once. Init
 * then rebinds the close handlers, creates or reuses one row per list entry and fills each from
 * its entry. It fills the own row from the accessor's own rank and points, together with the
 * player's name and current medal. Closing always returns to the season pass window.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class Window_SeasonLevelRank : WindowBase
{
    ViewObj mViewObj;
    RankObj mRankItem;
    List<RankObj> mRankObjs = new List<RankObj>();
    public Window_SeasonLevelRank()
    { }
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
            mRankItem = new RankObj();
            mRankItem.Init(mViewObj.MyRankItem);
        }
        OpenWin();
        Init();
    }

    /// <summary>
    /// Fixed labels are reloaded through LangMgr before the base refresh runs.
    /// </summary>
    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("排行榜");
        mViewObj.TextNull.text = LangMgr.GetText("暂无人入榜");
        mViewObj.TextTitleMyRank.text = LangMgr.GetText("我的排名");
        mViewObj.TextTitle_Name.text = LangMgr.GetText("玩家名称");
        mViewObj.TextTitle_Level.text = LangMgr.GetText("学园等级");
        mViewObj.TextTitle_Rank.text = LangMgr.GetText("排名");
        base.FreshConstText();
    }
    void Init()
    {
        mViewObj.BtnClose.SetOnAduioClick(CloseWin);
        mViewObj.BtnMask.SetOnClick(CloseWin);
        
        var accessor = PlayerPrefsBridge.Instance.SeasonPassAccessor;
        List<RankPlayerItem> playerItems = accessor.SeasonLevelRankList;
        // The empty-list notice is visible only when the list has no entries.
        mViewObj.TextNull.gameObject.SetActive(playerItems.Count <= 0);
        if (mRankObjs == null)
        {
            mRankObjs = new List<RankObj>();
        }
        // The returned list replaces the field and is indexed by list position below, so it must
        // hold at least playerItems.Count rows.
        mRankObjs = 
            TAppUtility.Instance.AddViewInstantiate<RankObj>(mRankObjs, mViewObj.Part_ItemSeasonLevelRank, mViewObj.RootItem, playerItems.Count, true);
        for (int i = 0; i < playerItems.Count; i++)
        {
            mRankObjs[i].InitItem(playerItems[i]);
        }
        var gamePlayer = PlayerPrefsBridge.Instance.PlayerData;
        // The own row reuses the leaderboard entry shape, with Num carrying the player's points in
        // the rank so InitItem can turn it into a level like any other row.
        RankPlayerItem selfRankPlayerItem = new RankPlayerItem()
        {
            Num = accessor.SelfPointInRank,
            Rank = accessor.MySeasonLevelRank,
            TitleIconIdx = gamePlayer.CurMedalIdx,
            Name = gamePlayer.Name,
        };
        mRankItem.InitItem(selfRankPlayerItem);
    }

    void CloseWin()
    {
        CloseWindow(CloseActionType.None);
        // Both the close button and the mask route here, reopening the season pass window with
        // CloseUIEvent.CloseAll.
        UIRootMgr.Instance.OpenWindow<Window_SeasonPass>(WinName.Window_SeasonPass, CloseUIEvent.CloseAll).OpenWindow();
    }

    public class RankObj : SmallViewObj
    {
        public Text TextName;
        public Text TextLevel;
        public Text TextRank;
        public Image Bg;
        public Image IconMedal;

        /// <summary>
        /// The View check makes a repeated Init keep the controls bound the first time.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextLevel = view.GetCommon<Text>("TextLevel");
            TextRank = view.GetCommon<Text>("TextRank");
            Bg = view.GetCommon<Image>("Bg");
            IconMedal = view.GetCommon<Image>("IconMedal");
        }

        public void InitItem(RankPlayerItem playerItem)
        {
            IconMedal.overrideSprite = CMedal.GetMedalSprite(playerItem.TitleIconIdx);
            TextName.text = playerItem.Name;
            // Num is mapped through the season pass level table, and the Level of the matching
            // record is shown.
            var seasonPassLevel = CSeasonPassLevel.Fetcher.GetCSeasonPassLevelByExpNoCopy(playerItem.Num);
            TextLevel.text = seasonPassLevel.Level.ToString();
            // Rank is zero-based, so 0 shows "1" and 4 shows "5"; any negative rank shows "999+".
            TextRank.text = playerItem.Rank >= 0 ? (playerItem.Rank + 1).ToString() : "999+";
        }
    }

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ItemSeasonLevelRank;
        public Text TextTitle;
        public Button BtnClose;
        public Text TextTitle_Name;
        public Text TextTitle_Level;
        public Text TextTitle_Rank;
        public ScrollRect ScrollView;
        public Text TextNull;
        public MGridLayoutGroup RootItem;
        public Text TextTitleMyRank;
        public UIViewBase MyRankItem;
        /// <summary>
        /// Each control is found by its name in the given view.
        /// </summary>
        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }
            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_ItemSeasonLevelRank = view.GetCommon<GameObject>("Part_ItemSeasonLevelRank");
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextTitle_Name = view.GetCommon<Text>("TextTitle_Name");
            TextTitle_Level = view.GetCommon<Text>("TextTitle_Level");
            TextTitle_Rank = view.GetCommon<Text>("TextTitle_Rank");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            TextNull = view.GetCommon<Text>("TextNull");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            TextTitleMyRank = view.GetCommon<Text>("TextTitleMyRank");
            MyRankItem = view.GetCommon<UIViewBase>("MyRankItem");
        }
    }
}
