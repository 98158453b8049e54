/*
 * Shows the player's achievements in a recycled scroll list and lets them claim rewards.
 * OpenWindow builds the controls once, registers the claim reply handler, wires the reward-tier
 * button, then shows the points and calls Init. Init sorts the achievements and has the scroller
 * build items through FreshScrollItem. Each item's button sends a claim request. The reply clears
 * the claimable flag, shows the drops, and refreshes the points and the whole list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 成就表
/// </summary>
public class Window_Achieve : WindowBase
{
    #region 界面对象
    private ViewObj mViewObj;
    /// <summary>
    /// Reward tier Idx that Init records when a player is first seen. The reward button marks any
    /// different current tier as new, and because this is set only on a player change, that tier
    /// stays marked on every open.
    /// </summary>
    private int mLastRewardId = 0;
    #endregion

    #region 其他变量
    private List<AchieveObj> mItemObjList = new List<AchieveObj>();
    /// <summary>
    /// Maps each scroller index to the item last built for it; every Init rebuilds it from empty.
    /// </summary>
    private Dictionary<int, AchieveObj> mAchieveItemDic = new Dictionary<int, AchieveObj>();
    private List<Achieve> mAchieveList = new List<Achieve>();
    /// <summary>玩家Id，用于判断是否换账号了</summary>
    private int mPlayerId = -1;
    #endregion
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        // Handles the server reply to the claim request sent by BtnEvt_GetAchieveReward.
        RegisterNetCodeHandlerSym(SymmetricEnum.AchieveFinish, S2C_GetAchieveReward);
        //添加注册事件
        UIExtend.SetOnAduioClick(mViewObj.BtnReward, () =>
        {
            var achieveData = PlayerPrefsBridge.Instance.AchieveAccessor;
            var lastReward = CAchieveReward.Fetcher.GetLastAchieveRewardNoCopy(achieveData.Point);
            int newRewardId = -1;
            // Example: a reward at Idx 3 for the current points while mLastRewardId is 2 passes 3;
            // a matching Idx or no reward passes -1.
            if (lastReward != null && mLastRewardId != lastReward.Idx)
            {
                newRewardId = lastReward.Idx;
            }
            UIRootMgr.Instance.OpenWindow<Window_AchieveReward>(WinName.Window_AchieveReward, CloseUIEvent.None).OpenWindow(newRewardId);
        });

        FreshAchieveLevel();
        Init();
    }

    private void FreshAchieveLevel()
    {
        var achieveData = PlayerPrefsBridge.Instance.AchieveAccessor;
        mViewObj.TextPoint.text = achieveData.Point.ToString();
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.BtnReward.TextBtn.text = LangMgr.GetText("成就奖励");
        mViewObj.TextTitlePoint.text = LangMgr.GetText("成就积分：");
    }

    private void Init()
    {
        var achieveData = PlayerPrefsBridge.Instance.AchieveAccessor;
        // mPlayerId starts at -1, so the first Init always records the current tier; later calls
        // redo this only after the player index changes.
        if ((int)PlayerPrefsBridge.Instance.PlayerData.PlayerIdx != mPlayerId)
        {
            mPlayerId = (int)PlayerPrefsBridge.Instance.PlayerData.PlayerIdx;
            var lastReward = CAchieveReward.Fetcher.GetLastAchieveRewardNoCopy(achieveData.Point);
            mLastRewardId = lastReward != null ? lastReward.Idx : 0;
        }
        mAchieveList = achieveData.GetAchieveInfo();
        // The lambda's first parameter is named y but is the first element, so this sorts by
        // ascending weight. Claimable items weigh 0 and others 10000, a claimed one adds 1000,
        // then Order is added. For example, claimable with Order 5 gives 5, unclaimable with Order
        // 3 gives 10003, and claimed but unclaimable with Order 2 gives 11002, in that order. The
        // groups stay apart only while Order is below 1000.
        mAchieveList.Sort((y, x) =>
        {
            var compareFormula = new System.Func<Achieve, int>(achieve =>
            {
                int xWeight = achieve.CanGetReward ? 0 : 10000;
                if (achieve.IsGot)
                {
                    xWeight += 1000;
                }
                xWeight += achieve.Order;
                return xWeight;
            });
            return compareFormula(y).CompareTo(compareFormula(x));
        });

        // Clears the index map before the scroller rebuilds items through FreshScrollItem for the
        // new count.
        Reset();
        mViewObj.Scroller.Init(n =>
        {
            FreshScrollItem(n);
        }, mAchieveList.Count);
    }

    public void FreshScrollItem(int index)
    {
        // Out-of-range or null entries are logged and skipped, leaving that slot without an item.
        if (index >= mAchieveList.Count || mAchieveList[index] == null)
        {
            TDebug.LogError(string.Format("Item不存在；index:{0}", index));
            return;
        }
        AchieveObj itemObj;
        // Items recycled by the scroller are reused; a new one is instantiated from the
        // Part_ItemAchieve template under the scroller content only when none are queued.
        if (mViewObj.Scroller._unUsedQueue.Count > 0)
        {
            itemObj = mViewObj.Scroller._unUsedQueue.Dequeue() as AchieveObj;
        }
        else
        {
            itemObj = new AchieveObj();
            itemObj.Init(mViewObj.Scroller.GetNewObj(mViewObj.Scroller._content, mViewObj.Part_ItemAchieve));
        }
        //初始化数据
        itemObj.Scroller = mViewObj.Scroller;
        itemObj.Index = index;
        mViewObj.Scroller._itemList.Add(itemObj);
        var achieve = mAchieveList[index];
        itemObj.InitItem(achieve);
        // The id is captured when the item is filled, so the click sends the achievement shown at
        // that time.
        var tempId = achieve.Idx;
        UIExtend.SetOnAduioClick(itemObj.BtnReward, () =>
        {
            BtnEvt_GetAchieveReward(tempId);
        });

        // A repeated index overwrites the entry, so the map keeps the latest item for each index.
        if (!mAchieveItemDic.ContainsKey(index))
        {
            mAchieveItemDic.Add(index, itemObj);
        }
        else
        {
            mAchieveItemDic[index] = itemObj;
        }
    }

    private void Reset()
    {
        mAchieveItemDic.Clear();
    }

    /// <summary>按钮响应 领取成就 </summary>
    private void BtnEvt_GetAchieveReward(int achieveId)
    {
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_AchieveFinish(achieveId), true);
    }

    /// <summary>
    /// 领取成就奖励返回
    /// </summary>
    /// <param name="ios"></param>
    private void S2C_GetAchieveReward(System.IO.BinaryReader ios)
    {
        // Clears the loading state on reply, then refreshes the claim flag, the drop display, the
        // points and the whole re-sorted list.
        UIRootMgr.Instance.IsLoading = false;
        var packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_AchieveFinish>(SymmetricEnum.AchieveFinish, ios);
        PlayerPrefsBridge.Instance.AchieveAccessor.HaveAchieveCanReward = false;
        LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(packet.Drops);
        FreshAchieveLevel();
        Init();
    }

    /// <summary>
    /// 界面控件对象
    /// </summary>
    public class ViewObj
    {
        public GameObject Part_ItemAchieve;
        /// <summary>子界面遍历器</summary>
        public UIScrollerLine Scroller;
        public Text TextTitlePoint;
        public Text TextPoint;
        public TextButton BtnReward;

        public ViewObj(UIViewBase view)
        {
            if (Part_ItemAchieve != null)
            {
                return;
            }
            Part_ItemAchieve = view.GetCommon<GameObject>("Part_ItemAchieve");
            Scroller = view.GetCommon<UIScrollerLine>("Scroller");
            TextTitlePoint = view.GetCommon<Text>("TextTitlePoint");
            TextPoint = view.GetCommon<Text>("TextPoint");
            BtnReward = view.GetCommon<TextButton>("BtnReward");
        }
    }

    /// <summary>
    /// scroll子界面对象
    /// </summary>
    public class AchieveObj : ItemIndexLineObj
    {
        public Text TextPoint;
        public Text TextName;
        public Text TextDesc;
        public Text TextTime;

        public TextButton BtnReward;
        public GameObject FinishMark;
        public Text TextProgress;
        public NumProgressBar ProgressBar;
        public Image IconReward;
        public Text TextNum;
        public Text TextFinish0;
        public Text TextFinish1;
        public GameObject GetMark;

        public override void Init(UIViewBase view)
        {
            // Reused items already have View set, so this returns early and the controls are
            // fetched only once per instance.
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextPoint = view.GetCommon<Text>("TextPoint");
            TextName = view.GetCommon<Text>("TextName");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TextTime = view.GetCommon<Text>("TextTime");
            TextProgress = view.GetCommon<Text>("TextProgress");
            BtnReward = view.GetCommon<TextButton>("BtnReward");
            FinishMark = view.GetCommon<GameObject>("FinishMark");
            IconReward = view.GetCommon<Image>("IconReward");
            TextNum = view.GetCommon<Text>("TextNum");
            ProgressBar = view.GetCommon<NumProgressBar>("ProgressBar");
            TextFinish0 = view.GetCommon<Text>("TextFinish0"); 
            TextFinish1 = view.GetCommon<Text>("TextFinish1");
            GetMark = view.GetCommon<GameObject>("GetMark");
            
        }

        public void InitItem(Achieve achieve)
        {
            TextFinish0.text = LangMgr.GetText("已领取");
            TextFinish1.text = LangMgr.GetText("已领取");
            TextName.text = achieve.Name;
            TextDesc.text = achieve.Desc;
            TextPoint.text = achieve.Point.ToString();

            FinishMark.SetActive(achieve.IsGot);
            BtnReward.gameObject.SetActive(!achieve.IsGot);
            TextProgress.text = achieve.ProgressStr;

            // The bar uses bg_bar_1 once CurNum reaches TargetNum and bg_bar_2 before that; the
            // fill is CurNum over TargetNum, so 3 of 10 gives 0.3.
            if (achieve.CurNum >= achieve.TargetNum)
            {
                ProgressBar.m_Bar.GetComponent<Image>().sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("bg_bar_1");
            }
            else
            {
                ProgressBar.m_Bar.GetComponent<Image>().sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("bg_bar_2");
            }

            ProgressBar.Fresh((float)achieve.CurNum /(float) achieve.TargetNum,string.Empty,string.Empty);
                
            // Only the first loot drop is shown; when there are none, the icon and count keep
            // whatever a reused item showed before.
            var lootInfo = CLoot.Fetcher.GetCLootByNoCopy(achieve.LootId);
            var drops = lootInfo.GetLootDrops();
            if (drops.Count > 0)
            {
                int quality = 0;
                IconReward.sprite = TUtility.TryGetLootSprite(drops[0].MyType,drops[0].GoodsIdx,out quality);
                TextNum.text = string.Format("×{0}", drops[0].Amount);
            }
            //领取标记
            if (!achieve.IsGot && achieve.CanGetReward)
            {
                GetMark.SetActive(true);
                BtnReward.TextBtn.text = LangMgr.GetByCnText("领取");
                BtnReward.enabled = true;
            }
            else
            {
                GetMark.SetActive(false);
                BtnReward.TextBtn.text = LangMgr.GetByCnText("未达成");
                BtnReward.enabled = false;
            }
            if (achieve.IsGot)
            {
                // FinishTime is scaled by 1000 before conversion with the server's UTC offset, and
                // the date is written as year/month/day without zero padding.
                var time = TUtility.ConvertToServerDateTime(achieve.FinishTime*1000, AppTimer.OffsetHourToUtc);
                TextTime.text = string.Format("{0}/{1}/{2}", time.Year, time.Month, time.Day);
            }
            else
            {
                TextTime.text = string.Empty;
            }
        }
    }

}
