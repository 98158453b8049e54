/*
 * Shows one group's points table in the double race and opens a player's lineup from it. OpenPanel
 * must run first, because it builds the ViewObj that InitPointRank writes into. InitPointRank
 * sorts a copy of the ranking and fills one RankItemObj row per entry. It wires each name button
 * to BtnEvt_OpenPlayerInfo with that row's player index and the race sort. Fetched lineups are
 * cached in mRacePlayerDic per player and race until their NextPullTime passes, and ClosePanel
 * empties that cache.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class Panel_DoubleRaceGroupPointRank : SubPanel {
	private ViewObj mViewObj;

	private List<RankItemObj> mRankItemObjList = new List<RankItemObj> ();
	/// <summary>
	/// Lineup cache keyed by playerIdx * 1000000000 + raceSort; entries are written only by the
	/// network handler in BtnEvt_OpenPlayerInfo.
	/// </summary>
	private Dictionary<long, RaceOtherPlayer> mRacePlayerDic = new Dictionary<long, RaceOtherPlayer> (); 

	public void OpenPanel() {
		if (mViewObj == null) {
			mViewObj = new ViewObj (gameObject.GetComponent<UIViewBase> ());
		}

		base.OpenPanel();
	}


	public void InitPointRank(List<RankPlayerItemWinFailNum> rankList, int teamIndex, int raceSort) {
		// Sorting a copy leaves the caller's list order untouched. Comparing y to x puts the
		// highest Num first, and the stable sort keeps input order among equal points: points 5,
		// 9, 5 become 9, 5, 5 with the two 5s in their original order.
		List<RankPlayerItemWinFailNum> sortList = new List<RankPlayerItemWinFailNum>(rankList);
		sortList.SortStable((RankPlayerItemWinFailNum x, RankPlayerItemWinFailNum y) => {
			return y.Num.CompareTo(x.Num);
		});

		mViewObj.TextTitle_PointRank.text = LangMgr.GetTextFormat("{0}组积分榜", TUtility.NumberToChar(teamIndex + 1));

		if (mRankItemObjList == null) {
			mRankItemObjList = new List<RankItemObj> ();
		}
		// The returned list is indexed from 0 to sortList.Count - 1 below, so it must hold at
		// least that many rows.
		mRankItemObjList = TAppUtility.Instance.AddViewInstantiate (mRankItemObjList, 
			                   mViewObj.Part_ChampionGroupPointRank, 
			                   mViewObj.RootItem, sortList.Count, true);
		for (int i = 0; i < sortList.Count; ++i) {
			mRankItemObjList [i].InitItem(sortList[i], i);

			// Copied into a local so each click delegate keeps its own row's index.
			int playerIdx = sortList[i].Idx;
			mRankItemObjList[i].BtnName.SetOnAduioClick(delegate {
				BtnEvt_OpenPlayerInfo(playerIdx, raceSort);
			});
		}
	}

	void BtnEvt_OpenPlayerInfo(int playerIdx, int raceSort) {
		if (playerIdx < 0) {
			UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk ("只能查看玩家阵容");
			return;
		}

		// The cast to long comes before the multiply so large indexes do not overflow int;
		// playerIdx 3 and raceSort 7 give 3000000007. Keys stay distinct while raceSort is between
		// 0 and 999999999.
		long key = (long)playerIdx * 1000000000 + raceSort;
		CDoubleRace doubleRace = CDoubleRace.Fetcher.GetCDoubleRaceBySortNoCopy (raceSort);
		// A missing or expired entry triggers a request; otherwise the cached lineup opens at
		// once. Both paths size the window by the race's MaxBattleMember + MaxBackup.
		if (!mRacePlayerDic.ContainsKey(key) || mRacePlayerDic[key].NextPullTime < AppTimer.CurTimeStampMsSecond) {
			RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceOtherPlayer, delegate(System.IO.BinaryReader ios) {
				UIRootMgr.Instance.IsLoading = false;

				SymmetricPacket.S2C_PullDoubleRaceOtherPlayer packet =
					MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_PullDoubleRaceOtherPlayer>(SymmetricEnum.PullDoubleRaceOtherPlayer, ios);
				UIRootMgr.Instance.OpenWindow<Window_RaceOtherPlayer>(WinName.Window_RaceOtherPlayer, CloseUIEvent.None).OpenWindow(packet.RaceOtherPlayer, doubleRace.MaxBattleMember + doubleRace.MaxBackup);

				// Stored after the window opens, so clicks before NextPullTime reuse this lineup
				// without a request.
				mRacePlayerDic[key] = packet.RaceOtherPlayer;
			});
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRaceOtherPlayer(raceSort, playerIdx), true);
		}else{
			UIRootMgr.Instance.OpenWindow<Window_RaceOtherPlayer>(WinName.Window_RaceOtherPlayer, CloseUIEvent.None).OpenWindow(mRacePlayerDic[key], doubleRace.MaxBattleMember + doubleRace.MaxBackup);
		}
    }
	public override void ClosePanel() {
		mRacePlayerDic.Clear ();

		base.ClosePanel ();
	}

	// 积分榜信息
	static System.Comparison<RankPlayerItemWinFailNum> cts;
	public class RankItemObj : SmallViewObj {
		public Text TextName;
		public Text TextWinLose;
		public Text TextPoint;
		public Text TextRank;
		public Button BtnName;
		public Image IconMedal;

		public override void Init(UIViewBase view) {
			if (View != null) {
				return;
			}

			base.Init (view);

			TextName = view.GetCommon<Text>("TextName");
			TextWinLose = view.GetCommon<Text>("TextWinLose");
			TextPoint = view.GetCommon<Text>("TextPoint");
			TextRank = view.GetCommon<Text>("TextRank");
            BtnName = view.GetCommon<Button>("BtnName");
            IconMedal = view.GetCommon<Image>("IconMedal");
        }

		/// <summary>
		/// Rank is the zero-based position in the sorted list and is shown one-based, so position 0
		/// reads 1.
		/// </summary>
		public void InitItem(RankPlayerItemWinFailNum playerItem, int rank) {
			TextName.text = playerItem.Name;
			TextWinLose.text = string.Format ("{0}/{1}", playerItem.WinNum, playerItem.FailNum);
			TextPoint.text = playerItem.Num.ToString ();
            TextRank.text = (rank + 1).ToString();
        }
	}

	public class ViewObj {
		public Text TextTitle_PointRank;
		public Text TextTitle_Name;
		public Text TextTitle_WinLose;
		public Text TextTitle_Point;
		public Text TextTitle_Rank;
		public Transform RootItem;
		public GameObject Part_ChampionGroupPointRank;

		public ViewObj(UIViewBase view) {
            TextTitle_PointRank = view.GetCommon<Text>("TextTitle_PointRank");
            TextTitle_Name = view.GetCommon<Text>("TextTitle_Name");
            TextTitle_WinLose = view.GetCommon<Text>("TextTitle_WinLose");
            TextTitle_Point = view.GetCommon<Text>("TextTitle_Point");
            TextTitle_Rank = view.GetCommon<Text>("TextTitle_Rank");
            RootItem = view.GetCommon<Transform>("RootItem");
            Part_ChampionGroupPointRank = view.GetCommon<GameObject>("Part_ChampionGroupPointRank");
        }
	}
}
