/*
 * Shows the player's prestige quests as a list of rows, one per quest id, in the order given by
 * the progress accessor, and lets the player accept or abandon a quest. OpenPanel builds the
 * widget lookup once, registers the two server reply handlers, captures the sort list and calls
 * Fresh. Fresh sizes the row pool to that list and passes each row to FreshItem, which reads the
 * quest's status from the shared progress object to choose a button or a status label. Clicks only
 * send a request; rows change when a reply handler runs Fresh again, which re-reads progress but
 * keeps the sort list captured at open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Panel_PrestigeQuest : SubPanel
{
    /// <summary>
    /// Finds the panel's fixed widgets by name in the UIViewBase; OpenPanel creates it only once,
    /// so later opens reuse the same references.
    /// </summary>
    public class ViewObj
    {
        public GameObject Part_PrestigeQuestItem;
        public Transform Content;
        public Text TextFinish;
        public Text TextEmpty;
        public Transform ScrollView;

        public ViewObj(UIViewBase view)
        {
            Part_PrestigeQuestItem = view.GetCommon<GameObject>("Part_PrestigeQuestItem");
            Content = view.GetCommon<Transform>("Content");
            ScrollView = view.GetCommon<Transform>("ScrollView");
            TextFinish = view.GetCommon<Text>("TextFinish");
            TextEmpty = view.GetCommon<Text>("TextEmpty");
        }
    }

    /// <summary>
    /// One pooled quest row; Init returns early when View is already set, so a reused row skips the
    /// lookups.
    /// </summary>
    public class QuestItemSmallObj : SmallViewObj
    {
        public Text TextName;
        public Text TextContent;
        public TextButton TBtnWorkFinish;
        public Text TextBelong;
        public Transform RewardRoot;
        public GameObject Part_ItemGoodsDrop;

        public Text TextStatus;

        /// <summary>
        /// Three star objects in fixed order; FreshItem shows the first Difficulty of them, so any
        /// difficulty of three or more shows all three.
        /// </summary>
        public List<GameObject> DifficultStarList;
        public Text TextTaskMap;

        /// <summary>
        /// Reward slots for this row; each FreshItem replaces it with the list returned by
        /// AddDropInstantiate for the current drops.
        /// </summary>
        public List<Part_ItemGoodsDrop> ItemObjList = new List<Part_ItemGoodsDrop>();

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextContent = view.GetCommon<Text>("TextContent");
            TBtnWorkFinish = view.GetCommon<TextButton>("TBtnWorkFinish");
            TextBelong = view.GetCommon<Text>("TextBelong");
            RewardRoot = view.GetCommon<Transform>("RewardRoot");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            TextStatus = view.GetCommon<Text>("TextStatus");
            DifficultStarList = new List<GameObject>();
            DifficultStarList.Add(view.GetCommon<GameObject>("DifficultStar0"));
            DifficultStarList.Add(view.GetCommon<GameObject>("DifficultStar1"));
            DifficultStarList.Add(view.GetCommon<GameObject>("DifficultStar2"));
            TextTaskMap = view.GetCommon<Text>("TextTaskMap");
        }
    }

    ViewObj mViewObj;

    /// <summary>
    /// Row pool kept across refreshes and replaced by the list AddViewInstantiate returns, sized to
    /// the sort list.
    /// </summary>
    List<QuestItemSmallObj> mQuestItemList = new List<QuestItemSmallObj>();

    /// <summary>
    /// Quest ids in display order, read once per OpenPanel; refreshes triggered by server replies
    /// reuse it, so only statuses and counts change until the panel is opened again.
    /// </summary>
    List<int> mQuestSortList;

    public void OpenPanel()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(GetComponent<UIViewBase>());
        }
        base.OpenPanel();
        // Replies to give-up and receive requests arrive through these handlers, and each one
        // rebuilds the list.
        RegisterNetCodeHandlerSym(SymmetricEnum.PrestigeQuestGiveUp, S2C_PrestigeQuestGiveUp);
        RegisterNetCodeHandlerSym(SymmetricEnum.PrestigeQuestReceive, S2C_PrestigeQuestReceive);
        mQuestSortList = PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest.GetQuestSortList();
        Fresh();
    }

    void Fresh()
    {
        // Row count follows the id list, so the loop below can index rows directly: 5 ids give
        // rows 0 to 4.
        mQuestItemList  = TAppUtility.Instance.AddViewInstantiate(mQuestItemList, mViewObj.Part_PrestigeQuestItem, mViewObj.Content, mQuestSortList.Count);
        mViewObj.TextFinish.text = LangMgr.GetTextFormat("任务完成次数:{0}/{1}", PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest.FinishNum, GameConstUtils.max_prestige_quest_finish);
        // With no quest ids, only the empty-state text is shown and no row is filled.
        if (mQuestSortList.Count == 0)
        {
            mViewObj.TextEmpty.gameObject.SetActive(true);
            mViewObj.TextEmpty.text = LangMgr.GetText("请先招募学员");
        }
        else
        {
            mViewObj.TextEmpty.gameObject.SetActive(false);
            for (int i = 0; i < mQuestSortList.Count; i++)
            {
                int prestigeQuestIdx = mQuestSortList[i];
                CPrestigeQuest tempQuest = CPrestigeQuest.Fetcher.GetCPrestigeQuestNoCopy(prestigeQuestIdx);
                // The id is passed alongside the definition because FreshItem uses it as the key
                // into the progress status table and for the click handlers.
                FreshItem(mQuestItemList[i], tempQuest, prestigeQuestIdx);
            }
        }
        //引导
        if (Window_Guide.IsNeedGuide(GuideStepNum._29))
        {
            // Guide step 29 is pointed at the scroll view only while that step still needs to run.
            Window_Guide.CheckGuide(GuideStepNum._29,mViewObj.ScrollView);
        }
    }

    void FreshItem(QuestItemSmallObj questObj, CPrestigeQuest tempQuest, int tempQuestId)
    {
        PrestigeQuestProgress progress = PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest;
        // Indexed by quest id, so the status table must hold an entry for every id in the sort
        // list.
        PrestigeQuestProgress.QuestStatusEnum status = progress.Quests[tempQuestId];
        questObj.TextName.text = LangMgr.GetText(tempQuest.Name);
        questObj.TextTaskMap.text = LangMgr.GetTextFormat("任务地点：{0}", CTravel.GetTravelName(tempQuest.Map));
        questObj.TextBelong.text = LangMgr.GetText(string.Format("发布者: {0}", LangMgr.GetText(tempQuest.Author)));
        questObj.TextContent.text = LangMgr.GetText(tempQuest.Desc);
        // Rows are reused, so the button is re-enabled here before the switch; only the None case
        // may disable it again.
        questObj.TBtnWorkFinish.Enabled = true;
        for (int i = 0; i < questObj.DifficultStarList.Count; i++)
        {
            // Shows star i when i is below Difficulty: difficulty 2 shows stars 0 and 1 and hides
            // star 2.
            questObj.DifficultStarList[i].gameObject.SetActive(i < tempQuest.Difficulty);
        }
        List<GoodsDrop> dropList = CLoot.GetGoodsDropList(tempQuest.Reward);
        questObj.ItemObjList = TAppUtility.Instance.AddDropInstantiate(questObj.ItemObjList, questObj.Part_ItemGoodsDrop, questObj.RewardRoot, dropList);
        switch (status)
        {
            // Not yet taken: the button accepts the quest, and it is disabled while CurQuest is
            // above zero, meaning another quest is in progress.
            case PrestigeQuestProgress.QuestStatusEnum.None:
                questObj.TextStatus.gameObject.SetActive(false);
                questObj.TBtnWorkFinish.gameObject.SetActive(true);
                questObj.TBtnWorkFinish.TextBtn.text = status.GetDesc();
                questObj.TBtnWorkFinish.Enabled = progress.CurQuest <= 0;
                // The lambda captures the parameter tempQuestId, so each row's click sends its own
                // id.
                UIExtend.SetOnAduioClick(questObj.TBtnWorkFinish, () => {
                    BtnEvt_ReceiveQuest(tempQuestId);
                });
                break;
            // Taken: the same button now abandons the quest, and its enabled state stays as reset
            // above.
            case PrestigeQuestProgress.QuestStatusEnum.Received:
                questObj.TextStatus.gameObject.SetActive(false);
                questObj.TBtnWorkFinish.gameObject.SetActive(true);
                questObj.TBtnWorkFinish.TextBtn.text = status.GetDesc();
                UIExtend.SetOnAduioClick(questObj.TBtnWorkFinish, () => {
                    BtnEvt_GiveUpQuest(tempQuestId);
                });
                break;
            // Abandoned or finished: the button is hidden and a status label shown instead, green
            // for Finish and white for GiveUp.
            case PrestigeQuestProgress.QuestStatusEnum.GiveUp:
            case PrestigeQuestProgress.QuestStatusEnum.Finish:
                questObj.TextStatus.gameObject.SetActive(true);
                questObj.TBtnWorkFinish.gameObject.SetActive(false);
                questObj.TextStatus.text = status.GetDesc();
                questObj.TextStatus.color = status == PrestigeQuestProgress.QuestStatusEnum.Finish ? Color.green : Color.white;
                break;
            // Any other status leaves the reused row's earlier button and label state as it was.
            default:
                break;
        }
    }

    #region Event

    /// <summary>
    /// Checks run before sending: a quest already in progress, then the finish cap; each stops the
    /// request only when ShowStatus returns true, otherwise the request still goes out.
    /// </summary>
    public void BtnEvt_ReceiveQuest(int questId)
    {
        if (PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest.CurQuest > 0)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOBBY_WARN_YOU_ZHENG_ZAI_JIN_XING))
            {
                return;
            }
        }
        if (PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest.FinishNum >= GameConstUtils.max_prestige_quest_finish)
        {
            //提示任务达到上限
            if (UIRootMgr.Instance.MessageBox.ShowStatus(LangMgr.GetByCnText("可完成次数已达上限")))
            {
                return;
            }
        }
        // Only sends the request; the row changes once S2C_PrestigeQuestReceive refreshes.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PrestigeQuestReceive(questId));
    }

    void S2C_PrestigeQuestReceive(BinaryReader ios)
    {
        // Clears the loading flag before showing the tip and rebuilding the rows from updated
        // progress.
        UIRootMgr.Instance.IsLoading = false;
        UIRootMgr.Instance.Window_UpTips.InitTips(LangMgr.GetText("成功接取任务"), Color.green);
        Fresh();
    }

    public void BtnEvt_GiveUpQuest(int questId)
    {
        // No client-side check here; the button only appears for received quests, and the reply
        // handler refreshes.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PrestigeQuestGiveUp(questId));
    }

    void S2C_PrestigeQuestGiveUp(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        // Confirms the abandonment in an OK-only box, then rebuilds the rows.
        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetText("任务已放弃"), Color.green);

        Fresh();
    }
    #endregion
}
