/*
 * Shows another race participant's lineup in a popup: a row of hero slots plus the player's name
 * and medal. OpenWindow binds the view references once, opens the window, then Init fills each
 * slot from the RaceOtherPlayer's CareerBookList and the maxNum it was given. Each slot is a
 * Part_HeroCupRaceItem that is put into one of three states (hero, empty or locked) by toggling
 * its Empty, Frame and Lock objects. Both the mask and the close button close the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_RaceOtherPlayer : WindowBase
{
	public class Part_HeroCupRaceItem : SmallViewObj
	{
		public Image Frame;

		public Image BgHead;

		public Image IconHead;

		public GameObject Empty;

		public GameObject Lock;

		public override void Init(UIViewBase view)
		{
			// Child references are bound only while View is still unset, so a reused slot that is
			// initialised again keeps its existing bindings.
			if (!(View != null))
			{
				base.Init(view);
				Frame = view.GetCommon<Image>("Frame");
				BgHead = view.GetCommon<Image>("BgHead");
				IconHead = view.GetCommon<Image>("IconHead");
				Empty = view.GetCommon<GameObject>("Empty");
				Lock = view.GetCommon<GameObject>("Lock");
			}
		}

		public void InitItem(int idx)
		{
			Empty.gameObject.SetActive(value: false);
			Frame.gameObject.SetActive(value: true);
			Lock.SetActive(value: false);
			// The record is looked up by idx. When none is found, the frame stays visible but its
			// sprites and background color keep their previous values.
			CBookCareer cBookCareerByIdxNoCopy = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy(idx);
			if (cBookCareerByIdxNoCopy != null)
			{
				Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(cBookCareerByIdxNoCopy.HeadFrame);
				BgHead.color = TUtility.Switch16ToColor(cBookCareerByIdxNoCopy.SpeciesColor);
				IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(cBookCareerByIdxNoCopy.Head);
			}
		}

		public void InitNull()
		{
			Empty.gameObject.SetActive(value: true);
			Frame.gameObject.SetActive(value: false);
			Lock.SetActive(value: false);
		}

		public void InitLock()
		{
			Empty.gameObject.SetActive(value: false);
			Frame.gameObject.SetActive(value: false);
			Lock.SetActive(value: true);
		}
	}

	public class ViewObj
	{
		public Button BtnMask;

		public GameObject Part_HeroCupRaceItem;

		public Text TextName;

		public Image IconMedal;

		public Text TextTitle;

		public Transform RootItem;

		public Text TextTitle_ZhenRong;

		public Button BtnClose;

		public ViewObj(UIViewBase view)
		{
			if (!(BtnMask != null))
			{
				BtnMask = view.GetCommon<Button>("BtnMask");
				Part_HeroCupRaceItem = view.GetCommon<GameObject>("Part_HeroCupRaceItem");
				TextName = view.GetCommon<Text>("TextName");
				IconMedal = view.GetCommon<Image>("IconMedal");
				TextTitle = view.GetCommon<Text>("TextTitle");
				TextTitle_ZhenRong = view.GetCommon<Text>("TextTitle_ZhenRong");
				RootItem = view.GetCommon<Transform>("RootItem");
				BtnClose = view.GetCommon<Button>("BtnClose");
			}
		}
	}

	private ViewObj mViewObj;

	private List<Part_HeroCupRaceItem> mItemObjList;

	/// <summary>
	/// Number of slot objects requested from AddViewInstantiate. It does not depend on the maxNum
	/// passed to OpenWindow.
	/// </summary>
	private int mMaxNum = 8;

	public void OpenWindow(RaceOtherPlayer raceOtherPlayer, int maxNum)
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}
		OpenWin();
		Init(raceOtherPlayer, maxNum);
	}

	public override void FreshConstText()
	{
		mViewObj.TextTitle.text = LangMgr.GetText("出战信息");
		mViewObj.TextTitle_ZhenRong.text = LangMgr.GetText("已出战阵容");
		base.FreshConstText();
	}

	private void Init(RaceOtherPlayer RaceOtherPlayer, int maxNum)
	{
		if (mItemObjList == null)
		{
			mItemObjList = new List<Part_HeroCupRaceItem>();
		}
		// Reuses or creates slot objects under RootItem for mMaxNum entries, and the returned list
		// replaces the field.
		mItemObjList = TAppUtility.Instance.AddViewInstantiate(mItemObjList, mViewObj.Part_HeroCupRaceItem, mViewObj.RootItem, mMaxNum, setActive: true);
		for (int i = 0; i < mItemObjList.Count; i++)
		{
			// Slots fill in order: hero entries first, then empty slots up to maxNum, then locked
			// ones. For example, 3 entries and maxNum 5 across 8 slots give heroes at 0–2, empty
			// at 3–4 and locked at 5–7. Entries beyond the slot count are not shown.
			if (i < RaceOtherPlayer.CareerBookList.Count)
			{
				mItemObjList[i].InitItem(RaceOtherPlayer.CareerBookList[i]);
			}
			else if (i < maxNum)
			{
				mItemObjList[i].InitNull();
			}
			else
			{
				mItemObjList[i].InitLock();
			}
		}
		mViewObj.TextName.text = RaceOtherPlayer.Name;
		mViewObj.IconMedal.sprite = CMedal.GetMedalSprite(RaceOtherPlayer.TitleIconIdx);
		UIExtend.SetOnClick(mViewObj.BtnMask, delegate
		{
			CloseWindow(CloseActionType.None);
		});
		UIExtend.SetOnAduioClick(mViewObj.BtnClose, delegate
		{
			CloseWindow(CloseActionType.None);
		});
	}
}
