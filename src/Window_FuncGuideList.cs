/*
 * Shows a scrollable list of encyclopedia entries, ordered by their Sort value, where each row
 * opens the guide window for that entry. OpenWindow builds the view wrapper only once, opens the
 * window and then runs Init, so the close handlers and rows are bound again on every open. Rows
 * take one of two backgrounds and text colours by position, and a click opens Window_FuncGuide for
 * the row's id while this list is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_FuncGuideList : WindowBase
{
	/// <summary>
	/// Built on the first OpenWindow and reused after that, so Init can assume it is set.
	/// </summary>
	private Window_FuncGuideList.ViewObj mViewObj;

	private List<Window_FuncGuideList.ContentObj> mContentObjs = new List<Window_FuncGuideList.ContentObj>();

	/// <summary>
	/// Text colour for rows at odd indices, which use the bg_3 background; rows at even indices use
	/// white text.
	/// </summary>
	private Color mTextColor = new Color(0.32156864f, 0.1882353f, 0.03137255f);

	public void OpenWindow()
	{
		if (this.mViewObj == null)
		{
			this.mViewObj = new Window_FuncGuideList.ViewObj(this.mViewBase);
		}
		this.OpenWin();
		this.Init();
	}

	private void Init()
	{
		UIExtend.SetOnAduioClick(this.mViewObj.BtnClose, delegate
		{
			base.CloseWindow(CloseActionType.None);
		});
		UIExtend.SetOnClick(this.mViewObj.BtnMask, delegate
		{
			base.CloseWindow(CloseActionType.None);
		});
		List<CEncyclopedias> cEncyclopediasAllNoCopy = CEncyclopedias.Fetcher.GetCEncyclopediasAllNoCopy(true);
		// List.Sort is not stable, so entries with equal Sort values may come out in any order.
		cEncyclopediasAllNoCopy.Sort((CEncyclopedias x, CEncyclopedias y) => x.Sort.CompareTo(y.Sort));
		if (this.mContentObjs == null)
		{
			this.mContentObjs = new List<Window_FuncGuideList.ContentObj>();
		}
		// The returned list replaces the field, and the loop below indexes it up to the entry
		// count, so it must hold at least that many rows.
		this.mContentObjs = TAppUtility.Instance.AddViewInstantiate<Window_FuncGuideList.ContentObj>(this.mContentObjs, this.mViewObj.Part_ItemFuncGuide, this.mViewObj.Content, cEncyclopediasAllNoCopy.Count, true);
		for (int i = 0; i < cEncyclopediasAllNoCopy.Count; i++)
		{
			this.mContentObjs[i].BtnFunc.TextBtn.text = cEncyclopediasAllNoCopy[i].Name;
			// Shows the 1-based position after sorting, not the Sort value: the third row shows
			// "3".
			this.mContentObjs[i].TextSort.text = (i + 1).ToString();
			// Index 0, 2, 4 use bg_2 with white text; index 1, 3 use bg_3 with mTextColor.
			if (i % 2 == 0)
			{
				this.mContentObjs[i].BtnFunc.image.overrideSprite = this.mViewObj.bg_2;
				this.mContentObjs[i].BtnFunc.TextBtn.color = Color.white;
			}
			else
			{
				this.mContentObjs[i].BtnFunc.image.overrideSprite = this.mViewObj.bg_3;
				this.mContentObjs[i].BtnFunc.TextBtn.color = this.mTextColor;
			}
			// Declared inside the loop body so each click delegate captures its own id; capturing
			// i would give every row the value i has after the loop.
			CEncyclopedias.FuncEnum funcEnum = cEncyclopediasAllNoCopy[i].OnlyId;
			UIExtend.SetOnAduioClick(this.mContentObjs[i].BtnFunc, delegate
			{
				this.BtnEvt_OpenFuncGuide(funcEnum);
			});
		}
	}

	private void BtnEvt_OpenFuncGuide(CEncyclopedias.FuncEnum funcEnum)
	{
		// This window's name goes in the list passed with the open call, and OpenWindow is then
		// called on the returned guide window with the chosen id.
		UIRootMgr.Instance.OpenWindowWithHide<Window_FuncGuide>(WinName.Window_FuncGuide, new WinName[]
		{
			WinName.Window_FuncGuideList
		}).OpenWindow(funcEnum);
	}

	public class ContentObj : SmallViewObj
	{
		public Text TextSort;

		public TextButton BtnFunc;

		public override void Init(UIViewBase view)
		{
			// Rows that are reused skip the lookups because their view is already set.
			if (this.View != null)
			{
				return;
			}
			base.Init(view);
			this.BtnFunc = view.GetCommon<TextButton>("BtnFunc");
			this.TextSort = view.GetCommon<Text>("TextSort");
		}
	}

	public class ViewObj
	{
		public Button BtnMask;

		public GameObject Part_ItemFuncGuide;

		public Button BtnClose;

		public ScrollRect ScrollView;

		public MGridLayoutGroup Content;

		public Sprite bg_2;

		public Sprite bg_3;

		public Sprite bg_4;

		public ViewObj(UIViewBase view)
		{
			if (this.BtnMask != null)
			{
				return;
			}
			this.BtnMask = view.GetCommon<Button>("BtnMask");
			this.Part_ItemFuncGuide = view.GetCommon<GameObject>("Part_ItemFuncGuide");
			this.BtnClose = view.GetCommon<Button>("BtnClose");
			this.ScrollView = view.GetCommon<ScrollRect>("ScrollView");
			this.Content = view.GetCommon<MGridLayoutGroup>("Content");
			this.bg_2 = view.GetCommon<Sprite>("bg_2");
			this.bg_3 = view.GetCommon<Sprite>("bg_3");
			this.bg_4 = view.GetCommon<Sprite>("bg_4");
		}
	}
}
