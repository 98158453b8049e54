/*
 * Lists group battle results round by round in up to three fixed round sections. OpenWindow binds
 * the widgets and the three round views on first use, sets the close handlers, and then Init
 * decides how many rounds to show. The number of rounds shown is the result count divided by the
 * battles per round. InitBattleRound fills one row per battle with win and loss labels, the two
 * names from that round's matchup list, and a replay button. Rows come in pairs: two adjacent rows
 * are two games between the same two players, looked up by a key built from round, pair and game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Window_DoubleGroupBattlePlay : WindowBase
{
    public class BattlePlayObj : SmallViewObj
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
            // View is set by base.Init, so a reused row skips the widget lookups.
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

    public class RoundViewObj
    {
        public Text TextTitleRound;
        public Transform RootItem;
        public GameObject gameobject;

        /// <summary>
        /// Battle rows reused for this round across opens.
        /// </summary>
        public List<BattlePlayObj> BattlePlayObjList = new List<BattlePlayObj>();

        public RoundViewObj(UIViewBase view)
        {
            TextTitleRound = view.GetCommon<Text>("TextTitleRound");
            RootItem = view.GetCommon<Transform>("RootItem");
            gameobject = view.gameObject;
        }
    }

    public class ViewObj
    {
        public Button BtnMask;
        public Text TextTitle;
        public Text TextNull;
        public UIViewBase Round0;
        public UIViewBase Round1;
        public UIViewBase Round2;
        public ScrollRect ScrollView;
        public GameObject Part_DoubleRacePlayBack;
        public Button BtnClose;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }
            BtnMask = view.GetCommon<Button>("BtnMask");
            TextTitle = view.GetCommon<Text>("TextTitle");
            Round0 = view.GetCommon<UIViewBase>("Round0");
            Round1 = view.GetCommon<UIViewBase>("Round1");
            Round2 = view.GetCommon<UIViewBase>("Round2");
            TextNull = view.GetCommon<Text>("TextNull");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            Part_DoubleRacePlayBack = view.GetCommon<GameObject>("Part_DoubleRacePlayBack");
            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }

    public Window_DoubleGroupBattlePlay()
    {

    }

    public void OpenWindow(Dictionary<int, DoubleRaceResultInfo> battleDic, List<List<RankPlayerItemWinFailNum>> vsInfoList)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
            // The three round sections are wrapped once and kept for every later open.
            mRoundViewObjList = new List<RoundViewObj>();
            mRoundViewObjList.Add(new RoundViewObj(mViewObj.Round0));
            mRoundViewObjList.Add(new RoundViewObj(mViewObj.Round1));
            mRoundViewObjList.Add(new RoundViewObj(mViewObj.Round2));

            // Set once here rather than in Init.
            mViewObj.TextNull.text = LangMgr.GetText("暂无战绩");
        }
        OpenWin();

        UIExtend.SetOnAduioClick(mViewObj.BtnClose, delegate { CloseWindow(); });
        UIExtend.SetOnClick(mViewObj.BtnMask, delegate { CloseWindow(); });

        Init(battleDic, vsInfoList);
    }

    private void Init(Dictionary<int, DoubleRaceResultInfo> resultDic, List<List<RankPlayerItemWinFailNum>> vsInfoList)
    {
        int battleNumPerRound = DoubleRaceItem.GetGroupBattleNumPerRound();
        //开始赋值
        for (int round = 0; round < mRoundViewObjList.Count; round++)
        {
            // Integer division counts only full rounds. With 4 battles per round and 9 results,
            // rounds 0 and 1 are shown and round 2 is hidden. vsInfoList must have an entry for
            // each round shown.
            if (round < resultDic.Count / battleNumPerRound)
            {
                InitBattleRound(round, mRoundViewObjList[round], resultDic, vsInfoList[round]);
            }
            else
            {
                mRoundViewObjList[round].gameobject.SetActive(false);
            }
        }

        // The "no record" text shows only when there are no results at all.
        mViewObj.TextNull.gameObject.SetActive(resultDic.Count <= 0);
    }

    private void InitBattleRound(int round, RoundViewObj obj, Dictionary<int, DoubleRaceResultInfo> resultList, List<RankPlayerItemWinFailNum> vsInfoList)
    {
        obj.TextTitleRound.text = LangMgr.GetTextFormat("第{0}轮", TUtility.GetRankNumStrLower(round + 1));
        obj.gameobject.SetActive(true);

        if (obj.BattlePlayObjList == null)
        {
            obj.BattlePlayObjList = new List<BattlePlayObj>();
        }
        int battleNumPerRound = DoubleRaceItem.GetGroupBattleNumPerRound();
        // Makes exactly battleNumPerRound rows under this round's root, reusing the rows passed
        // in.
        obj.BattlePlayObjList = TAppUtility.Instance.AddViewInstantiate<BattlePlayObj>(obj.BattlePlayObjList, mViewObj.Part_DoubleRacePlayBack, obj.RootItem, battleNumPerRound, true);
        for (int i = 0; i < battleNumPerRound; i++)
        {
            BattlePlayObj battlePlayObj = obj.BattlePlayObjList[i];
            DoubleRaceResultInfo result = new DoubleRaceResultInfo();
            // Row i is game i % 2 of pair i / 2; row 3 is the second game of pair 1.
            int key = DoubleRaceItem.GetGroupBattleKey(round, i/2, i % 2);
            resultList.TryGetValue(key, out result);


            // A true Result means the left player won this game.
            if (result.Result)
            {
                battlePlayObj.TextResultL.text = LangMgr.GetText("胜");
                battlePlayObj.TextResultR.text = LangMgr.GetText("负");
            }
            else
            {
                battlePlayObj.TextResultL.text = LangMgr.GetText("负");
                battlePlayObj.TextResultR.text = LangMgr.GetText("胜");
            }

            // Pair p uses matchup entries 2p and 2p+1; rows 2 and 3 both show entries 2 and 3.
            battlePlayObj.TextNameL.text = vsInfoList[i/2 * 2].Name;
            battlePlayObj.TextNameR.text = vsInfoList[i / 2 * 2 + 1].Name;

            // Labels each row as the first or second game of its pair.
            battlePlayObj.TextRound.text = LangMgr.GetTextFormat("第{0}场", TUtility.GetRankNumStrLower(i % 2 + 1));


            // Copied into a local, so each button replays its own battle.
            int battleIdx = result.BattleIdx;
            UIExtend.SetOnAduioClick(battlePlayObj.BtnRePlay, delegate { BtnEvt_BattleReplay(battleIdx); });
        }
    }

    private void BtnEvt_BattleReplay(int battleIdx)
    {
        BattleMgr.Instance.ReplayBattle(battleIdx, PVESaveEnum.Mongo);
    }

    private ViewObj mViewObj;
    private List<RoundViewObj> mRoundViewObjList = new List<RoundViewObj>();
}
