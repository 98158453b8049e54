/*
 * Shows a window that lists tower battle reports, either the player's own or other players', one
 * row per report with attacker and defender names, medals, a round label, the result and a replay
 * button. OpenWindow builds the ViewObj wrapper once from mViewBase, opens the window, binds the
 * mask and close buttons to CloseWindow, then fills the rows through InitPanel. Row views are held
 * in mPlayBackList between openings. A replay button hands its report's battle index to BattleMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_TowerBattleReport : WindowBase
{
    ViewObj mViewObj;

    List<PlayBackItem> mPlayBackList;

    public Window_TowerBattleReport()
    {

    }

    public void OpenWindow(bool isSelf)
    {
        // The wrapper is built only on the first open and kept for later opens, so its named child
        // lookups run once.
        if (mViewObj == null)
            mViewObj = new ViewObj(mViewBase);

        OpenWin();

        mViewObj.BtnMask.SetOnClick(() =>
        {
            CloseWindow();
        });

        mViewObj.BtnClose.SetOnClick(() =>
        {
            CloseWindow();
        });

        InitPanel(isSelf);
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("战绩查询");
        base.FreshConstText();
    }

    void InitPanel(bool isSelf)
    {
        List<TowerBattleReport> list = isSelf ? PlayerPrefsBridge.Instance.TowerAccessor.MyTowerBattleReports : PlayerPrefsBridge.Instance.TowerAccessor.OtherTowerBattleReports;

        // An empty report list shows the TextNull placeholder, hides the row container and returns
        // before any rows are created or touched.
        if (list.Count <= 0)
        {
            mViewObj.TextNull.gameObject.SetActive(true);
            mViewObj.RootItem.gameObject.SetActive(false);
            return;
        }

        mViewObj.TextNull.gameObject.SetActive(false);
        mViewObj.RootItem.gameObject.SetActive(true);

        if (mPlayBackList == null)
            mPlayBackList = new List<PlayBackItem>();

        // The current row list goes in and its returned list replaces it. Rows are then indexed by
        // report position, so the result is relied on to hold at least list.Count items.
        mPlayBackList = TAppUtility.Instance.AddViewInstantiate(mPlayBackList, mViewObj.Part_TowerPlayBack, mViewObj.RootItem, list.Count);

        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];

            var itemView = mPlayBackList[i];

            itemView.BtnRePlay.TextBtn.text = LangMgr.GetText("回放");

            itemView.TextNameL.text = item.AtkName;
            itemView.TextNameR.text = item.DefName;

            itemView.MedalL.overrideSprite = CMedal.GetMedalSprite(item.AtkMedal);
            itemView.MedalR.overrideSprite = CMedal.GetMedalSprite(item.DefMedal);

            // Copied into a local so each replay closure keeps its own row's index.
            int battleIdx  = item.BattleIdx;

            // The label cycles 1, 2, 3 by position. For example i = 0 gives 1, i = 2 gives 3 and i
            // = 3 starts again at 1.
            itemView.TextRound.text = LangMgr.GetTextFormat("第{0}场",TUtility.GetRankNumStrLower(i % 3 + 1));

            itemView.BtnRePlay.SetOnAduioClick(() =>
            {
                Btn_PlayBack(battleIdx);
            });

            // A true Result marks the left (attacker) side as the winner. False swaps the two
            // labels.
            if (item.Result)
            {
                itemView.TextResultL.text = LangMgr.GetText("胜");
                itemView.TextResultR.text = LangMgr.GetText("负");
            }
            else
            {
                itemView.TextResultL.text = LangMgr.GetText("负");
                itemView.TextResultR.text = LangMgr.GetText("胜");
            }
        }
    }

    void Btn_PlayBack(int battleIdx)
    {
        // The replay is loaded from the LobbyRedis save source.
        BattleMgr.Instance.ReplayBattle(battleIdx, PVESaveEnum.LobbyRedis);
    }

    /// <summary>
    /// Holds the widgets of one report row, found by name in that row's view.
    /// </summary>
    public class PlayBackItem : SmallViewObj
    {
        public Text TextNameL;
        public Text TextResultL;
        public Text TextRound;
        public Text TextResultR;
        public Text TextNameR;
        public TextButton BtnRePlay;
        public Text TextRePlay;
        public Image MedalL;
        public Image MedalR;

        public override void Init(UIViewBase view)
        {
            // Repeated Init calls on a row that already has a view skip the base setup and
            // lookups.
            if (View != null)
                return;

            base.Init(view);

            TextNameL = view.GetCommon<Text>("TextNameL");
            TextResultL = view.GetCommon<Text>("TextResultL");
            TextRound = view.GetCommon<Text>("TextRound");
            TextResultR = view.GetCommon<Text>("TextResultR");
            TextNameR = view.GetCommon<Text>("TextNameR");
            BtnRePlay = view.GetCommon<TextButton>("BtnRePlay");
            MedalL = view.GetCommon<Image>("MedalL");
            MedalR = view.GetCommon<Image>("MedalR");
        }
    }

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_TowerPlayBack;
        public Text TextTitle;
        public MGridLayoutGroup RootItem;
        public Text TextNull;
        public Button BtnClose;

        /// <summary>
        /// Looks up the window's fixed widgets by name in the supplied view.
        /// </summary>
        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
                return;

            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_TowerPlayBack = view.GetCommon<GameObject>("Part_TowerPlayBack");
            TextTitle = view.GetCommon<Text>("TextTitle");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            TextNull = view.GetCommon<Text>("TextNull");
            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }
}
