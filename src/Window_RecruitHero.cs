/*
 * Shows one recruit map's unlocked species with their odds, lets the player lock one of them, and
 * sends a recruit request. OpenWindow builds the view lookups once, registers the server reply and
 * the close buttons, and then calls Init. Init reads the map config, keeps only the unlocked
 * species, sums their weights and fills one item per unlocked species. Lock clicks update
 * mCurLockIndex, the shown odds and the cost row together, and the recruit button checks recruit
 * items and diamonds against that same state before sending. The server reply closes this window
 * and opens the hero develop window.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Window_RecruitHero : WindowBase
{
	/// <summary>
	/// Created on the first OpenWindow and kept when the window is opened again.
	/// </summary>
	private ViewObj mViewObj;
	private CRecruitMap mRecruitMap;
	private List<ItemObj> mItemObjList = new List<ItemObj>();
	/// <summary>
	/// Unlocked species ids in config order; position i here matches mItemObjList[i].
	/// </summary>
	private readonly List<int> mUnLockSpeicesList = new List<int>();
	//锁定的兵种下标
	private int mCurLockIndex = -1;
	private List<Part_ItemIconWithNum> mCostItemList = new List<Part_ItemIconWithNum>();

	public class ViewObj
	{
		public GameObject Part_ItemRecruitHero;
		public Text TextName;
		public Text TextDesc;
		public Text TextTitle;
		public Transform RootItem;
		public CustomGridLayout RootCost;
		public TextButton BtnRecruit;
		public Text TextCloseTips;
		public Button BtnMask;
		public RectTransform Bg;
		public Button BtnClose;
		public GameObject Part_ItemIconWithNum;

		public ViewObj(UIViewBase view)
		{
			Part_ItemRecruitHero = view.GetCommon<GameObject>("Part_ItemRecruitHero");
			TextName = view.GetCommon<Text>("TextName");
			TextDesc = view.GetCommon<Text>("TextDesc");
			TextTitle = view.GetCommon<Text>("TextTitle");
			RootItem = view.GetCommon<Transform>("RootItem");
			RootCost = view.GetCommon<CustomGridLayout>("RootCost");
			BtnRecruit = view.GetCommon<TextButton>("BtnRecruit");
			TextCloseTips = view.GetCommon<Text>("TextCloseTips");
			BtnMask = view.GetCommon<Button>("BtnMask");
			Bg = view.GetCommon<RectTransform>("Bg");
			BtnClose = view.GetCommon<Button>("BtnClose");
			Part_ItemIconWithNum = view.GetCommon<GameObject>("Part_ItemIconWithNum");
		}
	}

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

		/// <summary>
		/// This item's species weight and the sum over all unlocked species, kept so FreshItemPro
		/// can show this item's share.
		/// </summary>
		private int mMyWeight;
		private int mTotalWeight;

		public override void Init(UIViewBase view)
		{
			// Returns early once the view is bound, so a reused item does not look up its children
			// again.
			if (View != null)
				return;
			base.Init(view);
			Frame = view.GetCommon<Image>("Frame");
			BgHead = view.GetCommon<Image>("BgHead");
			IconHead = view.GetCommon<Image>("IconHead");
			TextPro = view.GetCommon<Text>("TextPro");
			TextTitleLock = view.GetCommon<Text>("TextTitleLock");
			BtnLock = view.GetCommon<Button>("BtnLock");
			IconLock = view.GetCommon<GameObject>("IconLock");
			IconUnLock = view.GetCommon<GameObject>("IconUnLock");
			TextTitlePro = view.GetCommon<Text>("TextTitlePro");
		}

		public void InitItem(int species, int weight, int totalWeight, bool canLock)
		{
			mMyWeight = weight;
			mTotalWeight = totalWeight;
			CBookCareer curCfg = CBookCareer.Fetcher.GetCBookCareerBySpeciesNoCopy(species);
			BgHead.color = TUtility.Switch16ToColor(curCfg.SpeciesColor);
			TextTitleLock.text = LangMgr.GetText("锁定");
			IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(curCfg.Head);
			// With canLock false the lock button component is disabled, so a single species cannot
			// be locked.
			BtnLock.enabled = canLock;
		}

		public void FreshItemPro(bool isLock, bool haveLock)
		{
			// A locked species shows as certain and every other one as impossible. Otherwise the
			// share is weight / total: a weight of 30 out of 120 passes 0.25 to ToString_100 with
			// one decimal.
			if (haveLock) TextPro.text = isLock ? "100.0%" : "0.0%";
			else TextPro.text = $"{((float)mMyWeight / mTotalWeight).ToString_100("f1")}%";
		}
	}

	public Window_RecruitHero() { }

	public void OpenWindow(int mapId)
	{
		if (mViewObj == null)
			mViewObj = new ViewObj(mViewBase);
		OpenWin();
		// Registered on every open; S2C_RecruitHero handles the reply.
		GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.RecruitHero, S2C_RecruitHero);
		mViewObj.BtnClose.SetOnAduioClick(() => CloseWindow(CloseActionType.None));
		mViewObj.BtnMask.SetOnClick(() => CloseWindow(CloseActionType.None));
		Init(mapId);
	}

	public override void FreshConstText()
	{
		base.FreshConstText();
		mViewObj.TextTitle.text = LangMgr.GetText("招募种族");
		mViewObj.BtnRecruit.TextBtn.text = LangMgr.GetText("招募");
	}

	#region Init...

	private void Init(int mapId)
	{
		// Clears the lock each time Init runs, including when the guide callback runs it again.
		mCurLockIndex = -1;
		mViewObj.BtnRecruit.SetOnAduioClick(BtnEvt_RecruitHero);
		mRecruitMap = CRecruitMap.Fetcher.GetCRecruitMapNoCopy(mapId);
		mViewObj.TextName.text = mRecruitMap.Name;
		mViewObj.TextDesc.text = mRecruitMap.Desc;
		//初始化解锁的兵种和总权重
		mUnLockSpeicesList.Clear();
		// Maps each species id to its index in the config arrays, so each item can later read its
		// weight and send that index. If an id appears twice, the later index is kept.
		var unlockSpeciesIndexDict = new Dictionary<int, int>();
		int totalWeight = 0;
		for (int i = 0; i < mRecruitMap.Species.Length; i++)
		{
			unlockSpeciesIndexDict[mRecruitMap.Species[i]] = i;
			if (PlayerPrefsBridge.Instance.GetSpeicesIsUnlock(mRecruitMap.Species[i]))
			{
				mUnLockSpeicesList.Add(mRecruitMap.Species[i]);
				// Only unlocked species count toward the total, so the shown odds cover only what
				// can be drawn.
				totalWeight += mRecruitMap.Weight[i];
			}
		}

		//是否能锁定兵种
		bool canLockSpecies = mUnLockSpeicesList.Count > 1;
		// Item views are made or reused for the unlocked count, and the returned list replaces the
		// field.
		mItemObjList = TAppUtility.Instance.AddViewInstantiate(mItemObjList, mViewObj.Part_ItemRecruitHero, mViewObj.RootItem, mUnLockSpeicesList.Count);
		for (int i = 0; i < mUnLockSpeicesList.Count; i++)
		{
			// Per-iteration copies, so each click lambda captures its own item index and config
			// index.
			int itemIndex = i;
			int speciesIndex = unlockSpeciesIndexDict[mUnLockSpeicesList[i]];
			mItemObjList[i].IconLock.SetActive(false);
			mItemObjList[i].IconUnLock.SetActive(true);
			mItemObjList[i].BtnLock.SetOnAduioClick(() => BtnEvt_LockSpecies(itemIndex, speciesIndex));
			mItemObjList[i].InitItem(mRecruitMap.Species[speciesIndex], mRecruitMap.Weight[speciesIndex], totalWeight, canLockSpecies);
		}

		//没有兵种则显示不能点击
		mViewObj.BtnRecruit.Enabled = mUnLockSpeicesList.Count > 0;
		//调整界面大小
		ResetWindowSize(mUnLockSpeicesList.Count);
		//初始化 材料
		FreshCostText(false);
		// Starts with nothing locked: lock icons are hidden and the odds come from the weights.
		FreshItemPro(false, -1);
		//引导
		if (Window_Guide.IsNeedGuide(GuideStepNum._4)) //非锁定
		{
			// When guide step 4 finishes it runs Init again, which drops any lock made during the
			// guide.
			Window_Guide.CheckGuide(GuideStepNum._4, mViewObj.RootItem, null, () => Init(mapId));
		}
		else if (Window_Guide.IsNeedGuide(GuideStepNum._5)) //锁定
		{
			Window_Guide.CheckGuide(GuideStepNum._5, mViewObj.BtnRecruit.transform, mViewObj.BtnRecruit, BtnEvt_RecruitHero);
		}
	}

	private void FreshCostText(bool isLock)
	{
		//消耗招募令；锁定种族需要额外消耗钻石
		var goodsDropList = new List<GoodsDrop>();
		// The recruit item cost appears only when the map consumes one and at least one species is
		// unlocked.
		if (mRecruitMap.Consume && mUnLockSpeicesList.Count > 0)
		{
			GoodsDrop recruitCost = new GoodsDrop
			{
				GoodsIdx = GameConstUtils.id_recruit_item,
				Amount = 1,
				MyType = CLoot.LootType.Item
			};
			goodsDropList.Add(recruitCost);
		}

		if (isLock)
		{
			// The diamond amount depends on how many species are unlocked, through GetCostDiamond.
			GoodsDrop goodsDrop = new GoodsDrop
			{
				GoodsIdx = (int)GamePlayer.WealthType.Diamond,
				Amount = GetCostDiamond(mUnLockSpeicesList.Count),
				MyType = CLoot.LootType.Money
			};
			goodsDropList.Add(goodsDrop);
		}

		mCostItemList = TAppUtility.Instance.AddItemInstantiate(mCostItemList, mViewObj.Part_ItemIconWithNum, mViewObj.RootCost.transform, goodsDropList);
		// Lays out the cost row again after its children have changed.
		mViewObj.RootCost.Reset();
	}

	private void ResetWindowSize(int itemCount)
	{
		// Two items per row, rounded up, with at least one row. Five items give 3 rows and a
		// height of 811 + 2 × 173.5 = 1158, while 0 or 1 item keeps 811.
		int lineNum = Mathf.Max(1, (itemCount + 1) / 2);
		mViewObj.Bg.sizeDelta = new Vector2(879f, 811f + (lineNum - 1) * 173.5f);
	}

	private void FreshItemPro(bool haveLock, int lockItemIndex)
	{
		for (var i = 0; i < mUnLockSpeicesList.Count; i++)
		{
			mItemObjList[i].IconLock.SetActive(lockItemIndex == i);
			mItemObjList[i].IconUnLock.SetActive(lockItemIndex != i);
			mItemObjList[i].FreshItemPro(lockItemIndex == i, haveLock);
		}
	}
	#endregion

	// 计算消耗钻石数
	private int GetCostDiamond(int speciesNum)
	{
		// With no unlocked species there is nothing to lock, so there is no diamond cost.
		if (speciesNum == 0) return 0;
		int[] diamondArray = GameConstUtils.num_recruit_lock_cost_diamond;
		// The species count minus one indexes the cost table and is clamped to its last entry.
		// With 3 species, index 2 is read, but a 2-entry table gives index 1.
		speciesNum = Mathf.Min(diamondArray.Length - 1, speciesNum - 1);
		return diamondArray[speciesNum];
	}

	#region Button..

	//锁定兵种
	private void BtnEvt_LockSpecies(int itemIndex, int speciesIndex)
	{
		bool isLock = false;
		// mCurLockIndex holds the config index, so clicking the locked item unlocks it and
		// clicking another item moves the lock there.
		if (mCurLockIndex == speciesIndex) //取消锁定
		{
			FreshItemPro(false, -1);
			mCurLockIndex = -1;
		}
		else //锁定
		{
			FreshItemPro(true, itemIndex);
			mCurLockIndex = speciesIndex;
			isLock = true;
		}

		// Refreshed after every toggle so the shown cost matches what BtnEvt_RecruitHero checks.
		FreshCostText(isLock);
	}

	//招募英雄
	private void BtnEvt_RecruitHero()
	{
		//检查招募令是否足间
		if (mRecruitMap.Consume && (PlayerPrefsBridge.Instance.GetItemNum(GameConstUtils.id_recruit_item) <= 0) && UIRootMgr.Instance.MessageBox.ShowStatus("招募令不足"))
		{
			return;
		}

		//检查钻石是否足间
		int costDiamond = 0;
		// Diamonds are checked whenever a species is locked, matching the cost list.
		if (mCurLockIndex >= 0)
		{
			// Uses the same amount that FreshCostText shows, so the displayed cost and the check
			// agree.
			costDiamond = GetCostDiamond(mUnLockSpeicesList.Count);
			if ((int)PlayerPrefsBridge.Instance.PlayerData.Diamond < costDiamond && UIRootMgr.Instance.MessageBox.ShowStatus("钻石不足"))
			{
				return;
			}
		}

		// Any diamond spend goes through a cancelable message box with RecruitHero as its
		// callback; without a diamond cost the request is sent at once.
		if (costDiamond > 0)
		{
			UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("是否花费{0}钻石招募学员?", costDiamond), RecruitHero);
		}
		else
		{
			RecruitHero();
		}
	}

	private void RecruitHero()
	{
		// Sends the locked config index, or -1 when nothing is locked, together with the map
		// index.
		GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_RecruitHero(mCurLockIndex, mRecruitMap.Idx));
	}
	#endregion

	#region Net..

	private void S2C_RecruitHero(BinaryReader ios)
	{
		// Clears the loading flag before this window closes and the hero develop window opens.
		UIRootMgr.Instance.IsLoading = false;
		CloseWindow(CloseActionType.None);
		UIRootMgr.Instance.OpenWindow<Window_HeroDevelop>(WinName.Window_HeroDevelop, CloseUIEvent.CloseAll).OpenWindow();
	}

	#endregion
}
