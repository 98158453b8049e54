/*
 * Draws a paged grid of inventory slots for one item type, 25 per page, and reports the selected
 * entry to the parent Window_Inventorys. InitInventory sorts the list, works out the page count
 * and calls FreshPage, which fills the slot views and selects an entry. The selection calls the
 * parent's InitItemInfo, which drives the detail pane. Page, page count, item list and selected
 * slot are kept in fields, so a refresh after a sale can stay on the current page and selection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Panel_Inventorys : SubPanel
{
    /// <summary>
    /// Slot views reused across pages; FreshPage hands this list to AddViewInstantiate and keeps
    /// the list it returns.
    /// </summary>
    private List<ItemObj> mItemObjList = new List<ItemObj>();

    public class ViewObj
    {
        public Transform RootItem;
        public Text TextPage;
        public Button BtnL;
        public Button BtnR;
        public GameObject Selected;

        public GameObject Part_InvenItem;

        public ViewObj(UIViewBase view)
        {
            RootItem = view.GetCommon<Transform>("RootItem");
            TextPage = view.GetCommon<Text>("TextPage");
            BtnL = view.GetCommon<Button>("BtnL");
            BtnR = view.GetCommon<Button>("BtnR");
            Selected = view.GetCommon<GameObject>("Selected");

            Part_InvenItem = view.GetCommon<GameObject>("Part_InvenItem");
        }
    }

    /// <summary>
    /// One grid slot: frame button, icon, count text, and the empty and lock overlays.
    /// </summary>
    public class ItemObj : SmallViewObj
    {
        public TriggerButton BtnFrame;
        public Image IconItem;
        public Text TextNum;
        public GameObject Empty;
        public GameObject Lock;

        public ItemObj() { }

        public override void Init(UIViewBase view)
        {
            // A slot already bound to a view is not initialised again.
            if (View != null)
            {
                return;
            }

            base.Init(view);
            BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
            IconItem = view.GetCommon<Image>("IconItem");
            TextNum = view.GetCommon<Text>("TextNum");
            Empty = view.GetCommon<GameObject>("Empty");
            Lock = view.GetCommon<GameObject>("Lock");
        }

        /// <summary>
        /// Shows the slot as filled; item must match itemType. A zero count shows no number and
        /// shows the lock overlay, and decorations show the lock until unlocked.
        /// </summary>
        public void InitItem(Window_Inventorys.ItemType itemType, DescObject item)
        {
            BtnFrame.gameObject.SetActive(true);
            Empty.SetActive(false);

            if (itemType == Window_Inventorys.ItemType.Food)
            {
                FoodInfo info = item as FoodInfo;
                TextNum.text = info.CurNum > 0 ? info.CurNum.ToString() : string.Empty;
                Lock.gameObject.SetActive(info.CurNum <= 0);
                BtnFrame.BtnImage.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CFood.GetFrameByQuality(info.CFood.Quality));
                IconItem.sprite = UIRootMgr.Instance.FoodAtlas.GetSprite(info.CFood.Icon);
            }
            else if (itemType == Window_Inventorys.ItemType.Decorate)
            {
                DecorateInfo info = item as DecorateInfo;
                TextNum.text = string.Empty;
                Lock.gameObject.SetActive(!info.IsUnLock);
                BtnFrame.BtnImage.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CFood.GetFrameByQuality(GameConstUtils.quality_decorate));
                IconItem.sprite = UIRootMgr.Instance.FoodAtlas.GetSprite(info.CDecorate.Icon);
            }
            else if (itemType == Window_Inventorys.ItemType.SpellBook)
            {
                SpellBookInfo info = item as SpellBookInfo;
                TextNum.text = info.CurNum > 0 ? info.CurNum.ToString() : string.Empty;
                Lock.gameObject.SetActive(info.CurNum <= 0);
                BtnFrame.BtnImage.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpellBook.GetFrameByQuality(info.CSpellBook.Quality));
                IconItem.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(info.CSpellBook.Icon);
            }
        }

        /// <summary>
        /// Used for slots past the end of the list; hiding the frame button leaves nothing to
        /// click.
        /// </summary>
        public void InitEmpty()
        {
            BtnFrame.gameObject.SetActive(false);
            Empty.SetActive(true);
        }
    }

    private ViewObj mViewObj;

    private Window_Inventorys mFatherWindow;

    public Panel_Inventorys() { }

    public void OpenPanel(Window_Inventorys fatherWindow)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        }

        this.OpenPanel();

        mFatherWindow = fatherWindow;
    }

    /// <summary>
    /// Slot index within the current page, not an index into mItemList.
    /// </summary>
    private int mCurSelectIndex = 0;

    /// <summary>
    /// Owned entries sort before unowned ones, then by config Sort. An owned food with Sort 5 gets
    /// key 5 and an unowned one with Sort 2 gets key 10002. This holds while Sort stays under
    /// 10000. Decorations keep the order they came in.
    /// </summary>
    private void SortItemList(List<DescObject> itemList, Window_Inventorys.ItemType type)
    {
        if (type == Window_Inventorys.ItemType.Food)
        {
            itemList.Sort((x, y) =>
            {
                FoodInfo a = x as FoodInfo;
                FoodInfo b = y as FoodInfo;

                int X = (a.CurNum > 0 ? 0 : 10000) + a.CFood.Sort;
                int Y = (b.CurNum > 0 ? 0 : 10000) + b.CFood.Sort;
                return X.CompareTo(Y);
            });
        }
        else if (type == Window_Inventorys.ItemType.SpellBook)
        {
            itemList.Sort((x, y) =>
            {
                SpellBookInfo a = x as SpellBookInfo;
                SpellBookInfo b = y as SpellBookInfo;

                int X = (a.CurNum > 0 ? 0 : 10000) + a.CSpellBook.Sort;
                int Y = (b.CurNum > 0 ? 0 : 10000) + b.CSpellBook.Sort;
                return X.CompareTo(Y);
            });
        }
    }

    int mItemNumOnePage = 25;
    Window_Inventorys.ItemType mItemType;
    List<DescObject> mItemList = new List<DescObject>();

    /// <summary>
    /// One-based page number, kept between calls so a refresh stays on the same page.
    /// </summary>
    int curPage = 1;
    int maxPage = 1;

    /// <summary>
    /// itemList is sorted in place and kept by reference. With needRest the view returns to page 1
    /// and selects the first item. Without it, the page and the selected slot are kept as far as
    /// the new list allows.
    /// </summary>
    public void InitInventory(List<DescObject> itemList, Window_Inventorys.ItemType itemType, bool needRest)
    {
        mItemType = itemType;
        this.SortItemList(itemList, itemType);
        mItemList = itemList;
        // Ceiling division with a floor of one: 26 items give (26 + 24) / 25 = 2 pages, and 0
        // items give 1.
        maxPage = Mathf.Max(1, (mItemList.Count + mItemNumOnePage - 1) / mItemNumOnePage);

        if (needRest)
        {
            curPage = 1;
        }

        // Clamps after the list shrinks: on page 3 with the list dropping to 50 items, maxPage
        // becomes 2 and the view moves to page 2.
        curPage = Mathf.Min(curPage, maxPage);
        mViewObj.TextPage.text = string.Format("{0}/{1}", curPage, maxPage);
        // Only the Button component is disabled at the ends; BtnEvt_TurnPage clamps the page as
        // well.
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;

        mViewObj.BtnL.SetOnAduioClick(() =>
          {
              this.BtnEvt_TurnPage(-1);
          });

        mViewObj.BtnR.SetOnAduioClick(() =>
                {
                    this.BtnEvt_TurnPage(1);
                });

        FreshPage(curPage, needRest);
    }

    /// <summary>
    /// With resetSelect true the page's first item is selected; with false, mCurSelectIndex is kept
    /// within the page.
    /// </summary>
    private void FreshPage(int page, bool resetSelect = true)
    {
        // Number of items on this page; for example, 30 items on page 2 give min(25, 30 - 25) = 5.
        int totalNum = Mathf.Min(mItemNumOnePage, mItemList.Count - (page - 1) * mItemNumOnePage);
        mItemObjList = TAppUtility.Instance.AddViewInstantiate(mItemObjList, mViewObj.Part_InvenItem, mViewObj.RootItem, mItemNumOnePage, true);

        for (int i = 0; i < mItemObjList.Count; ++i)
        {
            // Slot i on page 2 maps to list index 25 + i.
            int realIdx = (page - 1) * mItemNumOnePage + i;
            ItemObj itemObj = mItemObjList[i];
            if (realIdx > mItemList.Count - 1)
            {
                itemObj.InitEmpty();
            }
            else
            {
                DescObject item = mItemList[realIdx];
                // A null entry leaves the slot as it was last drawn.
                if (item != null)
                {
                    itemObj.InitItem(mItemType, item);
                    // Local copy so each closure keeps its own slot index.
                    int tempIndex = i;
                    itemObj.BtnFrame.SetOnClick(() =>
                    {
                        BtnEvt_SelectItemClick(item, tempIndex);
                    });
                }
            }
        }

        if (totalNum > 0)
        {
            if (resetSelect)
            {
                DescObject item = mItemList[(page - 1) * mItemNumOnePage];
                BtnEvt_SelectItemClick(item, 0);
            }
            else
            {
                // Moves to the last item if the selected slot no longer exists: slot 7 on a page
                // now holding 5 items becomes slot 4.
                mCurSelectIndex = Mathf.Min(totalNum - 1, mCurSelectIndex);
                int realIdx = (page - 1) * mItemNumOnePage + mCurSelectIndex;
                if (realIdx < mItemList.Count)
                {
                    DescObject item = mItemList[realIdx];
                    this.BtnEvt_SelectItemClick(item, mCurSelectIndex);
                }
            }
        }
        else
        {
            // An empty page clears the detail pane and hides the highlight.
            this.BtnEvt_SelectItemClick(null, 0);
        }
    }

    #region Button Evt
    /// <summary>
    /// Moves the single shared Selected highlight under the chosen slot and sets its anchored
    /// position to zero, so it sits at the slot's anchor.
    /// </summary>
    private void BtnEvt_SelectItemClick(DescObject item, int itemIndex)
    {
        mCurSelectIndex = itemIndex;
        mFatherWindow.InitItemInfo(item);
        if (item != null)
        {
            mViewObj.Selected.transform.SetParent(mItemObjList[itemIndex].View.transform);
            mViewObj.Selected.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            mViewObj.Selected.gameObject.SetActive(true);
        }
        else
        {
            mViewObj.Selected.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// FreshPage runs with its default, so turning a page always selects the first item there.
    /// </summary>
    private void BtnEvt_TurnPage(int num)
    {
        curPage += num;
        curPage = Mathf.Clamp(curPage, 1, maxPage);
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;

        mViewObj.TextPage.text = string.Format("{0}/{1}", curPage, maxPage);
        this.FreshPage(curPage);
    }
    #endregion
}
