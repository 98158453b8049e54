/*
 * Displays a race points leaderboard in a popup, one row per entry. OpenWindow binds the view
 * references once, opens the window and wires the close and mask buttons. One of the two Init
 * overloads must then be called to fill the rows, since both read mViewObj. One overload takes
 * plain win/loss entries and highlights the caller's own row; the other takes entries with a grade
 * change and shows an up, flat or down mark plus a champion-race marker. Both size the row list to
 * the input count and show TextNull instead when the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_RaceRank : WindowBase
{
	public class RankItemObj : SmallViewObj
	{
		public Text TextName;

		public Text TextWinLose;

		public Text TextPoint;

		public Text TextRank;

		public GameObject MarkEnterChampion;

		public Text TextGradeChange;

		public Image Bg;

		public Image IconMedal;

		public override void Init(UIViewBase view)
		{
			if (!(View != null))
			{
				base.Init(view);
				TextName = view.GetCommon<Text>("TextName");
				TextWinLose = view.GetCommon<Text>("TextWinLose");
				TextPoint = view.GetCommon<Text>("TextPoint");
				TextRank = view.GetCommon<Text>("TextRank");
				MarkEnterChampion = view.GetCommon<GameObject>("MarkEnterChampion");
				TextGradeChange = view.GetCommon<Text>("TextGradeChange");
				Bg = view.GetCommon<Image>("Bg");
				IconMedal = view.GetCommon<Image>("IconMedal");
			}
		}

		/// <summary>
		/// Used for the plain ranking. The caller's own row gets a green background and shows the
		/// local player's current medal rather than the one stored in the entry.
		/// </summary>
		public void InitItem(RankPlayerItemWinFailNum playerItem, bool isSelfRank)
		{
			Bg.color = (isSelfRank ? new Color(0.33333334f, 199f / 255f, 86f / 255f) : Color.white);
			TextName.text = playerItem.Name;
			TextWinLose.text = $"{playerItem.WinNum}/{playerItem.FailNum}";
			TextPoint.text = playerItem.Num.ToString();
			// Rank is zero-based in the data, so Rank 0 displays as "1".
			TextRank.text = (playerItem.Rank + 1).ToString();
			// Rows are reused across both overloads, so this one explicitly hides the champion
			// marker and grade-change text that the other overload turns on.
			MarkEnterChampion.SetActive(value: false);
			TextGradeChange.gameObject.SetActive(value: false);
			int titleIconIdx = isSelfRank ? PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx : playerItem.TitleIconIdx;
			IconMedal.overrideSprite = CMedal.GetMedalSprite(titleIconIdx);
		}

		/// <summary>
		/// Used for the grade-change ranking. There is no self highlight, and the background is
		/// reset to white in case the row was tinted earlier.
		/// </summary>
		public void InitItem(RaceRankItemWithGradeRise playerItem)
		{
			Bg.color = Color.white;
			TextName.text = playerItem.Name;
			TextWinLose.text = $"{playerItem.WinNum}/{playerItem.FailNum}";
			TextPoint.text = playerItem.Num.ToString();
			TextRank.text = (playerItem.Rank + 1).ToString();
			MarkEnterChampion.SetActive(playerItem.RiseToChampionRace);
			TextGradeChange.gameObject.SetActive(value: true);
			IconMedal.overrideSprite = CMedal.GetMedalSprite(playerItem.TitleIconIdx);
			// State -1 shows a red down arrow, 0 a black dash, and any other value (for example 1)
			// a green up arrow.
			if (playerItem.State == -1)
			{
				TextGradeChange.text = "↓";
				TextGradeChange.color = Color.red;
			}
			else if (playerItem.State == 0)
			{
				TextGradeChange.text = "-";
				TextGradeChange.color = Color.black;
			}
			else
			{
				TextGradeChange.text = "↑";
				TextGradeChange.color = Color.green;
			}
		}
	}

	public class ViewObj
	{
		public Button BtnMask;

		public GameObject Part_ItemRacePointRank;

		public Text TextTitle;

		public Text TextTitle_Name;

		public Text TextTitle_WinLose;

		public Text TextTitle_Point;

		public Text TextTitle_Rank;

		public Transform RootItem;

		public ScrollRect ScrollView;

		public Text TextNull;

		public Button BtnClose;

		public ViewObj(UIViewBase view)
		{
			BtnMask = view.GetCommon<Button>("BtnMask");
			BtnClose = view.GetCommon<Button>("BtnClose");
			Part_ItemRacePointRank = view.GetCommon<GameObject>("Part_ItemRacePointRank");
			TextTitle = view.GetCommon<Text>("TextTitle");
			TextTitle_Name = view.GetCommon<Text>("TextTitle_Name");
			TextTitle_WinLose = view.GetCommon<Text>("TextTitle_WinLose");
			TextTitle_Point = view.GetCommon<Text>("TextTitle_Point");
			TextTitle_Rank = view.GetCommon<Text>("TextTitle_Rank");
			RootItem = view.GetCommon<Transform>("RootItem");
			ScrollView = view.GetCommon<ScrollRect>("ScrollView");
			TextNull = view.GetCommon<Text>("TextNull");
		}
	}

	private ViewObj mViewObj;

	private List<RankItemObj> mRankItemList;

	public void OpenWindow()
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}
		OpenWin();
		UIExtend.SetOnAduioClick(mViewObj.BtnClose, delegate
		{
			CloseWindow(CloseActionType.None);
		});
		UIExtend.SetOnClick(mViewObj.BtnMask, delegate
		{
			CloseWindow(CloseActionType.None);
		});
	}

	public override void FreshConstText()
	{
		base.FreshConstText();
		mViewObj.TextNull.text = LangMgr.GetText("暂无人入榜");
		mViewObj.TextTitle.text = LangMgr.GetText("积分排行");
		mViewObj.TextTitle_Name.text = LangMgr.GetText("玩家名称");
		mViewObj.TextTitle_Point.text = LangMgr.GetText("积分");
		mViewObj.TextTitle_Rank.text = LangMgr.GetText("排名");
		mViewObj.TextTitle_WinLose.text = LangMgr.GetText("胜/负");
	}

	/// <summary>
	/// selfRank is compared against list indexes, so it must be the zero-based position in
	/// rankList. A value outside 0..Count-1 highlights no row.
	/// </summary>
	public void Init(List<RankPlayerItemWinFailNum> rankList, int selfRank, bool isScrollWindow = false)
	{
		// Scrolls back to the top on every refresh; when isScrollWindow is false, dragging is
		// disabled.
		mViewObj.ScrollView.normalizedPosition = Vector2.one;
		mViewObj.ScrollView.enabled = isScrollWindow;
		if (mRankItemList == null)
		{
			mRankItemList = new List<RankItemObj>();
		}
		// Asks for rankList.Count row objects under RootItem, and the returned list replaces the
		// field.
		mRankItemList = TAppUtility.Instance.AddViewInstantiate(mRankItemList, mViewObj.Part_ItemRacePointRank, mViewObj.RootItem, rankList.Count, setActive: true);
		// With an empty list, only the "no entries" text is shown and the loop is skipped.
		if (rankList.Count <= 0)
		{
			mViewObj.TextNull.gameObject.SetActive(value: true);
			return;
		}
		mViewObj.TextNull.gameObject.SetActive(value: false);
		for (int i = 0; i < rankList.Count; i++)
		{
			mRankItemList[i].InitItem(rankList[i], i == selfRank);
		}
	}

	/// <summary>
	/// Same flow as the other overload, but rows carry grade-change state and no row is
	/// highlighted.
	/// </summary>
	public void Init(List<RaceRankItemWithGradeRise> rankList, bool isScrollWindow = false)
	{
		mViewObj.ScrollView.normalizedPosition = Vector2.one;
		mViewObj.ScrollView.enabled = isScrollWindow;
		if (mRankItemList == null)
		{
			mRankItemList = new List<RankItemObj>();
		}
		mRankItemList = TAppUtility.Instance.AddViewInstantiate(mRankItemList, mViewObj.Part_ItemRacePointRank, mViewObj.RootItem, rankList.Count, setActive: true);
		if (rankList.Count <= 0)
		{
			mViewObj.TextNull.gameObject.SetActive(value: true);
			return;
		}
		mViewObj.TextNull.gameObject.SetActive(value: false);
		for (int i = 0; i < rankList.Count; i++)
		{
			mRankItemList[i].InitItem(rankList[i]);
		}
	}
}
