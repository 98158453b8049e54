/*
 * Ranking window with a group tab (0) and an overall tab (1). Switching tabs uses the list already
 * held by GradeRaceAccessor while the current timestamp is before that list's next-pull time;
 * otherwise it registers a reply handler, sends a pull request and fills the rows when the reply
 * arrives. Both tabs share one pool of row objects under one scroll root, and each fill turns on
 * only the columns its tab uses. FreshConstText sets the localized tab and column labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_GradeRaceRank : WindowBase
{
	private Window_GradeRaceRank.ViewObj mViewObj;

	/// <summary>
	/// Row pool shared by both tabs and resized to the count of whichever list is shown.
	/// </summary>
	private List<Window_GradeRaceRank.RankItemObj> mRankItemList;

	/// <summary>
	/// Lists last read from the accessor; each fill method reads only its own field.
	/// </summary>
	private List<RankPlayerItemWinFailNum> mGroupRankItems = new List<RankPlayerItemWinFailNum>();

	private List<RaceRankItemWithGradeRise> mRceRankItems = new List<RaceRankItemWithGradeRise>();

	public void OpenWindow()
	{
		if (this.mViewObj == null)
		{
			this.mViewObj = new Window_GradeRaceRank.ViewObj(this.mViewBase);
		}
		this.OpenWin();
		this.Init();
	}

	public override void FreshConstText()
	{
		base.FreshConstText();
		this.mViewObj.TBtnTab0.TextBtn.text = LangMgr.GetText("小组排行");
		this.mViewObj.TBtnTab1.TextBtn.text = LangMgr.GetText("总排行");
		this.mViewObj.TextNull.text = LangMgr.GetText("暂无人入榜");
		this.mViewObj.TextTitle.text = LangMgr.GetText("积分排行");
		this.mViewObj.TextTitle_WinNum.text = LangMgr.GetText("胜场");
		this.mViewObj.TextTitle_His.text = LangMgr.GetText("最好名次");
		this.mViewObj.TextTitle_Score.text = LangMgr.GetText("积分");
		this.mViewObj.TextTitle_Win.text = LangMgr.GetText("胜场");
		this.mViewObj.TextTitle_Name.text = LangMgr.GetText("玩家名称");
		this.mViewObj.TextTitle_Point.text = LangMgr.GetText("积分");
		this.mViewObj.TextTitle_Rank.text = LangMgr.GetText("排名");
		this.mViewObj.TextTitle_WinFailEqual.text = LangMgr.GetText("胜/平/负");
		this.mViewObj.TextTitle_WinLose.text = LangMgr.GetText("胜场");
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
		UIExtend.SetOnAduioClick(this.mViewObj.TBtnTab0, delegate
		{
			this.BtnEvt_SwitchTab(0);
		});
		UIExtend.SetOnAduioClick(this.mViewObj.TBtnTab1, delegate
		{
			this.BtnEvt_SwitchTab(1);
		});
		// Each open starts on the group tab.
		this.BtnEvt_SwitchTab(0);
	}

	private void BtnEvt_SwitchTab(int index)
	{
		this.mViewObj.SelectTabBtn(index);
		GradeRaceAccessor gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
		// Title0 and Title1 are the column header sets for the group and overall tabs.
		this.mViewObj.Title0.SetActive(index == 0);
		this.mViewObj.Title1.SetActive(index == 1);
		if (index == 0)
		{
			// A time before NextPullGradeRaceRank means the held list is still used; a time at or
			// past it triggers a new request.
			if (AppTimer.CurTimeStampMsSecond < gradeRaceAccessor.NextPullGradeRaceRank)
			{
				// The cached group list is reloaded from the accessor before it is shown.
				this.mGroupRankItems = gradeRaceAccessor.GradeRacePoinRankList;
				this.InitGroupRankList();
				return;
			}
			// The handler is registered before the request is sent. It reads the list from the
			// accessor, not from the reader, so it depends on the accessor already holding the
			// reply's data.
			base.RegisterNetCodeHandlerSym(SymmetricEnum.PullGradeRaceRank, delegate(System.IO.BinaryReader ios)
			{
				UIRootMgr.Instance.IsLoading = false;
				this.mGroupRankItems = PlayerPrefsBridge.Instance.GradeRaceAccessor.GradeRacePoinRankList;
				this.InitGroupRankList();
			});
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullGradeRaceRank(), true);
			// Rows stay hidden until the reply arrives so the other tab's rows don't show under
			// these headers; the fill method turns the root back on.
			this.mViewObj.RootItem.gameObject.SetActive(false);
			return;
		}
		else
		{
			// Same choice as the group tab, using NextPullRaceRank and the week-rank request.
			if (AppTimer.CurTimeStampMsSecond < gradeRaceAccessor.NextPullRaceRank)
			{
				// Like the group tab, the overall tab reloads the list from the accessor even
				// when cached.
				this.mRceRankItems = gradeRaceAccessor.GetRaceRankList();
				this.InitRaceRankList();
				return;
			}
			base.RegisterNetCodeHandlerSym(SymmetricEnum.PullGradeRaceWeekRank, delegate(System.IO.BinaryReader ios)
			{
				UIRootMgr.Instance.IsLoading = false;
				this.mRceRankItems = PlayerPrefsBridge.Instance.GradeRaceAccessor.GetRaceRankList();
				this.InitRaceRankList();
			});
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullGradeRaceWeekRank(), true);
			this.mViewObj.RootItem.gameObject.SetActive(false);
			return;
		}
	}

	public void InitGroupRankList()
	{
		this.mViewObj.RootItem.gameObject.SetActive(true);
		// Vector2.one scrolls back to the top-left, so a new list always starts at its first row.
		this.mViewObj.ScrollView.normalizedPosition = Vector2.one;
		if (this.mRankItemList == null)
		{
			this.mRankItemList = new List<Window_GradeRaceRank.RankItemObj>();
		}
		// The pool is resized even when the list is empty, and TextNull then replaces the rows.
		this.mRankItemList = TAppUtility.Instance.AddViewInstantiate<Window_GradeRaceRank.RankItemObj>(this.mRankItemList, this.mViewObj.Part_ItemRacePointRank, this.mViewObj.RootItem, this.mGroupRankItems.Count, true);
		if (this.mGroupRankItems.Count <= 0)
		{
			this.mViewObj.TextNull.gameObject.SetActive(true);
			return;
		}
		this.mViewObj.TextNull.gameObject.SetActive(false);
		for (int i = 0; i < this.mGroupRankItems.Count; i++)
		{
			// Win/equal/fail counts come from a dictionary keyed by player Idx rather than from
			// the rank item.
			this.mRankItemList[i].InitItem(this.mGroupRankItems[i], PlayerPrefsBridge.Instance.GradeRaceAccessor.GradeRaceGroupWinFialEquals);
		}
	}

	public void InitRaceRankList()
	{
		this.mViewObj.RootItem.gameObject.SetActive(true);
		this.mViewObj.ScrollView.normalizedPosition = Vector2.one;
		if (this.mRankItemList == null)
		{
			this.mRankItemList = new List<Window_GradeRaceRank.RankItemObj>();
		}
		this.mRankItemList = TAppUtility.Instance.AddViewInstantiate<Window_GradeRaceRank.RankItemObj>(this.mRankItemList, this.mViewObj.Part_ItemRacePointRank, this.mViewObj.RootItem, this.mRceRankItems.Count, true);
		if (this.mRceRankItems.Count <= 0)
		{
			this.mViewObj.TextNull.gameObject.SetActive(true);
			return;
		}
		this.mViewObj.TextNull.gameObject.SetActive(false);
		for (int i = 0; i < this.mRceRankItems.Count; i++)
		{
			this.mRankItemList[i].InitItem(this.mRceRankItems[i]);
		}
	}

	/// <summary>
	/// One row that serves both tabs; each InitItem overload sets its own fields and toggles every
	/// optional column, because a row last used by the other tab still has that tab's columns
	/// showing.
	/// </summary>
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

		public Text TextWinNum;

		public Text TextScore;

		public Text TextHis;

		public Text TextWinLoseEqual;

		public override void Init(UIViewBase view)
		{
			if (this.View != null)
			{
				return;
			}
			base.Init(view);
			this.TextName = view.GetCommon<Text>("TextName");
			this.TextWinLose = view.GetCommon<Text>("TextWinLose");
			this.TextPoint = view.GetCommon<Text>("TextPoint");
			this.TextRank = view.GetCommon<Text>("TextRank");
			this.MarkEnterChampion = view.GetCommon<GameObject>("MarkEnterChampion");
			this.TextGradeChange = view.GetCommon<Text>("TextGradeChange");
			this.Bg = view.GetCommon<Image>("Bg");
			this.IconMedal = view.GetCommon<Image>("IconMedal");
			this.TextWinNum = view.GetCommon<Text>("TextWinNum");
			this.TextScore = view.GetCommon<Text>("TextScore");
			this.TextHis = view.GetCommon<Text>("TextHis");
			this.TextWinLoseEqual = view.GetCommon<Text>("TextWinLoseEqual");
		}

		/// <summary>
		/// Group-tab layout: points, win/equal/fail and win count are shown; the overall-tab
		/// columns and the grade arrow are hidden.
		/// </summary>
		public void InitItem(RankPlayerItemWinFailNum playerItem, Dictionary<int, RankPlayerWinFailEqual> scores)
		{
			this.Bg.color = Color.white;
			this.TextName.text = playerItem.Name;
			// A player with no entry in the dictionary shows "0/0/0"; otherwise the order is win,
			// equal, fail.
			if (scores.ContainsKey(playerItem.Idx))
			{
				this.TextWinLoseEqual.text = string.Format("{0}/{1}/{2}", scores[playerItem.Idx].WinRound, scores[playerItem.Idx].EqualRound, scores[playerItem.Idx].FailRound);
			}
			else
			{
				this.TextWinLoseEqual.text = "0/0/0";
			}
			this.TextPoint.text = playerItem.Num.ToString();
			// Rank is zero-based, so rank 0 shows "1".
			this.TextRank.text = (playerItem.Rank + 1).ToString();
			this.TextWinNum.text = playerItem.WinNum.ToString();
			// Always hidden here, since only the overall tab marks entry to the champion race.
			this.MarkEnterChampion.SetActive(false);
			int titleIconIdx = playerItem.TitleIconIdx;
			this.IconMedal.overrideSprite = CMedal.GetMedalSprite(titleIconIdx);
			this.TextPoint.gameObject.SetActive(true);
			this.TextWinLoseEqual.gameObject.SetActive(true);
			this.TextWinNum.gameObject.SetActive(true);
			this.TextWinLose.gameObject.SetActive(false);
			this.TextScore.gameObject.SetActive(false);
			this.TextHis.gameObject.SetActive(false);
			this.TextGradeChange.gameObject.SetActive(false);
		}

		/// <summary>
		/// Overall-tab layout: wins, score, best past group rank and the grade arrow are shown; the
		/// group-tab columns are hidden.
		/// </summary>
		public void InitItem(RaceRankItemWithGradeRise playerItem)
		{
			this.Bg.color = Color.white;
			this.TextName.text = playerItem.Name;
			// HistoryGroupRank is zero-based as well, so 0 shows "1".
			this.TextHis.text = (playerItem.HistoryGroupRank + 1).ToString();
			this.TextWinLose.text = playerItem.WinNum.ToString();
			this.TextScore.text = playerItem.Num.ToString();
			// Ranks below 9999 show rank + 1, so 9998 shows "9999"; 9999 and above show "10K+".
			this.TextRank.text = ((playerItem.Rank < 9999) ? (playerItem.Rank + 1).ToString() : "10K+");
			this.MarkEnterChampion.SetActive(playerItem.RiseToChampionRace);
			this.IconMedal.overrideSprite = CMedal.GetMedalSprite(playerItem.TitleIconIdx);
			// State -1 shows a red down arrow and 0 a black dash; any other value, other negatives
			// included, shows a green up arrow.
			if (playerItem.State == -1)
			{
				this.TextGradeChange.text = "↓";
				this.TextGradeChange.color = Color.red;
			}
			else if (playerItem.State == 0)
			{
				this.TextGradeChange.text = "-";
				this.TextGradeChange.color = Color.black;
			}
			else
			{
				this.TextGradeChange.text = "↑";
				this.TextGradeChange.color = Color.green;
			}
			this.TextPoint.gameObject.SetActive(false);
			this.TextWinLoseEqual.gameObject.SetActive(false);
			this.TextWinNum.gameObject.SetActive(false);
			this.TextWinLose.gameObject.SetActive(true);
			this.TextScore.gameObject.SetActive(true);
			this.TextHis.gameObject.SetActive(true);
			this.TextGradeChange.gameObject.SetActive(true);
		}
	}

	public class ViewObj
	{
		public Button BtnMask;

		public GameObject Part_ItemRacePointRank;

		public Text TextTitle;

		public Text TextTitle_Name;

		public Text TextTitle_WinNum;

		public Text TextTitle_Point;

		public Text TextTitle_Rank;

		public Text TextTitle_WinFailEqual;

		public ScrollRect ScrollView;

		public Text TextNull;

		public MGridLayoutGroup RootItem;

		public Button BtnClose;

		public GameObject Title0;

		public GameObject Title1;

		public Text TextTitle_Win;

		public Text TextTitle_Score;

		public Text TextTitle_His;

		public Text TextTitle_WinLose;

		public TextButton TBtnTab0;

		public TextButton TBtnTab1;

		/// <summary>
		/// Order must match the tab index: TBtnTab0 at 0 and TBtnTab1 at 1, since SelectTabBtn
		/// passes the index straight through.
		/// </summary>
		public List<TextButton> BtnTabList = new List<TextButton>();

		public ViewObj(UIViewBase view)
		{
			if (this.BtnMask != null)
			{
				return;
			}
			this.BtnMask = view.GetCommon<Button>("BtnMask");
			this.Part_ItemRacePointRank = view.GetCommon<GameObject>("Part_ItemRacePointRank");
			this.TextTitle = view.GetCommon<Text>("TextTitle");
			this.TextTitle_Name = view.GetCommon<Text>("TextTitle_Name");
			this.TextTitle_WinNum = view.GetCommon<Text>("TextTitle_WinNum");
			this.TextTitle_WinFailEqual = view.GetCommon<Text>("TextTitle_WinFailEqual");
			this.TextTitle_Point = view.GetCommon<Text>("TextTitle_Point");
			this.TextTitle_Rank = view.GetCommon<Text>("TextTitle_Rank");
			this.ScrollView = view.GetCommon<ScrollRect>("ScrollView");
			this.TextNull = view.GetCommon<Text>("TextNull");
			this.RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
			this.BtnClose = view.GetCommon<Button>("BtnClose");
			this.Title0 = view.GetCommon<GameObject>("Title0");
			this.Title1 = view.GetCommon<GameObject>("Title1");
			this.TextTitle_Win = view.GetCommon<Text>("TextTitle_Win");
			this.TextTitle_Score = view.GetCommon<Text>("TextTitle_Score");
			this.TextTitle_His = view.GetCommon<Text>("TextTitle_His");
			this.TextTitle_WinLose = view.GetCommon<Text>("TextTitle_WinLose");
			this.TBtnTab0 = view.GetCommon<TextButton>("TBtnTab0");
			this.TBtnTab1 = view.GetCommon<TextButton>("TBtnTab1");
			this.BtnTabList = new List<TextButton>
			{
				this.TBtnTab0,
				this.TBtnTab1
			};
		}

		/// <summary>
		/// Takes the same index as BtnEvt_SwitchTab, so the highlighted button matches the shown
		/// tab.
		/// </summary>
		public void SelectTabBtn(int index)
		{
			TAppUtility.Instance.SelectTabBtn(this.BtnTabList, index);
		}
	}
}
