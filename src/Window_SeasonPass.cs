/*
 * Shows the player's season pass from PlayerPrefsBridge's SeasonPassAccessor: the level derived
 * from the point total, the points, the time left, the VIP status, and one row per reward tier
 * built from the CSeasonPass config. OpenWindow builds the ViewObj once, opens the window and runs
 * Init, which rebinds the buttons and refreshes every text on each open. Each row's claim label
 * comes from GetStateText. That label combines three checks: whether the tier has loot on that
 * track, whether it is still unclaimed, and whether the player's level reaches it (plus VIP for
 * the premium track). The rank button hands over to Window_SeasonLevelRank.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 赛季通行证：当前等级、积分、剩余时间，以及每一级的普通/至尊奖励和领取状态；可打开赛季等级排行榜
/// </summary>
public class Window_SeasonPass : WindowBase
{
    /// <summary>
    /// Widget lookups for the main view; built once in OpenWindow and kept for later opens.
    /// </summary>
    public class ViewObj
    {
        public Button BtnMask;
        public Button BtnClose;
        public Text TextTitle;
        public Text TextLevel;
        public Text TextPoint;
        public Text TextEndTime;
        public Text TextVIP;
        public TextButton TBtnRank;
        public Transform RootItem;
        public GameObject Part_ItemSeasonPass;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextLevel = view.GetCommon<Text>("TextLevel");
            TextPoint = view.GetCommon<Text>("TextPoint");
            TextEndTime = view.GetCommon<Text>("TextEndTime");
            TextVIP = view.GetCommon<Text>("TextVIP");
            TBtnRank = view.GetCommon<TextButton>("TBtnRank");
            RootItem = view.GetCommon<Transform>("RootItem");
            Part_ItemSeasonPass = view.GetCommon<GameObject>("Part_ItemSeasonPass");
        }
    }

    /// <summary>
    /// One reward tier row, with separate drop lists for the normal and VIP tracks.
    /// </summary>
    public class RewardObj : SmallViewObj
    {
        public Text TextLevel;
        public Transform RootNormal;
        public Transform RootVIP;
        public Text TextNormalState;
        public Text TextVIPState;
        public GameObject Part_ItemGoodsDrop;
        /// <summary>
        /// Kept on the row and passed back to AddDropInstantiate, so existing drop items are reused
        /// between refreshes instead of recreated.
        /// </summary>
        public List<Part_ItemGoodsDrop> NormalDrops = new List<Part_ItemGoodsDrop>();
        public List<Part_ItemGoodsDrop> VIPDrops = new List<Part_ItemGoodsDrop>();

        public override void Init(UIViewBase view)
        {
            // A row that already has a view keeps its widgets, so instances recycled by
            // AddViewInstantiate are not looked up again.
            if (View != null)
                return;
            base.Init(view);
            TextLevel = view.GetCommon<Text>("TextLevel");
            RootNormal = view.GetCommon<Transform>("RootNormal");
            RootVIP = view.GetCommon<Transform>("RootVIP");
            TextNormalState = view.GetCommon<Text>("TextNormalState");
            TextVIPState = view.GetCommon<Text>("TextVIPState");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
        }
    }

    private ViewObj mViewObj;
    /// <summary>
    /// Row instances reused across opens; AddViewInstantiate returns the list sized to the reward
    /// count.
    /// </summary>
    private List<RewardObj> mRewardObjs = new List<RewardObj>();

    public Window_SeasonPass() { }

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
        base.FreshConstText();
        mViewObj.TextTitle.text = LangMgr.GetText("赛季通行证");
        mViewObj.TBtnRank.TextBtn.text = LangMgr.GetText("排行榜");
    }

    private void Init()
    {
        mViewObj.BtnClose.SetOnAduioClick(() => { CloseWindow(CloseActionType.None); });
        mViewObj.BtnMask.SetOnClick(() => { CloseWindow(CloseActionType.None); });
        mViewObj.TBtnRank.SetOnAduioClick(BtnEvt_OpenRank);

        SeasonPassAccessor accessor = PlayerPrefsBridge.Instance.SeasonPassAccessor;
        // The level is looked up from the point total. If no level row matches, the player is
        // treated as level 0, so only tiers at level 0 or below count as reached.
        CSeasonPassLevel level = CSeasonPassLevel.Fetcher.GetCSeasonPassLevelByExpNoCopy(accessor.SeasonPassPoint);
        int curLevel = level != null ? level.Level : 0;
        mViewObj.TextLevel.text = LangMgr.GetTextFormat("等级：{0}", curLevel);
        mViewObj.TextPoint.text = LangMgr.GetTextFormat("积分：{0}", accessor.SeasonPassPoint);
        // Both values are millisecond timestamps, and the difference is divided by 1000 to give
        // whole seconds; for example, 90,000,000 ms left becomes 90000 s before formatting.
        mViewObj.TextEndTime.text = LangMgr.GetTextFormat("赛季剩余：{0}", TUtility.GetDayHourTime((int)((accessor.SeasonPassEndTime - AppTimer.CurTimeStampMsSecond) / 1000)));
        mViewObj.TextVIP.text = accessor.IsVIP ? LangMgr.GetText("至尊通行证已开通") : LangMgr.GetText("至尊通行证未开通");

        CSeasonPass cSeasonPass = CSeasonPass.Fetcher.GetCSeasonPassNoCopy(accessor.SeasonPassId);
        // The claim indices from the accessor feed the reward lookup. A missing season config
        // gives an empty list, so the loop below draws nothing.
        List<SeasonPassReward> rewards = cSeasonPass != null ? cSeasonPass.GetSeasonPassRewards(accessor.NormalRewardIndex, accessor.VIPRewardIndex) : new List<SeasonPassReward>();
        mRewardObjs = TAppUtility.Instance.AddViewInstantiate(mRewardObjs, mViewObj.Part_ItemSeasonPass, mViewObj.RootItem, rewards.Count, true);
        for (int i = 0; i < rewards.Count; i++)
        {
            SeasonPassReward reward = rewards[i];
            RewardObj obj = mRewardObjs[i];
            // A tier is reached when its level is at or under the current one: with curLevel 3,
            // tiers 1 to 3 are reached and tier 4 is not.
            bool reached = reward.Level <= curLevel;
            obj.TextLevel.text = LangMgr.GetTextFormat("{0}级", reward.Level);
            obj.NormalDrops = TAppUtility.Instance.AddDropInstantiate(obj.NormalDrops, obj.Part_ItemGoodsDrop, obj.RootNormal, reward.GetNormalDrops(), true);
            obj.VIPDrops = TAppUtility.Instance.AddDropInstantiate(obj.VIPDrops, obj.Part_ItemGoodsDrop, obj.RootVIP, reward.GetVIPDrops(), true);
            obj.TextNormalState.text = GetStateText(reward.NormalLoot > 0, reward.CanNormalRewarderd, reached);
            // The VIP track also needs the VIP pass, so a non-VIP player sees unclaimed VIP
            // rewards as not reached even at a reached level.
            obj.TextVIPState.text = GetStateText(reward.VIPLoot > 0, reward.CanVIPRewarded, reached && accessor.IsVIP);
        }
    }

    /// <summary>
    /// CanRewarded 为 false 表示已领取；未达到等级(或未开通至尊)时为未达成
    /// </summary>
    private string GetStateText(bool haveReward, bool notRewarded, bool reached)
    {
        // A tier with no loot on this track shows no label at all.
        if (!haveReward)
        {
            return string.Empty;
        }
        // The claimed check comes before the reach check, so a claimed reward always reads as
        // claimed whatever the level or VIP state.
        if (!notRewarded)
        {
            return LangMgr.GetText("已领取");
        }
        return reached ? LangMgr.GetText("可领取") : LangMgr.GetText("未达成");
    }

    private void BtnEvt_OpenRank()
    {
        // 排行榜关闭时会重新打开本窗口
        UIRootMgr.Instance.OpenWindow<Window_SeasonLevelRank>(WinName.Window_SeasonLevelRank, CloseUIEvent.CloseAll).OpenWindow();
    }
}
