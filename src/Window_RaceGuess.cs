/*
 * Shows the current race-guessing round from PlayerPrefsBridge.Instance.RaceGuessAccessor. The
 * header shows the deadline, the success count, lifetime gold and diamond totals, and a claim
 * button. Below it is one row per gold guess, followed by one row per diamond guess. Init reads
 * everything from the accessor, and it runs both on open and after every server reply, so the
 * screen is rebuilt from whatever the accessor holds at that moment. The guess buttons and the
 * claim button each register a one-code reply handler before sending their request. That handler
 * clears the loading flag and calls Init again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 竞猜中心（WindowBig_Shop 的子页签）：列出本期的金币和钻石竞猜场次（对阵双方、赛事进度、我的竞猜和结果），
/// 开战前未竞猜的场次可押左方或右方（C2S_StartRaceGuess）；有上期奖励时可领取（C2S_GetRaceGuessReward）。
/// </summary>
public class Window_RaceGuess : WindowBase
{
    /// <summary>
    /// One reusable row bound to a Part_ItemRaceGuess instance; Init wires its child controls and
    /// InitItem fills them for a single RaceGuessItem.
    /// </summary>
    public class GuessObj : SmallViewObj
    {
        public Text TextType;
        public Text TextProgress;
        public Text TextNameL;
        public Text TextNameR;
        public Text TextResult;
        public TextButton BtnGuessL;
        public TextButton BtnGuessR;

        public override void Init(UIViewBase view)
        {
            // Rows are reused across refreshes, so a row that already has a View keeps the
            // controls it looked up the first time.
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextType = view.GetCommon<Text>("TextType");
            TextProgress = view.GetCommon<Text>("TextProgress");
            TextNameL = view.GetCommon<Text>("TextNameL");
            TextNameR = view.GetCommon<Text>("TextNameR");
            TextResult = view.GetCommon<Text>("TextResult");
            BtnGuessL = view.GetCommon<TextButton>("BtnGuessL");
            BtnGuessR = view.GetCommon<TextButton>("BtnGuessR");
        }

        /// <summary>
        /// 竞猜值：0 未竞猜，1 左方，2 右方，-1 和局
        /// </summary>
        public void InitItem(RaceGuessItem item, RaceGuessAccessor accessor, bool canGuess)
        {
            // Only the Diamond reward kind gets the diamond label; every other kind is labelled as
            // a gold guess.
            TextType.text = LangMgr.GetText(item.RewardEnum == CGuess.GuessRewardEnum.Diamond ? "钻石竞猜" : "金币竞猜");
            // Cup races and double races format their progress differently, so the race kind picks
            // which progress string the item builds.
            TextProgress.text = item.RaceEnum == CGuess.GuessRaceEnum.CupRace ? item.GetCupRaceProgress() : item.GetDoubleRaceProgress();
            string nameL = accessor.GetPlayerName(item.AtkerIdx);
            string nameR = accessor.GetPlayerName(item.DefierIdx);
            TextNameL.text = nameL;
            TextNameR.text = nameR;

            // The player's pick is looked up by the item's GuessKey; 0 here means this item has
            // not been guessed yet.
            int myGuess = accessor.GetGuessWinner(item.GuessKey);
            // Both buttons show only while betting is open and no pick exists, so after one guess
            // on an item neither side can be picked again.
            BtnGuessL.gameObject.SetActive(canGuess && myGuess == 0);
            BtnGuessR.gameObject.SetActive(canGuess && myGuess == 0);
            // Example: a pick of 2 with Winner 1 gives "已竞猜：<right name>", and then "结果：<left
            // name>" is appended.
            string result = myGuess == 0 ? LangMgr.GetText("未竞猜") : LangMgr.GetTextFormat("已竞猜：{0}", GetWinnerName(myGuess, nameL, nameR));
            // Winner 0 is treated as "not decided yet", so no result text is appended until the
            // item carries a non-zero winner.
            if (item.Winner != 0)
            {
                result += "  " + LangMgr.GetTextFormat("结果：{0}", GetWinnerName(item.Winner, nameL, nameR));
            }
            TextResult.text = result;
        }

        /// <summary>
        /// Maps 1 to the left name and 2 to the right name. Any other value, including -1, maps to
        /// the draw text; callers only pass non-zero values.
        /// </summary>
        private string GetWinnerName(int winner, string nameL, string nameR)
        {
            if (winner == 1)
            {
                return nameL;
            }
            if (winner == 2)
            {
                return nameR;
            }
            return LangMgr.GetText("和局");
        }
    }

    /// <summary>
    /// Header controls plus the row template and its grid container, looked up once from the
    /// window's view.
    /// </summary>
    public class ViewObj
    {
        public Text TextGuessTime;
        public Text TextSuccess;
        public Text TextTotal;
        public TextButton BtnGetReward;
        public MGridLayoutGroup RootItem;
        public GameObject Part_ItemRaceGuess;

        public ViewObj(UIViewBase view)
        {
            TextGuessTime = view.GetCommon<Text>("TextGuessTime");
            TextSuccess = view.GetCommon<Text>("TextSuccess");
            TextTotal = view.GetCommon<Text>("TextTotal");
            BtnGetReward = view.GetCommon<TextButton>("BtnGetReward");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            Part_ItemRaceGuess = view.GetCommon<GameObject>("Part_ItemRaceGuess");
        }
    }

    /// <summary>
    /// Built on the first OpenWindow and kept for later opens.
    /// </summary>
    private ViewObj mViewObj;
    /// <summary>
    /// Row objects carried between refreshes; AddViewInstantiate is handed the old list and its
    /// result replaces it each time Init runs.
    /// </summary>
    private List<GuessObj> mGuessObjList = new List<GuessObj>();

    /// <summary>
    /// Creates mViewObj before OpenWin and Init so that everything dereferencing it finds it set.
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
        // Dereferences mViewObj, so it can only work once OpenWindow has built it.
        mViewObj.BtnGetReward.TextBtn.text = LangMgr.GetText("领取奖励");
        base.FreshConstText();
    }

    private void Init()
    {
        RaceGuessAccessor accessor = PlayerPrefsBridge.Instance.RaceGuessAccessor;
        // 开战时间（毫秒）前可以竞猜
        long remainTime = accessor.GuessBattleTime - AppTimer.CurTimeStampMsSecond;
        // A remaining time of zero or less closes betting; this decides both the header text and
        // the visibility of every row's guess buttons.
        bool canGuess = remainTime > 0;
        mViewObj.TextGuessTime.text = canGuess ? LangMgr.GetTextFormat("竞猜截止：{0}", TUtility.GetStringTime(remainTime / 1000, TimeUnit.Second)) : LangMgr.GetText("本期竞猜已截止");
        mViewObj.TextSuccess.text = LangMgr.GetTextFormat("竞猜成功：{0}/{1}", accessor.GuessSuccess, accessor.GuessAmount);
        mViewObj.TextTotal.text = LangMgr.GetTextFormat("累计获得：{0}金币  {1}钻石", accessor.TotalGold, accessor.TotalDiamond);
        // The claim button appears when either last-period amount is positive and stays hidden
        // when both are zero.
        mViewObj.BtnGetReward.gameObject.SetActive(accessor.LastGold > 0 || accessor.LastDiamond > 0);
        mViewObj.BtnGetReward.SetOnAduioClick(BtnEvt_GetReward);

        // Copying into a new list leaves the accessor's gold list untouched while the diamond
        // entries are appended after it.
        List<RaceGuessItem> guessList = new List<RaceGuessItem>(accessor.GoldGuessList);
        guessList.AddRange(accessor.DiamondGuessList);
        // The loop below indexes up to guessList.Count - 1, so it relies on the returned list
        // holding at least that many rows.
        mGuessObjList = TAppUtility.Instance.AddViewInstantiate(mGuessObjList, mViewObj.Part_ItemRaceGuess, mViewObj.RootItem, guessList.Count);
        for (int i = 0; i < guessList.Count; i++)
        {
            mGuessObjList[i].InitItem(guessList[i], accessor, canGuess);
            // The key is copied into a local inside the loop so each lambda captures its own row's
            // key rather than the shared loop index.
            string guessKey = guessList[i].GuessKey;
            // 1 and 2 are the same left/right values that GetGuessWinner reports back.
            mGuessObjList[i].BtnGuessL.SetOnAduioClick(() => { BtnEvt_Guess(guessKey, 1); });
            mGuessObjList[i].BtnGuessR.SetOnAduioClick(() => { BtnEvt_Guess(guessKey, 2); });
        }
    }

    /// <summary>
    /// The reply handler is registered before the request is sent. Its payload is not read; Init
    /// re-reads the accessor, so the row's buttons hide once the pick is recorded there.
    /// </summary>
    private void BtnEvt_Guess(string guessKey, int guessWinner)
    {
        // 竞猜结果由快照 SnapshotRaceGuessSelfChange 写入 GuessInfo，回复后刷新
        RegisterNetCodeHandlerSym(SymmetricEnum.StartRaceGuess, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            Init();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_StartRaceGuess(guessKey, guessWinner), true);
    }

    private void BtnEvt_GetReward()
    {
        // Registered again on every click, ahead of the request that triggers the reply.
        RegisterNetCodeHandlerSym(SymmetricEnum.GetRaceGuessReward, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            SymmetricPacket.S2C_GetRaceGuessReward msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_GetRaceGuessReward>(SymmetricEnum.GetRaceGuessReward, ios);
            // Only positive amounts become drops. For example, Gold 500 with Diamond 0 gives a
            // single gold drop.
            List<GoodsDrop> drops = new List<GoodsDrop>();
            if (msg.Gold > 0)
            {
                drops.Add(GoodsDrop.CreateWealth(GamePlayer.WealthType.Gold, msg.Gold));
            }
            if (msg.Diamond > 0)
            {
                drops.Add(GoodsDrop.CreateWealth(GamePlayer.WealthType.Diamond, msg.Diamond));
            }
            LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(drops);
            // Rebuilding from the accessor lets the claim button and the totals reflect whatever
            // the accessor now holds.
            Init();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GetRaceGuessReward(), true);
    }
}
