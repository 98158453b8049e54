/*
 * Lists travel destinations in a recycled scroll list, marks each one locked or open from the
 * player's prestige levels, and starts a travel through a server round trip. OpenWindow builds the
 * view bindings once and opens the window. Init then fetches the destinations, works out lock
 * states into mTravelLockDic while sorting, and hands the scroller FreshScrollItem to fill each
 * row by index. A row's enter button leads to BtnEvt_StartTravel, which checks stamina and
 * recruits and may ask for confirmation before sending the request. The TravelStart reply, whose
 * handler Init registers, opens the travel map window. Sorting must run before any row is
 * refreshed, because FreshScrollItem reads mTravelLockDic by destination Idx.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Text;
 
public class Window_TravelList : WindowBase
{
    #region ui
 
    /// <summary>
    /// Looks up the window's named UI elements; OpenWindow builds it only once and reuses it on
    /// later openings.
    /// </summary>
    public class ViewObj
    {
        public GameObject Part_ItemTravel;//Item对象
        public UIScrollerLine Scroller;               //滚动条组件
        public Transform ScrollView;
        public Button BtnBack;
        public Text TextTaskMap;
        public Text TextTaskName;
        public TextButton BtnDevelopHero;//跳转按钮
        public Text TextTeamLevel;
        public Text TextCondition;
        public ViewObj(UIViewBase view)
        {
            Part_ItemTravel = view.GetCommon<GameObject>("Part_ItemTravel");
            ScrollView = view.GetCommon<Transform>("ScrollView");
            Scroller = view.GetCommon<UIScrollerLine>("Scroller");
            BtnBack = view.GetCommon<Button>("BtnBack");
            TextTaskMap = view.GetCommon<Text>("TextTaskMap");
            TextTaskName = view.GetCommon<Text>("TextTaskName");
            TextTeamLevel = view.GetCommon<Text>("TextTeamLevel");
            TextCondition = view.GetCommon<Text>("TextCondition");
            BtnDevelopHero = view.GetCommon<TextButton>("BtnDevelopHero");
        }
    }
 
    public class TravelObj : ItemIndexLineObj
    {
        public Text TextName;                               //Item文本
        public TextButton BtnEnter;
        public Image Pic;
        public Text TextLock;
        public GameObject Lock;
        
        public TravelObj()
        {
        }
        public override void Init(UIViewBase view)
        {
            // A recycled row already has a View, so it returns here and is not bound a second
            // time.
            if (View != null) return;
            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextLock = view.GetCommon<Text>("TextLock");
            BtnEnter = view.GetCommon<TextButton>("BtnEnter");
            Pic = view.GetCommon<Image>("Pic");
            Lock = view.GetCommon<GameObject>("Lock");
        }
 
        /// <summary>
        /// Sets only the name and thumbnail; FreshScrollItem sets the lock display and the enter
        /// button.
        /// </summary>
        public void InitItem( CTravel travel)
        {
            TextName.text = travel.Name;
            Pic.overrideSprite= UIRootMgr.Instance.TravelMiniMapAtlas.GetSprite(travel.Ground);
        }
    }
    #endregion
    #region 字段
    ViewObj mViewObj;
    /// <summary>
    /// Keyed by list index and filled only for unlocked rows; Reset clears it on each Init.
    /// </summary>
    private Dictionary<int,TravelObj> mTraveItemDic = new Dictionary<int, Window_TravelList.TravelObj>();
    List<CTravel> mTravelList = new List<CTravel>();
    /// <summary>
    /// Keyed by CTravel.Idx, so two destinations with the same Idx would make Add throw.
    /// </summary>
    private Dictionary<int, bool> mTravelLockDic = new Dictionary<int, bool>();
 
    #endregion
   
    #region 方法
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
 
        OpenWin();
        // Init runs on every opening, so click handlers, the list, its sort and the text are
        // rebuilt each time.
        Init();
    }
 
    private void SortTravelList(List<CTravel> travelList)
    {
        PrestigeAccessor pa = PlayerPrefsBridge.Instance.PrestigeAccessor;
        // A fresh dictionary is needed on each call, or Add would throw on keys left from an
        // earlier opening.
        mTravelLockDic = new Dictionary<int, bool>();
        foreach (CTravel t in travelList)
        {
            bool bLocked = false;
            // Condition and ConValue are parallel arrays; the destination is locked if any
            // prestige level is below the required value at the same position.
            for (int i = 0, length = t.Condition.Length; i < length; i++)
            {
                int Prestige = pa.GetPrestigeLevel(t.Condition[i]);
                if (Prestige < t.ConValue[i])
                {
                    bLocked = true;
                }
            }
            // The stored value is true when the destination is locked.
            mTravelLockDic.Add(t.Idx, bLocked);
        }
        // Unlocked rows get 1000 added to their Sort value. For example, unlocked Sort 5 weighs
        // 1005 and locked Sort 20 weighs 20, so the unlocked row comes first. This holds while
        // Sort values differ by less than 1000, and the stable sort keeps equal weights in their
        // fetched order.
        travelList.SortStable((x, y) =>
        {
            int weightX = (!mTravelLockDic[x.Idx]? 1000:0)+x.Sort;
            int weightY = (!mTravelLockDic[y.Idx] ? 1000 : 0) + y.Sort;
            // The operands are reversed, so the order is descending by weight.
            return weightY.CompareTo(weightX);
        });
    }
 
    public override void FreshConstText()
    {
        mViewObj.BtnDevelopHero.TextBtn.text = LangMgr.GetText("去新生院");
        base.FreshConstText();
    }
    
    private void Init()
    {
        UIExtend.SetOnAduioClick(mViewObj.BtnDevelopHero,BtnEvt_TurnToDevelopHero);
        UIExtend.SetOnAduioClick(mViewObj.BtnBack, () => { LobbySceneMainUIMgr.Instance.TurnToMainLobby(); });
        mTravelList = CTravel.Fetcher.GetCTravelAllNoCopy();
        SortTravelList(mTravelList);
        // Clears row mappings from a previous opening before the scroller starts asking for rows.
        Reset();
        //初始化滚动列表
        mViewObj.Scroller.Init(n =>
        {
            FreshScrollItem(n);
        }, mTravelList.Count);
        
        //监听网络事件TravelStart
        this.RegisterNetCodeHandlerSym(SymmetricEnum.TravelStart,S2C_TravelStart);
        
        DevelopAccessor dp = PlayerPrefsBridge.Instance.DevelopAccessor;
        
        string taskMap = LangMgr.GetByCnText("无");
        string taskName = LangMgr.GetByCnText("无");
        // Only a positive quest id is looked up; otherwise both texts stay at the "none" text.
        if (dp.PrestigeQuest.CurQuest > 0)
        {
            CPrestigeQuest quest = CPrestigeQuest.Fetcher.GetCPrestigeQuestNoCopy(dp.PrestigeQuest.CurQuest);
            if (quest != null)
            {
                CTravel travel = CTravel.Fetcher.GetCTravelNoCopy(quest.Map);
                taskMap = LangMgr.GetText(travel.Name);
                taskName = LangMgr.GetText(quest.Name);
            }
        }
        
        
        mViewObj.TextTaskName.text = LangMgr.GetTextFormat("委托任务：{0}",taskName);
        mViewObj.TextTaskMap.text = LangMgr.GetTextFormat("委托地点：{0}", taskMap);
        mViewObj.TextTeamLevel.text = LangMgr.GetTextFormat("队伍等级：{0}级",dp.MaxTeamLevel);
        string conditionStr = "无";
        if (dp.MaxTeamLevel > 0)
        {
            CTeamLevelUp tlp = CTeamLevelUp.Fetcher.GetCTeamLevelUpByNoCopy(dp.MaxTeamLevel);
            // Progress text is built only when a level record exists and NextLevel is positive. It
            // reads as description, current progress, "/", required number, for example "...3/5".
            if (tlp!=null&&tlp.NextLevel>0)
            {
                conditionStr = string.Format("{0}{1}/{2}", tlp.Desc, dp.GetTeamLevelUpCondition(tlp.Condition), tlp.Number);
            }
        }
        
        mViewObj.TextCondition.text = LangMgr.GetTextFormat("提升条件：{0}", conditionStr);
        
        //引导检查
        if (Window_Guide.IsNeedGuide(GuideStepNum._7))
        {
            Window_Guide.CheckGuide(GuideStepNum._7, mViewObj.ScrollView);
        }else if (Window_Guide.IsNeedGuide(GuideStepNum._23))
        {
            Window_Guide.CheckGuide(GuideStepNum._23, mViewObj.BtnDevelopHero.transform,mViewObj.BtnDevelopHero,BtnEvt_TurnToDevelopHero);
        }
    }
    
     public void BtnEvt_TurnToDevelopHero()
     {
         // Returns to the main lobby first and then opens the hero development window.
         LobbySceneMainUIMgr.Instance.TurnToMainLobby();
         LobbySceneMainUIMgr.Instance.OpenHeroDevelopWindow();
     }
     
     #region 列表
     /// <summary>
    /// 刷新列表某一项
    /// </summary>
    public void FreshScrollItem(int index)
    {
        // An index past the end or a null entry logs an error and produces no row.
        if (index >= mTravelList.Count || mTravelList[index] == null)
        {
            TDebug.LogError(string.Format("Item不存在；index:{0}",index));
            return;
        }
 
        TravelObj obj;
        // Reuses a row from the scroller's unused queue and creates one from the template only
        // when the queue is empty.
        if (mViewObj.Scroller._unUsedQueue.Count > 0)
        {
            obj = (TravelObj)mViewObj.Scroller._unUsedQueue.Dequeue();
        }
        else
        {
            obj = new TravelObj();
            obj.Init(mViewObj.Scroller.GetNewObj(mViewObj.Scroller._content, mViewObj.Part_ItemTravel));
        }
        // Scroller and Index are set on every call because a recycled row may have shown another
        // index.
        obj.Scroller= mViewObj.Scroller;
        obj.Index = index;
        mViewObj.Scroller._itemList.Add(obj);
 
        CTravel data = mTravelList[index];
        obj.InitItem(data);
        // A locked row hides the enter button and lists one unlock line per condition that has a
        // prestige record.
        if (mTravelLockDic[data.Idx])
        {
            obj.BtnEnter.gameObject.SetActive(false);
            obj.Lock.gameObject.SetActive(true);
            StringBuilder sbLock = new StringBuilder();
            for (int i = 0, length = data.Condition.Length; i < length; i++)
            {
                CPrestige cp = CPrestige.Fetcher.GetCPrestigeNoCopy(data.Condition[i], data.ConValue[i]);
                if (cp!=null)
                {
                    sbLock.AppendLine(LangMgr.GetTextFormat("{0}声望达到{1}解锁", LangMgr.GetText(cp.Name),LangMgr.GetText(cp.LevelName)));
                }
            }
            obj.TextLock.text = sbLock.ToString();
        }
        else
        {
            obj.BtnEnter.gameObject.SetActive(true);
            obj.Lock.gameObject.SetActive(false);
            // Copies Idx into a local so the click closure starts the travel for this row's
            // destination.
            int tempIndex=data.Idx;
            UIExtend.SetOnAduioClick(obj.BtnEnter, () =>
            {
                BtnEvt_StartTravel(tempIndex);
            });
            if (!mTraveItemDic.ContainsKey(index))
            {
                mTraveItemDic.Add(index,obj);
            }
            else
            {
                mTraveItemDic[index] = obj;
            }
        }
       
    }
 
    
    
    #endregion
 
    private void Reset()
    {
        mTraveItemDic.Clear();
    }
    
    /// <summary>
    /// 出发游历按钮
    /// </summary>
    /// <param name="travelIdx"></param>
    private void BtnEvt_StartTravel(int travelIdx)
    {
        DevelopAccessor dp = PlayerPrefsBridge.Instance.DevelopAccessor;
        //体力判断
        if (dp.GetCurStamina() < GameConstUtils.num_travel_stamina_success)
        {
            string desc = CLobbyDialogue.GetDescStr("desc_stamina_lack", GameConstUtils.num_travel_stamina_success.ToString());
            bool isShow = UIRootMgr.Instance.MessageBox.ShowStatus(desc);
            if (isShow)
            {
                return;
            }
        }
        if (dp.DevelopHeroList == null || dp.DevelopHeroList.Count == 0)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetText("请先招募学员"));
            return;
        }
     
        // Sums recruit levels for an integer-average check. For example, levels 10, 10 and 9 give
        // 29 / 3 = 9, which is below a max of 10, so a confirmation appears. Levels 10, 10 and 10
        // average 10 and the request is sent directly.
        int totalTravelTeamLevel = 0;
        for (int i = 0; i < dp.DevelopHeroList.Count; i++)
        {
            HeroItem curHero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(dp.DevelopHeroList[i]);
            totalTravelTeamLevel += curHero.CurLevel;
        }
        Action callBack = () =>
        {
            // Sends the start request; S2C_TravelStart handles the reply.
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TravelStart(travelIdx));
        };
        if (totalTravelTeamLevel / dp.DevelopHeroList.Count < dp.MaxTeamLevel)
        {
            // "Continue" runs callBack and sends the request; the other button goes to the hero
            // development window.
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetText("继续游历"),
                LangMgr.GetText("去新生院"),
                LangMgr.GetText("本批新生中还有学员的等级未提升至当前最大等级，是否继续游历？"), callBack,
                BtnEvt_TurnToDevelopHero);
        }
        else
        {
            callBack.Invoke();
        }
    }
 
    private void S2C_TravelStart(BinaryReader ios)
    {
        // Clears the loading flag and then opens the travel map window, closing all other windows.
        UIRootMgr.Instance.IsLoading = false;
        Window_TravelMap window = UIRootMgr.Instance.OpenWindow<Window_TravelMap>(WinName.Window_TravelMap, CloseUIEvent.CloseAll);
        window.OpenWindow();
    }
    #endregion
}
