/*
 * Lets the player pick one of three recruit maps, see each of its races with its recruit chance,
 * optionally lock one unlocked race for a diamond price, and send a recruit request. OpenWindow
 * builds the widget cache once, wires the close buttons and the server reply handler, stores the
 * slot position, and then Init fills the map cards, the recruit counter and the tutorial chain.
 * Choosing a map runs InitHero, which rebuilds the race items, the cost row and the window height
 * from the map's table row. Locking a race updates the percentages, the cost list and the height
 * together. The recruit button checks charges, recruit items and diamonds before sending, the
 * reply closes this window and opens the hero development window, and Update refreshes the
 * recovery countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;

public class Window_ChooseMapAndRecruitHero : WindowBase
{
    /// <summary>
    /// Caches the named child widgets of the window view; each of the three card views is wrapped
    /// in a MapObj so map cards can be addressed by index.
    /// </summary>
    public class ViewObj
    {
        public GameObject Part_ItemRecruitHero;
        public Text TextName;
        public Text TextDesc;
        public MGridLayoutGroup RootItem;
        public MGridLayoutGroup RootCost;
        public GameObject Part_ItemIconWithNum;
        public Transform RootCard;
        public TextButton BtnRecruit;
        public Text TextCloseTips;
        public Button BtnMask;
        public RectTransform Bg;
        public RectTransform BgSpeices;
        public Text TextTitle;
        public Button BtnClose;
        public UIViewBase Card0;
        public	UIViewBase Card1;
        public	UIViewBase Card2;
        public Text TextRecruitNum;
        public Text TextRecoverTime;
        public Transform Selected;
        public Transform RecruitMap;

        /// <summary>
        /// Filled by the constructor with exactly three entries in Card0, Card1, Card2 order;
        /// InitRecruitMap indexes it in step with the recruit map table.
        /// </summary>
        public List<MapObj> MapObjList = new List<MapObj>();

        public ViewObj(UIViewBase view)
        {
            if(Part_ItemRecruitHero != null)
            {
                return;
            }
            Part_ItemRecruitHero = view.GetCommon<GameObject>("Part_ItemRecruitHero");
            TextName = view.GetCommon<Text>("TextName");
            TextDesc = view.GetCommon<Text>("TextDesc");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            RootCost = view.GetCommon<MGridLayoutGroup>("RootCost");
            RootCard = view.GetCommon<Transform>("RootCard");
            BtnRecruit = view.GetCommon<TextButton>("BtnRecruit");
            TextCloseTips = view.GetCommon<Text>("TextCloseTips");
            BtnMask = view.GetCommon<Button>("BtnMask");
            Bg = view.GetCommon<RectTransform>("Bg");
            BgSpeices = view.GetCommon<RectTransform>("BgSpeices");
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnClose = view.GetCommon<Button>("BtnClose");
            Part_ItemIconWithNum = view.GetCommon<GameObject>("Part_ItemIconWithNum");
            Card0 = view.GetCommon<UIViewBase>("Card0");
            Card1 = view.GetCommon<UIViewBase>("Card1");
            Card2 = view.GetCommon<UIViewBase>("Card2");
            TextRecruitNum = view.GetCommon<Text>("TextRecruitNum");
            TextRecoverTime = view.GetCommon<Text>("TextRecoverTime");
            Selected = view.GetCommon<Transform>("Selected");
            RecruitMap = view.GetCommon<Transform>("RecruitMap");

            MapObjList = new List<MapObj>();
            MapObjList.Add(new MapObj(Card0));
            MapObjList.Add(new MapObj(Card1));
            MapObjList.Add(new MapObj(Card2));
        }

    }

    /// <summary>
    /// Wraps one map card: its clickable panel, its label, its lock overlay and its picture.
    /// </summary>
    public class MapObj
    {
        public Button BtnPanel;
        public Text TextName;
        public GameObject LockRoot;
        public Image Pic;

        public MapObj(UIViewBase view)
        {
            BtnPanel = view.GetCommon<Button>("BtnPanel");
            TextName = view.GetCommon<Text>("TextName");
            LockRoot = view.GetCommon<GameObject>("LockRoot");
            Pic = view.GetCommon<Image>("Pic");
        }
    }

    /// <summary>
    /// One race entry in the race grid; it keeps its own weight and the total unlocked weight so it
    /// can redraw its chance without asking the window.
    /// </summary>
    public class ItemObj : SmallViewObj
    {
        public Image Frame;
        public Image BgHead;
        public Image IconHead;
        public Text TextPro;
        public Text TextTitleLock;
        public Button BtnLock;
        public Text TextTitlePro;
        public GameObject IconLock;
        public GameObject IconUnLock;
        public GameObject Lock;
        public GameObject UnLock;
        public Text TextRace;
        public Text TextAchieve;

        /// <summary>
        /// Weight of this race from the map table, and the sum of weights of the map's unlocked
        /// races only, both set by InitItem.
        /// </summary>
        private int mMyWeight;
        private int mTotalWeight;

        /// <summary>
        /// Returns early once bound, so pooled items handed back by AddViewInstantiate skip the
        /// child lookups.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if(View != null)
            {
                return;
            }
            base.Init(view);
            Frame = view.GetCommon<Image>("Frame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            TextPro = view.GetCommon<Text>("TextPro");
            TextTitleLock = view.GetCommon<Text>("TextTitleLock");
            TextRace = view.GetCommon<Text>("TextRace");
            TextAchieve = view.GetCommon<Text>("TextAchieve");
            BtnLock = view.GetCommon<Button>("BtnLock");
            IconLock = view.GetCommon<GameObject>("IconLock");
            IconUnLock = view.GetCommon<GameObject>("IconUnLock");
            Lock = view.GetCommon<GameObject>("Lock");
            UnLock = view.GetCommon<GameObject>("UnLock");
            TextTitlePro = view.GetCommon<Text>("TextTitlePro");
        }

        /// <summary>
        /// Fills the item from the career and species tables for a species id; canLock turns the
        /// lock button on, and InitHero passes true only when at least two of the map's races are
        /// unlocked.
        /// </summary>
        public void InitItem(int species,int weight,int totalWeight,bool canLock)
        {
            mMyWeight = weight;
            mTotalWeight = totalWeight;
            CBookCareer career = CBookCareer.Fetcher.GetCBookCareerBySpeciesNoCopy(species);
            BgHead.color = TUtility.Switch16ToColor(career.SpeciesColor);
            TextTitleLock.text = LangMgr.GetText("锁定");
            IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(career.Head);
            BtnLock.enabled = canLock;
            CSpecies cCSpecies = CSpecies.Fetcher.GetCSpeciesByNoCopy(species);
            TextAchieve.text = cCSpecies.UnlockDesc;
            TextRace.text = LangMgr.GetTextFormat("{0}族", cCSpecies.Name);
            // Exactly one of the Unlock and Lock groups is shown, chosen by the player's saved
            // unlock state for this race.
            UnLock.SetActive(PlayerPrefsBridge.Instance.GetSpeicesIsUnlock(species));
            Lock.SetActive(!PlayerPrefsBridge.Instance.GetSpeicesIsUnlock(species));
        }

        /// <summary>
        /// With a lock active, the locked race shows 100.0% and every other race 0.0%; otherwise
        /// the chance is weight over total unlocked weight, e.g. 30 of 120 gives 0.25, which is
        /// passed to ToString_100 with one decimal.
        /// </summary>
        public void FreshItemPro(bool isLock,bool haveLock)
        {
            if (haveLock)
            {
                TextPro.text = isLock ? "100.0%" : "0.0%";
            }
            else
            {
                TextPro.text = string.Format("{0}%", ((float)mMyWeight / mTotalWeight).ToString_100("f1"));
            }

        }
    }

    private ViewObj mViewObj;

    /// <summary>
    /// Table row of the chosen map; set in InitHero and read by the cost, recruit and request code.
    /// </summary>
    private CRecruitMap mRecruitMap;

    /// <summary>
    /// Position passed to OpenWindow, sent unchanged with the recruit request.
    /// </summary>
    private int mCurIndex;
    /// <summary>
    /// True while charges are below the maximum; FreshTime does nothing while it is false.
    /// </summary>
    private bool mShowFreshTime;
    private long mOffsetTime;
    /// <summary>
    /// Snapshots of the last refresh time and remaining charges, taken in FreshRecruitNum and used
    /// by GetRecoverTime to project recovered charges.
    /// </summary>
    private long mLastFreshTime;
    private int mRemainRecruitNum;

    private List<ItemObj> mItemObjList = new List<ItemObj>();
    /// <summary>
    /// Holds only the races the player has unlocked; its count drives canLock, the recruit button
    /// state, the recruit item cost and the diamond price.
    /// </summary>
    private List<int> mUnLockSpeicesList = new List<int>();
    /// <summary>
    /// All races of the chosen map in table order; its count sizes the item grid and the window.
    /// </summary>
    private List<int> mSpeicesList = new List<int>();

    /// <summary>
    /// Index into the map's Species array of the locked race, or -1 when none; sent to the server
    /// as it is.
    /// </summary>
    private int mCurLockIndex = -1;
    /// <summary>
    /// Pooled cost icons, reused each time FreshCostText rebuilds the cost row.
    /// </summary>
    List<Part_ItemIconWithNum> mCostItemList = new List<Part_ItemIconWithNum>();

    /// <summary>
    /// Handlers are reassigned on every open while the widget cache is kept; the reply handler is
    /// registered before Init so a guided recruit can already be answered.
    /// </summary>
    public void OpenWindow(int pos)
    {
        if(mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        mViewObj.BtnClose.SetOnAduioClick(() =>
        {
            CloseWindow();
        });
        mViewObj.BtnMask.SetOnAduioClick(() =>
        {
            CloseWindow();
        });

        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.RecruitHero,S2C_RecruitHero);

        mCurIndex = pos;

        Init();
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.TextTitle.text = LangMgr.GetText("招募种族");
        mViewObj.BtnRecruit.TextBtn.text = LangMgr.GetText("招募");
    }

    /// <summary>
    /// InitRecruitMap must run first, since it selects a map and builds the race items and recruit
    /// button that the guide steps point at.
    /// </summary>
    void Init()
    {
        InitRecruitMap();
        FreshRecruitNum();
        FreshGuide();
    }

    /// <summary>
    /// Walks tutorial steps 24, 25 and 26 in order; finishing step 24 or 25 calls FreshGuide again
    /// so the next pending step appears, while finishing step 26 runs a recruit as if the button
    /// were clicked. With no step pending it does nothing.
    /// </summary>
    private void FreshGuide()
    {
        if(Window_Guide.IsNeedGuide(GuideStepNum._24))
        {
            Window_Guide.CheckGuide(GuideStepNum._24,mViewObj.RecruitMap,null,()=>
            {
                FreshGuide();
            });
        }
        else if(Window_Guide.IsNeedGuide(GuideStepNum._25))
        {
            Window_Guide.CheckGuide(GuideStepNum._25,mViewObj.RootItem.transform,null,()=>
            {
                FreshGuide();
            });
        }
        else if(Window_Guide.IsNeedGuide(GuideStepNum._26))
        {
            Window_Guide.CheckGuide(GuideStepNum._26,mViewObj.BtnRecruit.transform,mViewObj.BtnRecruit,()=>
            {
                BtnEvt_RecruitHero();
            });
        }
    }

    /// <summary>
    /// Selects the first table map before filling the cards, so the table must hold at least one
    /// map. Cards past the table count get a failure label and keep no click handler or picture.
    /// </summary>
    void InitRecruitMap()
    {
        List<CRecruitMap> list = CRecruitMap.Fetcher.GetCRecruitMapAllNoCopy();
        BtnEvt_ChooseMap(mViewObj.MapObjList[0],list[0].Idx);
        for (int i = 0; i < mViewObj.MapObjList.Count; i++)
        {
            if(i < list.Count)
            {
                CRecruitMap map = list[i];
                mViewObj.MapObjList[i].TextName.text = map.Name;
                // Per-iteration copies are captured because a closure over the for variable i
                // would see its final value, giving every card the same map.
                int tempIdx = map.Idx;
                int tempMapObjListIdx = i;
                mViewObj.MapObjList[i].BtnPanel.SetOnAduioClick(()=>
                {
                    BtnEvt_ChooseMap(mViewObj.MapObjList[tempMapObjListIdx],tempIdx);
                });
                mViewObj.MapObjList[i].Pic.overrideSprite = UIRootMgr.Instance.RecruitMapAtlas.GetSprite(map.Pic);
                mViewObj.MapObjList[i].LockRoot.SetActive(false);
                // The panel image must receive raycasts for the card to be clickable.
                mViewObj.MapObjList[i].BtnPanel.GetComponent<Image>().raycastTarget = true;
            }
            else
            {
                mViewObj.MapObjList[i].TextName.text = LangMgr.GetText("获取失败");
            }

        }
    }

    /// <summary>
    /// Moves the single shared Selected highlight under the chosen card and centres it, so only one
    /// card shows it.
    /// </summary>
    void SelectItem(MapObj item)
    {
        mViewObj.Selected.gameObject.SetActive(true);
        mViewObj.Selected.transform.SetParent(item.BtnPanel.transform);
        mViewObj.Selected.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    void BtnEvt_ChooseMap(MapObj item,int mapId)
    {
        SelectItem(item);
        InitHero(mapId);
    }

    /// <summary>
    /// Resets the lock, then builds the race lists for the map; speciesMap maps species id to its
    /// index in the table, and totalWeight sums unlocked weights only, e.g. weights 50, 30, 20 with
    /// the first two unlocked give 80, so those races show 62.5% and 37.5%.
    /// </summary>
    void InitHero(int mapId)
    {
        mCurLockIndex = -1;
        mViewObj.BtnRecruit.SetOnAduioClick(BtnEvt_RecruitHero);
        mRecruitMap = CRecruitMap.Fetcher.GetCRecruitMapNoCopy(mapId);
        mViewObj.TextName.text = mRecruitMap.Name;
        mViewObj.TextDesc.text = mRecruitMap.Desc;

        mUnLockSpeicesList = new List<int>();
        mSpeicesList = new List<int>();
        Dictionary<int,int> speciesMap = new Dictionary<int, int>();

        int totalWeight = 0;
        for (int i = 0; i < mRecruitMap.Species.Length; i++)
        {
            // With a repeated species id the later index wins.
            speciesMap[mRecruitMap.Species[i]] = i;
            mSpeicesList.Add(mRecruitMap.Species[i]);
			if(PlayerPrefsBridge.Instance.GetSpeicesIsUnlock(mRecruitMap.Species[i]))
			{
				mUnLockSpeicesList.Add(mRecruitMap.Species[i]);
				totalWeight += mRecruitMap.Weight[i];
			}
        }
		bool canLock = mUnLockSpeicesList.Count > 1;
		
        if(mItemObjList == null)
        {
            mItemObjList = new List<ItemObj>();
        }
        // Resizes the pooled item list to the map's race count.
        mItemObjList = TAppUtility.Instance.AddViewInstantiate<ItemObj>(mItemObjList,
            mViewObj.Part_ItemRecruitHero,
            mViewObj.RootItem,
            mSpeicesList.Count, true);
        for (int i = 0; i < mSpeicesList.Count; i++)
        {
            int itemIndex = i;
            int speciesIndex = speciesMap[mSpeicesList[i]];
            mItemObjList[i].IconLock.SetActive(false);
            mItemObjList[i].IconUnLock.SetActive(true);
            mItemObjList[i].BtnLock.SetOnAduioClick(()=>
            {
                BtnEvt_LockSpecies(itemIndex, speciesIndex);
            });

            mItemObjList[i].InitItem(mRecruitMap.Species[speciesIndex],mRecruitMap.Weight[speciesIndex],
                totalWeight,canLock
            );
        }
        // Recruiting is disabled when none of the map's races is unlocked.
        mViewObj.BtnRecruit.Enabled = mUnLockSpeicesList.Count > 0;
        // FreshCostText runs before ResetWindowSize because the height depends on whether the cost
        // row is active.
        FreshCostText(false);
        FreshItemPro(false, -1);
        ResetWindowSize(mSpeicesList.Count);
    }

    /// <summary>
    /// The cost row lists one recruit item when the map consumes one and a race is unlocked, plus
    /// diamonds priced by the unlocked race count when a race is locked; with nothing listed the
    /// row is hidden.
    /// </summary>
    void FreshCostText(bool isLock)
    {
        List<GoodsDrop> allCost = new List<GoodsDrop>();
        if (mRecruitMap.Consume && mUnLockSpeicesList.Count > 0)
        {
            GoodsDrop item = new GoodsDrop() { GoodsIdx = GameConstUtils.id_recruit_item, Amount = 1,MyType = CLoot.LootType.Item};
            allCost.Add(item);
        }
        if (isLock)
        {
            GoodsDrop item = new GoodsDrop() { GoodsIdx = (int)GamePlayer.WealthType.Diamond, Amount = GetCostDiamond(mUnLockSpeicesList.Count), MyType = CLoot.LootType.Money};
            allCost.Add(item);
        }
        mCostItemList = TAppUtility.Instance.AddItemInstantiate(mCostItemList,
            mViewObj.Part_ItemIconWithNum,
            mViewObj.RootCost.transform,
            allCost, true);
        mViewObj.RootCost.Rebuild();
        mViewObj.RootCost.gameObject.SetActive(allCost.Count != 0);
    }

    /// <summary>
    /// Races sit two per row, rounded up, at least one row; e.g. 5 races give 3 rows and a race
    /// panel height of 90.6 + 3 × 181.9 + 2 × 17.3 = 670.9, and the outer background adds 924.8
    /// with the cost row shown or 856 without it.
    /// </summary>
    private void ResetWindowSize(int itemCount)
    {
        int lineNum = Mathf.Max(1,(itemCount+1)/2);
        mViewObj.BgSpeices.sizeDelta = new Vector2(788.34f,90.6f + lineNum * 181.9f + (lineNum - 1) * 17.3f);
        if(mViewObj.RootCost.gameObject.activeInHierarchy)
        {
            mViewObj.Bg.sizeDelta = new Vector2(879f, 924.8f + mViewObj.BgSpeices.sizeDelta.y);
        }
        else
        {
            mViewObj.Bg.sizeDelta = new Vector2(879f, 856f + mViewObj.BgSpeices.sizeDelta.y);
        }
    }

    /// <summary>
    /// Loops over every race, matching the item list, which holds every race in map
    /// order.
    /// </summary>
    void FreshItemPro(bool haveLock, int lockItemIndex)
    {
        for (int i = 0; i < mSpeicesList.Count; i++)
        {
            mItemObjList[i].IconLock.SetActive(lockItemIndex == i);
            mItemObjList[i].IconUnLock.SetActive(lockItemIndex != i);
            mItemObjList[i].FreshItemPro(lockItemIndex == i, haveLock);
        }
    }

    /// <summary>
    /// Price table index is the unlocked count minus one, clamped to the last entry; e.g. a
    /// three-entry table with 5 unlocked races uses index min(2, 4) = 2. Zero unlocked races cost
    /// nothing.
    /// </summary>
    int GetCostDiamond(int speciesNum)
    {
        if(speciesNum == 0)
        {
            return 0;
        }
        int[] costDiamondList = GameConstUtils.num_recruit_lock_cost_diamond;
        speciesNum = Mathf.Min(costDiamondList.Length-1, speciesNum-1);
        return costDiamondList[speciesNum];
    }

    /// <summary>
    /// Clicking the locked race again clears the lock, and clicking another race moves it; the item
    /// index drives the highlight while the species index is what is stored and sent.
    /// </summary>
    void BtnEvt_LockSpecies(int itemIndex, int speciesIndex)
    {
        bool haveLock = false;
        if (mCurLockIndex == speciesIndex)
        {
            FreshItemPro(false, -1);
            mCurLockIndex = -1;
        }
        else
        {
            FreshItemPro(true, itemIndex);
            mCurLockIndex = speciesIndex;
            haveLock = true;
        }
        FreshCostText(haveLock);
        ResetWindowSize(mSpeicesList.Count);
    }

    /// <summary>
    /// Checks charges, then recruit items, then diamonds; a missing item or too few diamonds stops
    /// the request only when ShowStatus returns true.
    /// </summary>
    void BtnEvt_RecruitHero()
    {
        var curRecruitNum = PlayerPrefsBridge.Instance.DevelopAccessor.GetCurRecruit();
        if(curRecruitNum <= 0)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(
            "招募次数不足");
            return;
        }
        if (mRecruitMap.Consume && PlayerPrefsBridge.Instance.GetItemNum(GameConstUtils.id_recruit_item) <= 0)
        {
            
            if (UIRootMgr.Instance.MessageBox.ShowStatus("招募令不足"))
            {
                return;
            }
        }
        int diamond = 0;
        // Diamonds are checked whenever a race is locked, matching the cost list.
        if (mCurLockIndex >= 0)
        {
            diamond = GetCostDiamond(mUnLockSpeicesList.Count);
            if (PlayerPrefsBridge.Instance.PlayerData.Diamond < diamond)
            {
                if (UIRootMgr.Instance.MessageBox.ShowStatus("钻石不足"))
                {
                    return;
                }
            }
        }
        // A diamond cost asks for confirmation with the price, RecruitHero being run on confirm;
        // otherwise the request is sent at once.
        if(diamond >0)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(
                LangMgr.GetTextFormat("是否花费{0}钻石招募学员?", diamond),RecruitHero);
        }
        else
        {
            RecruitHero();
        }
    }

    void RecruitHero()
    {
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_RecruitHero(mCurLockIndex, mRecruitMap.Idx, mCurIndex), true);
    }

    /// <summary>
    /// The reply body is not read; the loading flag is cleared, this window closed, and the hero
    /// development window opened with CloseAll.
    /// </summary>
    void S2C_RecruitHero(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        CloseWindow();
        Window_HeroDevelop win = UIRootMgr.Instance.OpenWindow<Window_HeroDevelop>(WinName.Window_HeroDevelop,CloseUIEvent.CloseAll);
        win.OpenWindow();
    }
    
	 /// <summary>
	 /// Shows current charges over the maximum; at the maximum a static message replaces the
	 /// countdown and mShowFreshTime stays false.
	 /// </summary>
	 public void FreshRecruitNum()
    {
        DevelopAccessor mDevelopAccessor = PlayerPrefsBridge.Instance.DevelopAccessor;
        mLastFreshTime = mDevelopAccessor.RecruitLastFreshTime;
        mRemainRecruitNum = mDevelopAccessor.RecruitNum;
        int curRecruitNum = mDevelopAccessor.GetCurRecruit();
        mShowFreshTime = curRecruitNum < GameConstUtils.max_recruit_hero_num;
        mViewObj.TextRecoverTime.text = mShowFreshTime ? string.Empty : LangMgr.GetText("招募次数以已到最大上限");
        mViewObj.TextRecruitNum.text = string.Format("招募次数：{0}/{1}", curRecruitNum, GameConstUtils.max_recruit_hero_num);
        if (mShowFreshTime)
        {
            FreshTime();
        }
    }

    /// <summary>
    /// Refreshes the countdown on every 30th frame instead of every frame.
    /// </summary>
    void Update()
    {
        if (Time.frameCount % 30 == 0)
        {
            FreshTime();
        }
    }

    /// <summary>
    /// Recomputes the time to the next charge from the stored last refresh time and shows it as a
    /// clock string.
    /// </summary>
    private void FreshTime()
    {
        if (!mShowFreshTime)
        {
            return;
        }
        mOffsetTime = GetRecoverTime(mLastFreshTime);
        mViewObj.TextRecoverTime.text = LangMgr.GetTextFormat("距离下一次恢复时间：{0}",
           TUtility.TimeSecondsToDayStr_LCD(mOffsetTime.ToInt_1000()));

    }

    /// <summary>
    /// GameUtils.GetRecoverTime returns the remaining time and, through addNum, the charges
    /// regained since lastFreshTime; the shown count is capped at the maximum, e.g. 3 remaining
    /// plus 2 regained with a maximum of 4 shows 4/4 and stops the countdown.
    /// </summary>
    private long GetRecoverTime(long lastFreshTime)
    {
        int addNum = 0;
        long offset = GameUtils.GetRecoverTime(lastFreshTime,(GameConstUtils.time_recover_recruit_hero), out addNum);
        if (addNum > 0)
        {
            int allRecruit = Mathf.Min(GameConstUtils.max_recruit_hero_num,mRemainRecruitNum + addNum);
            mViewObj.TextRecruitNum.text = string.Format("招募次数：{0}/{1}", allRecruit, GameConstUtils.max_recruit_hero_num);
        }
        if (mRemainRecruitNum + addNum >= GameConstUtils.max_recruit_hero_num)
        {
            mShowFreshTime = false;
            mViewObj.TextRecoverTime.text = LangMgr.GetText("招募次数已到最大上限");
        }
        return offset;
    }

}
