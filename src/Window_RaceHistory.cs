/*
 * Shows the player's race-history milestones from RaceHistoryAccessor. GetRaceHistoryList returns
 * the entries along with the unlocked count, Init sorts them by Order, and each entry fills one
 * reusable row. Each row's claim button sends that entry's config Idx to the server. The reply
 * handler shows the returned drops and calls Init again, so the rows are rebuilt from the
 * accessor's current state.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 赛事集锦（WindowBig_Honor 的子页签）：按展示顺序列出各项赛事历程的进度描述和夺冠次数，
/// 已解锁数；挑战到最后一步的可领奖（C2S_GetRaceHistoryReward），领过的显示已领取。
/// </summary>
public class Window_RaceHistory : WindowBase
{
    public class HistoryObj : SmallViewObj
    {
        public Text TextName;
        public Text TextDesc;
        public Text TextChampionNum;
        public TextButton BtnGetReward;
        public GameObject Rewarded;

        /// <summary>
        /// Reused rows keep the controls they looked up the first time.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TextChampionNum = view.GetCommon<Text>("TextChampionNum");
            BtnGetReward = view.GetCommon<TextButton>("BtnGetReward");
            Rewarded = view.GetCommon<GameObject>("Rewarded");
        }

        public void InitItem(RaceHistory history)
        {
            TextName.text = history.Name;
            // 没参加过（Step 为 -1）的没有描述
            TextDesc.text = history.Step < 0 ? LangMgr.GetText("尚未参加") : history.Desc;
            TextChampionNum.text = LangMgr.GetTextFormat("夺冠次数：{0}", history.ChampionNum);
            BtnGetReward.TextBtn.text = LangMgr.GetText("领取");
            // Status 1 shows the claim button and Status 2 shows the claimed marker; any other
            // status shows neither.
            BtnGetReward.gameObject.SetActive(history.Status == 1);
            Rewarded.SetActive(history.Status == 2);
        }
    }

    public class ViewObj
    {
        public Text TextUnlockNum;
        public MGridLayoutGroup RootItem;
        public GameObject Part_ItemRaceHistory;

        public ViewObj(UIViewBase view)
        {
            TextUnlockNum = view.GetCommon<Text>("TextUnlockNum");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            Part_ItemRaceHistory = view.GetCommon<GameObject>("Part_ItemRaceHistory");
        }
    }

    private ViewObj mViewObj;
    private List<HistoryObj> mHistoryObjList = new List<HistoryObj>();

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init();
    }

    private void Init()
    {
        int unLockNum;
        List<RaceHistory> historyList = PlayerPrefsBridge.Instance.RaceHistoryAccessor.GetRaceHistoryList(out unLockNum);
        // Sorts the returned list in place, in ascending Order, before it is used for both the
        // count and the rows.
        historyList.Sort((x, y) => x.Order.CompareTo(y.Order));
        // For example, 3 unlocked out of 8 entries reads "已解锁：3/8"; the denominator is the length
        // of the returned list.
        mViewObj.TextUnlockNum.text = LangMgr.GetTextFormat("已解锁：{0}/{1}", unLockNum, historyList.Count);

        mHistoryObjList = TAppUtility.Instance.AddViewInstantiate(mHistoryObjList, mViewObj.Part_ItemRaceHistory, mViewObj.RootItem, historyList.Count);
        for (int i = 0; i < historyList.Count; i++)
        {
            mHistoryObjList[i].InitItem(historyList[i]);
            // The config Idx is copied into a local so each row's lambda sends its own id.
            int raceHistoryId = historyList[i].CRaceHistory.Idx;
            // A handler is attached to every row, but it can only be clicked on rows where Status
            // 1 made the button visible.
            mHistoryObjList[i].BtnGetReward.SetOnAduioClick(() => { BtnEvt_GetReward(raceHistoryId); });
        }
    }

    private void BtnEvt_GetReward(int raceHistoryId)
    {
        // The handler is registered before sending; the reply's Drops are shown as-is and the list
        // is rebuilt.
        RegisterNetCodeHandlerSym(SymmetricEnum.RaceHistoryReward, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            SymmetricPacket.S2C_GetRaceHistoryReward msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_GetRaceHistoryReward>(SymmetricEnum.RaceHistoryReward, ios);
            LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(msg.Drops);
            Init();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GetRaceHistoryReward(raceHistoryId), true);
    }
}
