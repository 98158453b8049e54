/*
 * Shows a hero inventory as a grid of fixed-size pages, 15 slots per page, built from a hero list
 * the caller passes to OpenPanel or later to InitHeros. InitHeros sorts that list in place by the
 * current sort mode, works out the page count, and FreshHeroItem fills the slot views. Each filled
 * slot's click, double-click, long-press and drag is bound to a private handler that forwards the
 * hero's inventory position to a delegate the owner registers through the SetItem*Del methods.
 * Greyed positions are stored in DisableHeroList and applied again after every refresh. OpenPanel
 * must run first, because it creates mViewObj, which the other methods use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Panel_HeroInventory : SubPanel
{
    /// <summary>
    /// Slot views for the current page, indexed by slot; each slot's HeroPos holds its hero's
    /// inventory position, or -1 when the slot is empty.
    /// </summary>
    public List<HeroItemObj> HeroItemList = new List<HeroItemObj>();
    private ViewObj mViewObj;

    /// <summary>
    /// Holds the caller's list by reference, so sorting here reorders the caller's list too.
    /// </summary>
    private List<HeroItem> mHeroList = new List<HeroItem>();
    private int mItemNumOnePage = 15;
    /// <summary>
    /// Slot index on the current page, not an index into mHeroList.
    /// </summary>
    private int mCurSelectIndex;
    public DragCursorItem DragHeroItem;

    private System.Action<int> mClickDel;
    private System.Action<int, int> mDoubleClickDel;
    private System.Action<int, int> mDragBeginDel;
    private System.Action mDragEndDel;
    private System.Action<int> mLongPressDel;
    private System.Action mLongPressEndDel;

    private SortEnum mCurSortEnum;

    /// <summary>
    /// Holds inventory positions (HeroPos values), not slot indices.
    /// </summary>
    public List<int> DisableHeroList = new List<int>();
    public List<int> EquipedHeroList = new List<int>();
    public List<int> DisabledHeroList = new List<int>();

    public enum SortEnum
    {
        Level,
        Career,
        Species
    }

    private int curPage = 1;
    private int maxPage = 1;

    /// <summary>
    /// The view wrapper and drag cursor are created only on the first call. Every call resets the
    /// panel to page 1 and Level sort, then selects the first hero.
    /// </summary>
    public void OpenPanel(List<HeroItem> heroList)
    {
        OpenPanel();

        if (mViewObj == null)
        {
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        }

        if (DragHeroItem == null)
        {
            DragHeroItem = mViewObj.DragItem.CheckAddComponent<DragCursorItem>();
            DragHeroItem.Init();
        }

        curPage = 1;

        mCurSortEnum = SortEnum.Level;

        mViewObj.BtnSort.SetOnAduioClick(BtnEvt_SortHero);

        InitHeros(heroList, true);
    }

    /// <summary>
    /// Matches slots by HeroPos. Empty slots (HeroPos -1) never match, so SetDisable(false) runs on
    /// them.
    /// </summary>
    public void SetItemDisable(List<int> heroPosList)
    {
        for(int i = 0; i < HeroItemList.Count; i++)
        {
            if(HeroItemList[i].HeroPos >= 0 && heroPosList.Contains(HeroItemList[i].HeroPos))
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
    /// Equipped and disabled heroes are both greyed; the union is kept in DisableHeroList so a
    /// page turn greys them again.
    /// </summary>
    public void SetItemStatus(List<int> equipedList, List<int> disabledList = null)
    {
        // Building a new list means AddRange does not grow the caller's equipedList.
        DisableHeroList = new List<int>(equipedList);
        if (disabledList != null)
        {
            DisableHeroList.AddRange(disabledList);
        }
        SetItemDisable(DisableHeroList);
    }

    public void InitHeros(List<HeroItem> heroList, bool resetSelect = false)
    {
        mViewObj.TextTitle.text = LangMgr.GetText("背包容量");
        // Shows the hero count against the fixed inventory capacity constant.
        mViewObj.TextCapacity.text = LangMgr.GetTextFormat("{0}/{1}", heroList.Count, GameConstUtils.max_hero_inventory_capacity);

        mHeroList = heroList;
        // Sorting comes before paging, so page boundaries follow the chosen order. The returned
        // label names the active mode on the sort button.
        mViewObj.BtnSort.TextBtn.text = SortHero(mHeroList, mCurSortEnum);

        // 处理分页
        maxPage = Mathf.Max(1, (mHeroList.Count + mItemNumOnePage - 1) / mItemNumOnePage);
        // maxPage is a ceiling division with a floor of 1. For example, 31 heroes give (31+14)/15
        // = 3 pages, and 0 heroes give 1. Clamping curPage keeps the current page in range when
        // the list has shrunk.
        curPage = Mathf.Min(curPage, maxPage);
        mViewObj.TextPage.text = string.Format("{0}/{1}", curPage, maxPage);
        // Turning off a Button's enabled flag stops it from responding at the first or last page.
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;
        mViewObj.BtnL.SetOnAduioClick(()=> { BtnEvt_TurnPage(-1); });
        mViewObj.BtnR.SetOnAduioClick(()=> { BtnEvt_TurnPage(1); });

        FreshHeroItem(curPage, resetSelect);
    }

    /// <summary>
    /// Refreshes all slot views for the given page, then restores or resets the selection and
    /// reapplies the grey state.
    /// </summary>
    private void FreshHeroItem(int page, bool resetSelect)
    {
        // Counts the heroes on this page. For example, 31 heroes on page 3 give Min(15, 31-30) =
        // 1. An empty list on page 1 gives 0, which hides the selection highlight.
        int itemNum = Mathf.Min(mItemNumOnePage, mHeroList.Count - (page - 1) * mItemNumOnePage);

        // Gets mItemNumOnePage slot views built from the Part_HeroInvenItem template under
        // RootItem, passing the current list in.
        HeroItemList = TAppUtility.Instance.AddViewInstantiate<HeroItemObj>(HeroItemList, mViewObj.Part_HeroInvenItem, mViewObj.RootItem, mItemNumOnePage, true);
        for (int i = 0; i < mItemNumOnePage; i++)
        {
            HeroItemObj item = HeroItemList[i];
            // Maps the slot to a list index. For example, page 2, slot 3 gives 15+3 = 18.
            int itemIndex = (page - 1) * mItemNumOnePage + i;
            // 空位置
            if (itemIndex > mHeroList.Count - 1)
            {
                // A slot past the end of the list shows the empty placeholder. HeroPos -1 keeps it
                // out of the disable matching.
                item.Disable.SetActive(false);
                item.BtnFrame.gameObject.SetActive(false);
                item.Empty.SetActive(true);
                item.HeroPos = -1;
            }
            else
            {
                HeroItem curHeroCard = mHeroList[itemIndex];
                if(curHeroCard == null)
                {
                    continue;
                }
                // Looks up the career record by species and current career. When none is found,
                // the position is logged and the slot keeps whatever it showed before.
                CBookCareer cBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)curHeroCard.MyHero.Species, curHeroCard.GetCurCareer());
                if (cBookCareer == null)
                {
                    TDebug.LogFormat("pos:{0}", curHeroCard.HeroPos);
                    continue;
                }
                item.BtnFrame.gameObject.SetActive(true);
                item.Disable.SetActive(false);
                item.Empty.SetActive(false);
                item.IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(cBookCareer.Head);
                item.BgHead.color = TUtility.Switch16ToColor(cBookCareer.SpeciesColor);
                item.BtnFrame.BtnImage.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(cBookCareer.HeadFrame);
                item.TextLevel.text = LangMgr.GetTextFormat("{0}级", curHeroCard.CurLevel);
                // These per-iteration copies give each closure its own slot index and position.
                // Capturing i directly would not work, because a C# for-loop shares one variable
                // across iterations.
                int itemIndexCopy = i;
                int heroPosCopy = mHeroList[itemIndex].HeroPos;
                item.HeroPos = heroPosCopy;
                item.BtnFrame.SetOnClick(() =>
                {
                    BtnEvt_HeroItemClick(itemIndexCopy, heroPosCopy);
                });
                item.BtnFrame.SetOnDoubleClick(() =>
                {
                    BtnEvt_HeroItemDoubleClick(itemIndexCopy, heroPosCopy);
                });
                item.BtnFrame.SetOnLongPress(()=> {
                    LongPress(heroPosCopy);
                }, LongPressEnd);

                item.BtnFrame.SetOnDragItem(() =>
                {
                    BeginDrag(itemIndexCopy, heroPosCopy);
                }, EndDrag);

                // Clears any old badge first, because slot views are reused across pages and
                // sorts. A badge is added again only for a hero that passes the
                // feed/transfer/train check.
                BadgeTips.SetBadgeViewFalse(item.BtnFrame.transform);
                if (curHeroCard.IsCanFeedOrTransferOrTrain(false))
                {
                    BadgeTips.SetBadgeView(item.BtnFrame.transform, 48, 35);
                }
            }
        }

        if (itemNum > 0)
        {
            if (resetSelect == true)
            {
                // With resetSelect, slot 0 is selected, which is the first hero on the page.
                HeroItem curHero = mHeroList[(page - 1) * mItemNumOnePage];
                int heroPos = mHeroList[(page - 1) * mItemNumOnePage].HeroPos;
                BtnEvt_HeroItemClick(0, heroPos);
            }
            else
            {
                // Keeps the previous slot but clamps it to the last filled slot. For example, if
                // slot 7 was selected and the page now holds 4 heroes, slot 3 is selected.
                mCurSelectIndex = Mathf.Min(mCurSelectIndex, itemNum - 1);
                int heroItemIndex = (page - 1) * mItemNumOnePage + mCurSelectIndex;
                if (heroItemIndex < mHeroList.Count)
                {
                    HeroItem curHero = mHeroList[heroItemIndex];

                    int heroPos = mHeroList[heroItemIndex].HeroPos;
                    BtnEvt_HeroItemClick(mCurSelectIndex, heroPos);
                }
            }
        }
        else
        {
            // With no heroes on the page, the highlight is hidden instead of left on a stale slot.
            mViewObj.Selected.gameObject.SetActive(false);
        }

        // Needed because refilling the slots above cleared their Disable state.
        SetItemDisable(DisableHeroList);
    }

    /// <summary>
    /// Stores the owner's callbacks. Any delegate left null makes its event do nothing.
    /// </summary>
    public void SetItemLongPressDel(System.Action<int> longPressDel, System.Action longPressEndDel = null)
    {
        mLongPressDel = longPressDel;
        mLongPressEndDel = longPressEndDel;
    }
    public void SetItemClickDel(System.Action<int> clickDel)
    {
        mClickDel = clickDel;
    }

    public void SetItemDoubleClickDel(System.Action<int, int> doubleClickDel)
    {
        mDoubleClickDel = doubleClickDel;
    }

    public void SetItemDragBeginDel(System.Action<int, int> dragBeginDel)
    {
        mDragBeginDel = dragBeginDel;
    }

    public void SetItemDragEndDel(System.Action dragEndDel)
    {
        mDragEndDel = dragEndDel;
    }

    /// <summary>
    /// The highlight only moves when a click delegate is registered. Selected is reparented under
    /// the slot and its anchored position is zeroed so it sits centred on that slot, and then the
    /// hero's inventory position is reported.
    /// </summary>
    private void BtnEvt_HeroItemClick(int itemIndex, int posInInventory)
    {
        if (mClickDel != null)
        {
            mCurSelectIndex = itemIndex;
            if (itemIndex < HeroItemList.Count)
            {
                mViewObj.Selected.transform.SetParent(HeroItemList[itemIndex].View.transform);
                mViewObj.Selected.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                mViewObj.Selected.gameObject.SetActive(true);
            }
            mClickDel(posInInventory);
        }
    }

    private void BtnEvt_HeroItemDoubleClick(int itemIndex, int posInInventory)
    {
        if (mDoubleClickDel != null)
        {
            mDoubleClickDel(itemIndex, posInInventory);
        }
    }

    private void BeginDrag(int itemIndex, int posInInventory)
    {
        if (mDragBeginDel != null)
        {
            mDragBeginDel(itemIndex, posInInventory);
        }
    }

    private void EndDrag()
    {
        if (mDragEndDel != null)
        {
            mDragEndDel();
        }
    }

    private void LongPress(int posInInventory)
    {
        if (mLongPressDel != null)
        {
            mLongPressDel(posInInventory);
        }
    }
    private void LongPressEnd()
    {
        if (mLongPressEndDel != null)
        {
            mLongPressEndDel();
        }
    }

    public override void ClosePanel()
    {
        base.ClosePanel();
    }

    /// <summary>
    /// Clamping to 1..maxPage keeps repeated clicks at either end from leaving the valid range.
    /// After turning, the page's first hero is selected.
    /// </summary>
    private void BtnEvt_TurnPage(int num)
    {
        curPage += num;
        curPage = Mathf.Clamp(curPage, 1, maxPage);
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;
        mViewObj.TextPage.text = string.Format("{0}/{1}", curPage, maxPage);

        FreshHeroItem(curPage, true);
    }

    private void BtnEvt_SortHero()
    {
        // Cycles Level, Career, Species, then back to Level, using modulo 3 over the three enum
        // members.
        mCurSortEnum = (SortEnum)(((int)mCurSortEnum + 1) % 3);
        mViewObj.BtnSort.TextBtn.text = SortHero(mHeroList, mCurSortEnum);
        // Stays on the current page, which now shows the heroes that sort into those positions.
        FreshHeroItem(curPage, true);
    }

    /// <summary>
    /// Each comparison is created on first use and then kept in a static field shared by all
    /// panels.
    /// </summary>
    private static Comparison<HeroItem> mLevelComparison;
    private static Comparison<HeroItem> mCareerComparison;
    private static Comparison<HeroItem> mSpeciesComparison;

    /// <summary>
    /// Sorts in place in descending order, because each comparer compares y to x. For example,
    /// levels 3, 7, 5 become 7, 5, 3. List.Sort is not stable, so heroes with equal keys may change
    /// order. Returns the mode's label text.
    /// </summary>
    public static string SortHero(List<HeroItem> heroList, SortEnum sortType)
    {
        if (sortType == SortEnum.Level)
        {
            if (mLevelComparison == null)
            {
                mLevelComparison = (x, y) => { return y.CurLevel.CompareTo(x.CurLevel); };
            }
            heroList.Sort(mLevelComparison);
            return LangMgr.GetText("等级");
        }
        else if (sortType == SortEnum.Career)
        {
            if (mCareerComparison == null)
            {
                mCareerComparison = (x, y) => { return y.GetCurCareer().CompareTo(x.GetCurCareer()); };
            }
            heroList.Sort(mCareerComparison);
            return LangMgr.GetText("职业");
        }
        else if(sortType == SortEnum.Species)
        {
            if (mSpeciesComparison == null)
            {
                mSpeciesComparison = (x, y) => { return y.MyHero.Species.CompareTo(x.MyHero.Species); };
            }
            heroList.Sort(mSpeciesComparison);
            return LangMgr.GetText("种族");
        }
        return "Unknown";
    }

    /// <summary>
    /// One inventory slot: its button, head images, level text, empty and disabled overlays, and
    /// the hero position it shows.
    /// </summary>
    public class HeroItemObj : SmallViewObj
    {
        public TriggerButton BtnFrame;
        public Image BgHead;
        public Image IconHead;
        public Text TextLevel;
        public GameObject Empty;
        public GameObject Disable;
        public Material GreyImageMat;

        public int HeroPos;

        /// <summary>
        /// Returns early when View is already set, so a reused slot is not bound twice.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            TextLevel = view.GetCommon<Text>("TextLevel");
            Empty = view.GetCommon<GameObject>("Empty");
            Disable = view.GetCommon<GameObject>("Disable");
            GreyImageMat = view.GetCommon<Material>("GreyImageMat");
        }

        /// <summary>
        /// Disabling stops the button, shows the overlay, hides the empty placeholder and swaps the
        /// icon to the grey material. Enabling clears the icon material back to the default but
        /// leaves Empty as it is.
        /// </summary>
        public void SetDisable(bool disable)
        {
            BtnFrame.Enabled = !disable;
            Disable.SetActive(disable);
            if (disable)
            {
                Empty.SetActive(false);
                IconHead.material = GreyImageMat;
            }
            else
            {
                IconHead.material = null;
            }
        }
    }

    /// <summary>
    /// Holds references to the panel's named child components, looked up once by name from the
    /// UIViewBase.
    /// </summary>
    public class ViewObj
    {
        public Text TextTitle;
        public Text TextCapacity;

        public Transform RootItem;

        public Text TextPage;
        public Button BtnL;
        public Button BtnR;

        public TextButton BtnSort;

        public Transform Selected;
        public GameObject DragItem;

        public GameObject Part_HeroInvenItem;

        public ViewObj(UIViewBase view)
        {
            if (TextTitle != null)
            {
                return;
            }
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextCapacity = view.GetCommon<Text>("TextCapacity");

            RootItem = view.GetCommon<Transform>("RootItem");

            TextPage = view.GetCommon<Text>("TextPage");
            BtnL = view.GetCommon<Button>("BtnL");
            BtnR = view.GetCommon<Button>("BtnR");

            BtnSort = view.GetCommon<TextButton>("BtnSort");

            Selected = view.GetCommon<Transform>("Selected");
            DragItem = view.GetCommon<GameObject>("DragItem");

            Part_HeroInvenItem = view.GetCommon<GameObject>("Part_HeroInvenItem");
        }
    }
}
