/*
 * Shows the event-book collection as a recycling scroll list. Each entry shows either its picture
 * or a placeholder, depending on whether the player has unlocked it. The full book list and the
 * unlocked ids are loaded together, the unlock progress is shown as a count, and the scroller then
 * asks FreshScrollItem to build each visible row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_EventBook : WindowBase
{
	public class ViewObj
	{
		public GameObject Part_ItemEventBook;
		public UIScrollerLine Scroller;
        public Text TextUnlockNum;

        public ViewObj(UIViewBase view)
        {
            if (Part_ItemEventBook != null) { return; }
            Part_ItemEventBook = view.GetCommon<GameObject>("Part_ItemEventBook");
            Scroller = view.GetCommon<UIScrollerLine>("Scroller");
            TextUnlockNum = view.GetCommon<Text>("TextUnlockNum");
        }
	}

	/// <summary>
	/// One row of the list. Init binds its parts only on first use, so a recycled row keeps its
	/// existing bindings.
	/// </summary>
	public class BookEventObj : ItemIndexLineObj
	{
		public Text TextSort;
		public Image Pic;
        public GameObject Bg;
		public GameObject Null;

        public BookEventObj()
        {

        }

		public override void Init(UIViewBase view)
		{
			if (View != null) { return; }
			base.Init(view);
			TextSort = view.GetCommon<Text>("TextSort");
			Pic = view.GetCommon<Image>("Pic");
            Bg = view.GetCommon<GameObject>("Bg");
			Null = view.GetCommon<GameObject>("Null");
		}

		/// <summary>
		/// Unlocked entry: shows the background and the picture, and hides the placeholder.
		/// </summary>
		public void InitItem(CBookEvent bookEvent, Color nameColor, Sprite sprite)
		{
			TextSort.text = string.Format("No.{0} {1}", bookEvent.Sort, bookEvent.Name);
			TextSort.color = nameColor;
            Bg.SetActive(true);
            Null.SetActive(false);
            Pic.overrideSprite = sprite;
        }

        /// <summary>
        /// Locked entry: keeps the number and name visible but hides the background in favour of
        /// the placeholder.
        /// </summary>
        public void InitNull(CBookEvent bookEvent, Color nameColor)
        {
            TextSort.text = string.Format("No.{0} {1}", bookEvent.Sort, bookEvent.Name);
            TextSort.color = nameColor;
            Bg.SetActive(false);
            Null.SetActive(true);
        }
	}

	ViewObj mViewObj;

	/// <summary>
	/// Maps a list index to the row object that last displayed it; refreshing an index overwrites
	/// the earlier entry.
	/// </summary>
	Dictionary<int, BookEventObj> mBookEventObjDic = new Dictionary<int, BookEventObj>();
	List<CBookEvent> mBookEventList = new List<CBookEvent>();
	List<int> mOwnBookEventList = new List<int>();
	Dictionary<int, Texture> mBookPicDic = new Dictionary<int, Texture>();

    Color disableColor = new Color(74 / 255f, 48 / 255f, 16 / 255f);
	Color enableColor = new Color(115 / 255f, 56 / 255f, 8 / 255f);

	public Window_EventBook()
	{

	}

	#region Open

	public void OpenWindow()
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}
        OpenWin();

		InitEvevtBook();
    }

	/// <summary>
	/// The unlocked ids come back through the out parameter alongside the full list, so progress is
	/// owned count over total. For example, 3 unlocked out of 20 shows 3/20.
	/// </summary>
	void InitEvevtBook()
	{
		mBookEventList = PlayerPrefsBridge.Instance.GetUnlockEventBook(out mOwnBookEventList);
        mViewObj.TextUnlockNum.text = LangMgr.GetTextFormat("解锁进度：{0}/{1}", mOwnBookEventList.Count, mBookEventList.Count);
		Reset();
		mViewObj.Scroller.Init(n => FreshScrollItem(n), mBookEventList.Count);
	}

	/// <summary>
	/// Reuses a row from the scroller's unused queue when there is one, and otherwise makes a new
	/// row from the template. Indexes past the list, and null entries, are ignored.
	/// </summary>
	public void FreshScrollItem(int index)
	{
		if (index >= mBookEventList.Count || mBookEventList[index] == null) { return; }
		BookEventObj bookEventObj;
		if (mViewObj.Scroller._unUsedQueue.Count > 0)
		{
            bookEventObj = (BookEventObj)mViewObj.Scroller._unUsedQueue.Dequeue();
		}
		else
		{
			bookEventObj = new BookEventObj();
            bookEventObj.Init(mViewObj.Scroller.GetNewObj(mViewObj.Scroller._content, mViewObj.Part_ItemEventBook));
		}
        bookEventObj.Scroller = mViewObj.Scroller;
        bookEventObj.Index = index;
        mViewObj.Scroller._itemList.Add(bookEventObj);

        // An entry counts as unlocked when its Idx appears in the owned list.
        if (mOwnBookEventList.Contains(mBookEventList[index].Idx))
        {
            Sprite texture = UIRootMgr.Instance.EventBookAtlas.GetSprite(mBookEventList[index].Pic);
            bookEventObj.InitItem(mBookEventList[index], enableColor, texture);
        }
		else
		{
			bookEventObj.InitNull(mBookEventList[index], disableColor);
		}

		if (!mBookEventObjDic.ContainsKey(index))
		{
			mBookEventObjDic.Add(index, bookEventObj);
		}
		else
		{
			mBookEventObjDic[index] = bookEventObj;
		}
	}

	private void Reset()
	{
		mBookEventObjDic.Clear();
	}

    #endregion
}
