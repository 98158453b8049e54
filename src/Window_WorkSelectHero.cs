/*
 * Paged picker in which the player marks up to a fixed number of heroes and confirms. OpenWindow
 * resets the page, selection and sort order, binds the buttons and calls InitHeros. InitHeros
 * sorts the list, works out the page count and calls FreshHeroItem, which fills the fixed page of
 * slots. Selections are kept as HeroPos values in mSelectSet, not as slot indexes, so they survive
 * page turns and re-sorting. BtnEvt_StartWork gathers the selected positions and passes them to
 * the callback that OpenWindow received.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// 选择学员界面
/// </summary>
public class Window_WorkSelectHero : WindowBase
{
	#region ==变量定义==

	[HideInInspector]
	public ViewObj mViewObj;
	public List<HeroItemObj> HeroItemList = new List<HeroItemObj>();
	private List<HeroItem> mHeroList = new List<HeroItem>();
	/// <summary>
	/// Slot count per page; FreshHeroItem always creates exactly this many slots.
	/// </summary>
	private int mItemNumOnePage = 15;//一个界面中英雄条目数
	/// <summary>
	/// Selected heroes, keyed by HeroPos; it is cleared only by OpenWindow.
	/// </summary>
	private HashSet<int> mSelectSet = new HashSet<int>();//已选HeroPos
	private int mMaxSelect;
	private int mWorkId;
	/// <summary>
	/// Passed to SetItemDisable after every slot refresh.
	/// </summary>
	public List<int> DisableHeroList = new List<int>();//已被锁住的英雄
	/// <summary>
	/// Receives the List&lt;int&gt; of selected HeroPos values from BtnEvt_StartWork.
	/// </summary>
	private Action<object> mSelectSuccessDel;
	private Panel_HeroInventory.SortEnum mCurSortEnum;
	private Action<int> mClickDel;
	private Action<int, int> mDoubleClickDel;
	private Action<int, int> mDragBeginDel;
	private Action mDragEndDel;
	private Action<int> mLongPressDel;
	private Action mLongPressEndDel;
	/// <summary>
	/// One-based page number, kept within 1..maxPage.
	/// </summary>
	int curPage = 1;
	private int maxPage = 1;

	public class ViewObj
	{
		public Text TextNum;
		public Transform RootItem;
		public Text TextPage;
		public Button BtnL;
		public Button BtnR;
		public Button BtnMask;
		public TextButton BtnSort;
		public Button BtnClose;
		public TextButton TBtnStartWork;
		public GameObject Part_WorkSelectHeroItem;
		public Text TextTitle;

		public ViewObj(UIViewBase view)
		{
			if (TextNum != null)
				return;
			TextNum = view.GetCommon<Text>("TextNum");
			RootItem = view.GetCommon<Transform>("RootItem");
			TextPage = view.GetCommon<Text>("TextPage");
			TextTitle = view.GetCommon<Text>("TextTitle");
			BtnMask = view.GetCommon<Button>("BtnMask");
			BtnL = view.GetCommon<Button>("BtnL");
			BtnR = view.GetCommon<Button>("BtnR");
			BtnSort = view.GetCommon<TextButton>("BtnSort");
			BtnClose = view.GetCommon<Button>("BtnClose");
			TBtnStartWork = view.GetCommon<TextButton>("TBtnStartWork");
			Part_WorkSelectHeroItem = view.GetCommon<GameObject>("Part_WorkSelectHeroItem");
		}
	}

	public class HeroItemObj : SmallViewObj
	{
		public TriggerButton BtnFrame;
		public Image BgHead;
		public Image IconHead;
		public Text TextLevel;
		public GameObject Selected;
		public GameObject Empty;

		public Material GreyImageMat;
		/// <summary>
		/// Set to -1 for empty slots; SetItemDisable ignores negative values.
		/// </summary>
		public int HeroPos;

		public override void Init(UIViewBase view)
		{
			if (View != null)
				return;
			base.Init(view);

			BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
			BgHead = view.GetCommon<Image>("BgHead");
			IconHead = view.GetCommon<Image>("IconHead");
			TextLevel = view.GetCommon<Text>("TextLevel");
			Selected = view.GetCommon<GameObject>("Selected");
			Empty = view.GetCommon<GameObject>("Empty");
			GreyImageMat = view.GetCommon<Material>("GreyImageMat");
		}

		public void SetDisable(bool disable)
		{
		}
	}
	#endregion

	#region ==功能方法==

	/// <summary>
	/// maxSelect is both the selection limit and the count BtnEvt_StartWork expects before it
	/// passes the list on without a warning.
	/// </summary>
	public void OpenWindow(List<HeroItem> heroList, int maxSelect, Action<object> selectSuccessDel)
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
		}

		OpenWin();
		curPage = 1;

		mSelectSet = new HashSet<int>();
		mCurSortEnum = Panel_HeroInventory.SortEnum.Level;

		mMaxSelect = maxSelect;
		mSelectSuccessDel = selectSuccessDel;
		mViewObj.BtnSort.SetOnAduioClick(BtnEvt_SortHero);
		mViewObj.TBtnStartWork.TextBtn.text = LangMgr.GetText("开始巡演");
		mViewObj.TBtnStartWork.SetOnAduioClick(BtnEvt_StartWork);
		mViewObj.BtnClose.SetOnAduioClick(BtnEvt_Close);
		mViewObj.BtnMask.SetOnAduioClick(BtnEvt_Close);

		FreshSelectNum();

		InitHeros(heroList, true);
	}

	public override void FreshConstText()
	{
		base.FreshConstText();

		mViewObj.TextTitle.text = LangMgr.GetText("选择学员");
	}

	/// <summary>
	/// 把列表中的英雄设为Disable
	/// </summary>
	public void SetItemDisable(List<int> heroPosList)
	{
		for (int i = 0; i < HeroItemList.Count; i++)
		{
			if (HeroItemList[i].HeroPos >= 0 && heroPosList.Contains(HeroItemList[i].HeroPos))
			{
				HeroItemList[i].SetDisable(true);
			}
			else
			{
				HeroItemList[i].SetDisable(false);
			}
		}
	}

	/// <summary>
	/// 设置英雄数据
	/// </summary>
	public void InitHeros(List<HeroItem> heroList, bool resetSelect = false)
	{
		mHeroList = heroList;

		// Sorts the caller's list in place, because mHeroList refers to the same list.
		Panel_HeroInventory.SortHero(mHeroList, mCurSortEnum);

		// Ceiling division with a floor of 1: 0 heroes gives 1 page, 15 gives 1 and 16 gives (16 +
		// 14) / 15 = 2.
		maxPage = Mathf.Max(1, (mHeroList.Count + mItemNumOnePage - 1) / mItemNumOnePage);
		// Pulls the page back into range when a new list has fewer pages than before.
		curPage = Mathf.Min(curPage, maxPage);
		mViewObj.TextPage.text = string.Format("{0}/{1}", curPage, maxPage);

		mViewObj.BtnL.enabled = false;
		mViewObj.BtnR.enabled = curPage < maxPage;

		// Listeners are rebound on each call; SetOnAduioClick is used here as the only binding for
		// these buttons.
		mViewObj.BtnL.SetOnAduioClick(() =>
		{
			BtnEvt_TurnPage(-1);
		});
		mViewObj.BtnR.SetOnAduioClick(() =>
		{
			BtnEvt_TurnPage(1);
		});

		FreshHeroItem(curPage, resetSelect);
	}

	/// <summary>
	/// 刷新英雄信息显示
	/// </summary>
	private void FreshHeroItem(int page, bool resetSelect)
	{
		int itemCount = Mathf.Min(mItemNumOnePage, mHeroList.Count - ((page - 1) * mItemNumOnePage));

		// Always builds the full page of slots so the layout keeps its shape, and fills the unused
		// ones as empty.
		HeroItemList = TAppUtility.Instance.AddViewInstantiate(HeroItemList, mViewObj.Part_WorkSelectHeroItem, mViewObj.RootItem, mItemNumOnePage, true);

		for (int i = 0; i < mItemNumOnePage; i++)
		{
			HeroItemObj tempItem = HeroItemList[i];

			// Index into the whole list, e.g. page 2 and slot 3 give 15 + 3 = 18.
			int tempIndex = (page - 1) * mItemNumOnePage + i;
			if (tempIndex > mHeroList.Count - 1)
			{
				tempItem.BtnFrame.gameObject.SetActive(false);
				tempItem.Empty.SetActive(true);
				tempItem.HeroPos = -1;
				tempItem.Selected.SetActive(false);
				tempItem.IconHead.material = null;
			}
			else
			{
				HeroItem tempData = mHeroList[tempIndex];
				if (tempData != null)
				{
					// The species and current career select the head sprite, background colour and
					// frame shown in the slot.
					CBookCareer tempBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)tempData.MyHero.Species, tempData.GetCurCareer());

					tempItem.BtnFrame.gameObject.SetActive(true);
					tempItem.Empty.SetActive(false);
					tempItem.IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(tempBookCareer.Head);
					tempItem.BgHead.color = tempBookCareer.SpeciesColor.Switch16ToColor();
					tempItem.BtnFrame.BtnImage.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(tempBookCareer.HeadFrame);

					tempItem.TextLevel.text = LangMgr.GetTextFormat("{0}级", tempData.CurLevel);

					// The click handler gets both the slot index, to update that slot's visuals,
					// and the HeroPos, to update the selection set.
					int itemIndex = i;
					int tempPos = mHeroList[tempIndex].HeroPos;
					tempItem.HeroPos = tempPos;
					tempItem.BtnFrame.SetOnClick(() =>
					{
						BtnEvt_HeroItemClick(itemIndex, tempPos);
					});

					// Selected heroes are drawn with the grey material, which is the same look
					// BtnEvt_HeroItemClick sets.
					if (mSelectSet.Contains(tempData.HeroPos))
					{
						tempItem.Selected.SetActive(true);
						tempItem.IconHead.material = tempItem.GreyImageMat;
					}
					else
					{
						tempItem.Selected.SetActive(false);
						tempItem.IconHead.material = null;
					}
				}
			}
		}

		SetItemDisable(DisableHeroList);
	}

	private void FreshSelectNum()
	{
		mViewObj.TextNum.text = LangMgr.GetTextFormat("已选学员:{0}/{1}", mSelectSet.Count, mMaxSelect);
	}

	public void SetItemClickDel(Action<int> clickDel)
	{
		mClickDel = clickDel;
	}

	/// <summary>
	/// Toggles the hero in the selection; adding one when the set already holds mMaxSelect entries
	/// shows a tip and leaves everything unchanged, e.g. a fourth pick when the limit is 3.
	/// </summary>
	void BtnEvt_HeroItemClick(int itemIndex, int posInInventory)
	{
		if (mSelectSet.Contains(posInInventory))
		{
			mSelectSet.Remove(posInInventory);
		}
		else
		{
			if (mSelectSet.Count >= mMaxSelect)
			{
				UIRootMgr.Instance.Window_UpTips.InitTips(LangMgr.GetText("选择数已到上限"), Color.red, true);
				return;
			}
			mSelectSet.Add(posInInventory);
		}

		// Updates only the clicked slot rather than redrawing the page.
		if (itemIndex < mHeroList.Count)
		{
			if (mSelectSet.Contains(posInInventory))
			{
				HeroItemList[itemIndex].Selected.SetActive(true);
				HeroItemList[itemIndex].IconHead.material = HeroItemList[itemIndex].GreyImageMat;
			}
			else
			{
				HeroItemList[itemIndex].Selected.SetActive(false);
				HeroItemList[itemIndex].IconHead.material = null;
			}
		}

		FreshSelectNum();
	}

	/// <summary>
	/// Walks mHeroList, so the result follows the current sort order and not the order of clicks.
	/// </summary>
	public void BtnEvt_StartWork()
	{
		List<int> result = new List<int>();
		for (int i = 0; i < mHeroList.Count; i++)
		{
			if (mSelectSet.Contains(mHeroList[i].HeroPos))
			{
				result.Add(mHeroList[i].HeroPos);
			}
		}

		// When the count is not exactly mMaxSelect, a warning is shown; the method stops only when
		// ShowStatus returns true and otherwise still passes the list on.
		if (result.Count != mMaxSelect)
		{
			if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_REN_SHU_BU_ZU))
			{
				return;
			}
		}

		// The window stays open here; Panel_Work closes it when the start reply arrives.
		mSelectSuccessDel?.Invoke(result);
	}

	public void BtnEvt_Close()
	{
		CloseWindow(CloseActionType.None);
	}

	void BtnEvt_TurnPage(int num)
	{
		curPage += num;
		// Clamping keeps the page in range, e.g. page 2 of 2 plus one stays at 2.
		curPage = Mathf.Clamp(curPage, 1, maxPage);

		mViewObj.BtnL.enabled = (curPage > 1);
		mViewObj.BtnR.enabled = (curPage < maxPage);

		mViewObj.TextPage.text = string.Format("{0}/{1}", curPage, maxPage);

		FreshHeroItem(curPage, true);
	}

	void BtnEvt_SortHero()
	{
		// Cycles through the first three SortEnum values by their integer value, 0 → 1 → 2 → 0;
		// SortHero reorders mHeroList in place and returns the label for the button.
		mCurSortEnum = (Panel_HeroInventory.SortEnum)(((int)mCurSortEnum + 1) % 3);
		mViewObj.BtnSort.TextBtn.text = Panel_HeroInventory.SortHero(mHeroList, mCurSortEnum);
		// The selection is kept because mSelectSet stores HeroPos values, which do not change when
		// the list is reordered.
		FreshHeroItem(curPage, true);
	}
	#endregion
}
