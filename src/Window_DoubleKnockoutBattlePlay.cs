/*
 * Shows the battles of one knockout round: one block per pair of players, with three games per
 * pair, each showing winner, loser and a replay button. OpenWindow creates the view bindings,
 * binds the mask button to close the window, and Init creates or reuses one BattleGroupObj per
 * pair. Each BattleGroupObj looks up its three results in the given dictionary by round, match
 * index and game index. Match indexes for the lose group are shifted past the win group's matches
 * when the win group has match-ups for that round.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_DoubleKnockoutBattlePlay : WindowBase
{
    private ViewObj mViewObj;
    public Window_DoubleKnockoutBattlePlay() { }

    public void OpenWindow(Dictionary<int, DoubleRaceResultInfo> resultDic, List<PlayerItem> playerList, int round, bool isWinGroup)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        UIExtend.SetOnClick(mViewObj.BtnMask, () => { CloseWindow(CloseActionType.None); });
        Init(resultDic, playerList, round, isWinGroup);
    }

    private void Init(Dictionary<int, DoubleRaceResultInfo> resultDic, List<PlayerItem> playerList, int round, bool isWinGroup)
    {
        // The normalized position (1, 1) puts a vertical list back at its top each time the window
        // opens.
        mViewObj.ScrollView.normalizedPosition = Vector2.one;

        if (mBattleGroupList == null)
        {
            mBattleGroupList = new List<BattleGroupObj>();
        }

        // One block per pair: Count / 2 rounds down. Example: 5 players give 2 blocks.
        mBattleGroupList = TAppUtility.Instance.AddViewInstantiate(mBattleGroupList, mViewObj.Part_DoubleKnockoutBattlePlay, mViewObj.ScrollView.content, playerList.Count / 2, true);
        int count = 0;
        // When the win group has match-ups this round, lose-group matches are numbered after them.
        // Example: 8 players with win-group match-ups present gives count 4, so pairs get match
        // indexes 4 to 7 rather than 0 to 3.
        if (!isWinGroup && DoubleRaceItem.GetDoubleRaceKnockoutVsInfo(true, round).Length > 0)
        {
            count = playerList.Count / 2;
        }

        for (int i = 0, n = playerList.Count; i + 1 < n; i = i + 2)
        {
            // Takes players i and i + 1; with an odd count the last player is skipped.
            var tempPlayerList = playerList.GetRange(i, 2);
            mBattleGroupList[i / 2].InitItem(resultDic, tempPlayerList, round, i / 2 + count);
        }

        // The empty-list notice is shown only when no players were passed in.
        mViewObj.TextNull.gameObject.SetActive(playerList.Count <= 0);
    }
    public class ViewObj
    {
        public Button BtnMask;
        public Text TextTitle;
        public Text TextNull;
        public ScrollRect ScrollView;
        public GameObject Part_DoubleKnockoutBattlePlay;
        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null) { return; }
            BtnMask = view.GetCommon<Button>("BtnMask");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextNull = view.GetCommon<Text>("TextNull");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            Part_DoubleKnockoutBattlePlay = view.GetCommon<GameObject>("Part_DoubleKnockoutBattlePlay");
        }
    }

    /// <summary>
    /// Binding for one game row: both names, both results, the game number and a replay button.
    /// </summary>
    public class PlayObj : SmallViewObj
    {
        public Text TextNameL;
        public Text TextResultL;
        public Text TextRound;
        public Text TextResultR;
        public Text TextNameR;
        public TextButton BtnRePlay;
        public override void Init(UIViewBase view)
        {
            if (View != null) { return; }
            base.Init(view);
            TextNameL = view.GetCommon<Text>("TextNameL");
            TextResultL = view.GetCommon<Text>("TextResultL");
            TextRound = view.GetCommon<Text>("TextRound");
            TextResultR = view.GetCommon<Text>("TextResultR");
            TextNameR = view.GetCommon<Text>("TextNameR");
            BtnRePlay = view.GetCommon<TextButton>("BtnRePlay");
        }
    }

    /// <summary>
    /// One pair of players, with its three game rows created under RootItem.
    /// </summary>
    public class BattleGroupObj : SmallViewObj
    {
        public GameObject Part_RacePlayBack;
        public Transform RootItem;

        public override void Init(UIViewBase view)
        {
            if (View != null) { return; }
            base.Init(view);
            Part_RacePlayBack = view.GetCommon<GameObject>("Part_RacePlayBack");
            RootItem = view.GetCommon<Transform>("RootItem");
        }

        /// <summary>
        /// Fills the three game rows for one pair. The left side is playerList[0] and the right
        /// side is playerList[1]; a true Result marks the left player as the winner of that game.
        /// </summary>
        public void InitItem(Dictionary<int, DoubleRaceResultInfo> resultDic, List<PlayerItem> playerList,int round ,int mathIndex)
        {
            if (mPlayObjList == null)
            {
                mPlayObjList = new List<PlayObj>();
            }
            mPlayObjList = TAppUtility.Instance.AddViewInstantiate(mPlayObjList, Part_RacePlayBack, RootItem, 3, true);
            for (int i = 0; i < mPlayObjList.Count; i++)
            {
                PlayObj tempPlayObj = mPlayObjList[i];
                DoubleRaceResultInfo resultInfo = new DoubleRaceResultInfo();
                resultDic.TryGetValue(DoubleRaceItem.GetKnockoutBattleKey(round, mathIndex,i),out resultInfo);

                if (resultInfo.Result)
                {
                    tempPlayObj.TextResultL.text = LangMgr.GetText("胜");
                    tempPlayObj.TextResultR.text = LangMgr.GetText("负");
                }
                else 
                {
                    tempPlayObj.TextResultL.text = LangMgr.GetText("负");
                    tempPlayObj.TextResultR.text = LangMgr.GetText("胜");
                }

                tempPlayObj.TextNameL.text = playerList[0].Name;
                tempPlayObj.TextNameR.text = playerList[1].Name;

                tempPlayObj.TextRound.text = LangMgr.GetTextFormat("第{0}场", TUtility.GetRankNumStrLower(i + 1));
                // The battle index is copied into a local so each button replays its own game.
                int index = resultInfo.BattleIdx;
                UIExtend.SetOnAduioClick(tempPlayObj.BtnRePlay, () => { BtnEvt_BattleReplay(index); });
            }
        }

        private void BtnEvt_BattleReplay(int battleIdx)
        {
            TDebug.Log(battleIdx);
            // Replays the battle by index from the Mongo save source.
            BattleMgr.Instance.ReplayBattle(battleIdx, PVESaveEnum.Mongo);
        }

        private List<PlayObj> mPlayObjList = new List<PlayObj>();
    }

    private List<BattleGroupObj> mBattleGroupList = new List<BattleGroupObj>();
}
