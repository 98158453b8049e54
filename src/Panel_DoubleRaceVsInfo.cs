/*
 * Shows a group's pairings round by round with their results and opens the group battle replay.
 * OpenPanel must run before InitVsInfo. InitVsInfo builds one BattleInfoObj per round from
 * vsInfoList and reads each pair's result from winLoseDic. The report button passes raceSort and
 * teamIndex to BtnEvt_OpenGroupRaceBattle, which opens the stored battles or requests them first.
 * Both paths hand the pairings kept in mVsInfoList to the replay window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class Panel_DoubleRaceVsInfo : SubPanel {
	private ViewObj mViewObj;
	/// <summary>
	/// Pairings from the last InitVsInfo, one list per round, given to the replay window.
	/// </summary>
	private List<System.Collections.Generic.List<RankPlayerItemWinFailNum>> mVsInfoList = new List<List<RankPlayerItemWinFailNum>> ();

	List<BattleInfoObj> mBattleInfoObjList = new List<BattleInfoObj>();

	public void OpenPanel() {
		if (mViewObj == null) {
			mViewObj = new ViewObj (gameObject.GetComponent<UIViewBase> ());
		}

		base.OpenPanel();
	}

	public void InitVsInfo(List<List<RankPlayerItemWinFailNum>> vsInfoList, Dictionary<int, int> winLoseDic, int raceSort, int teamIndex) {
		mVsInfoList = vsInfoList;

        if (mBattleInfoObjList == null) {
            mBattleInfoObjList = new List<BattleInfoObj>();
        }
        mBattleInfoObjList = TAppUtility.Instance.AddViewInstantiate(mBattleInfoObjList, mViewObj.Part_ChampionGroupBattleInfo, mViewObj.RootItem, vsInfoList.Count, true);
		// The list index is the round number passed to InitItem, and the row shows it one-based.
		for (int i = 0; i < vsInfoList.Count; ++i) {
			mBattleInfoObjList [i].InitItem (i, vsInfoList [i], winLoseDic);
		}

		mViewObj.BtnBattleReport.SetOnAduioClick (delegate {
			BtnEvt_OpenGroupRaceBattle(raceSort, teamIndex);
		});
	}

	public void BtnEvt_OpenGroupRaceBattle(int raceSort, int teamIndex) {
		DoubleRaceItem raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(raceSort);
		Dictionary<int, Dictionary<int, DoubleRaceResultInfo>> battleDic = raceItem.GroupRaceBattleDic;
		// Battles are requested when the team has none stored or fewer than 4 * GroupRaceRound.
		// With GroupRaceRound 3, fewer than 12 stored battles trigger a pull.
		if (!battleDic.ContainsKey (teamIndex) || battleDic [teamIndex].Count < (4 * raceItem.GroupRaceRound)) {
			RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceGroupBattle, delegate(System.IO.BinaryReader ios) {
				UIRootMgr.Instance.IsLoading = false;
				// The check repeats after the reply because the team may still have no entry; in
				// that case a message is shown instead of the window.
				if(!battleDic.ContainsKey(teamIndex)) {
					UIRootMgr.Instance.MessageBox.ShowInfo_NoOk(ServerStatusCode.GLOBAL_WARN_CODE_MEI_YOU_XIN_XI);
					return;
				}
				// Looks the team up in GroupRaceBattleDic again when the reply is handled.
				UIRootMgr.Instance.OpenWindow<Window_DoubleGroupBattlePlay>(WinName.Window_DoubleGroupBattlePlay, CloseUIEvent.None).OpenWindow(raceItem.GroupRaceBattleDic[teamIndex], mVsInfoList);
			});
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleGroupRaceBattle(raceSort, teamIndex), true);
		} else {
			UIRootMgr.Instance.OpenWindow<Window_DoubleGroupBattlePlay>(WinName.Window_DoubleGroupBattlePlay, CloseUIEvent.None).OpenWindow(raceItem.GroupRaceBattleDic[teamIndex], mVsInfoList);
		}
	}

	public class VsInfoObj : SmallViewObj {
		public Text TextNameL;
		public Text TextResultL;
		public Text TextTitle_Zhan;
		public Text TextResultR;
		public Text TextNameR;

		public override void Init(UIViewBase view) {
			if (View != null) {
				return;
			}

			base.Init (view);

			TextNameL = view.GetCommon<Text>("TextNameL");
			TextResultL = view.GetCommon<Text>("TextResultL");
			TextTitle_Zhan = view.GetCommon<Text>("TextTitle_Zhan");
			TextResultR = view.GetCommon<Text>("TextResultR");
			TextNameR = view.GetCommon<Text>("TextNameR");
		}
	}

	public class BattleInfoObj : SmallViewObj {
		public GameObject Part_ChampionGroupVsInfo;
		public Text TextTitle;
		public Transform RootItem;

		List<VsInfoObj> mVsInfoList = new List<VsInfoObj>();

		public override void Init(UIViewBase view) {
			if (View != null) {
				return;
			}

			base.Init (view);

			Part_ChampionGroupVsInfo = view.GetCommon<GameObject>("Part_ChampionGroupVsInfo");
			TextTitle = view.GetCommon<Text>("TextTitle");
			RootItem = view.GetCommon<Transform>("RootItem");
		}

		public void InitItem(int round, List<RankPlayerItemWinFailNum> playerList, Dictionary<int, int> winLoseDic) {
			// The \r\n breaks spread the title and the one-based round over three lines.
			TextTitle.text = LangMgr.GetTextFormat("第\r\n{0}\r\n轮", TUtility.GetRankNumStrLower(round + 1));

			if (mVsInfoList == null) {
				mVsInfoList = new List<VsInfoObj>();
			}
			// One row per pair; playerList is read as i and i + 1, so it needs an even count.
			mVsInfoList = TAppUtility.Instance.AddViewInstantiate (mVsInfoList, Part_ChampionGroupVsInfo, RootItem, playerList.Count / 2, true);
			for (int i = 0; i < playerList.Count; i += 2) {
				VsInfoObj obj = mVsInfoList [i / 2];
				int winIdx = -1;
				// The key combines the round and the pair index, with 0 as the third argument.
				int key = DoubleRaceItem.GetGroupBattleKey(round, i / 2, 0);
				// On a miss, TryGetValue sets winIdx to 0, which would read as a left loss, so a
				// miss is reset to -1.
				if (!winLoseDic.TryGetValue (key, out winIdx)) {
					winIdx = -1;
				}

				// -1 leaves both results blank, 0 marks the left player as losing, 1 marks a draw
				// and 2 marks the left player as winning. Any other value leaves the texts as they
				// were.
				if (winIdx == -1) {
					obj.TextResultL.text = string.Empty;
					obj.TextResultR.text = string.Empty;
				} else if (winIdx == 0) {
					obj.TextResultL.text = LangMgr.GetText ("负");
					obj.TextResultR.text = LangMgr.GetText ("胜");
				} else if (winIdx == 1) {
					obj.TextResultL.text = LangMgr.GetText ("平");
					obj.TextResultR.text = LangMgr.GetText ("平");
				} else if (winIdx == 2) {
					obj.TextResultL.text = LangMgr.GetText ("胜");
					obj.TextResultR.text = LangMgr.GetText ("负");
				}

				obj.TextNameL.text = playerList [i].Name;
				obj.TextTitle_Zhan.text = LangMgr.GetText("战");
				obj.TextNameR.text = playerList [i + 1].Name;
			}
		}
	}

	public class ViewObj {
		public Text TextTitle_DuiZhanXinXi;
		public TextButton BtnBattleReport;
		public Transform RootItem;
		public GameObject Part_ChampionGroupBattleInfo;

		public ViewObj(UIViewBase view) {
            TextTitle_DuiZhanXinXi = view.GetCommon<Text>("TextTitle_DuiZhanXinXi");
            BtnBattleReport = view.GetCommon<TextButton>("BtnBattleReport");
            RootItem = view.GetCommon<Transform>("RootItem");
            Part_ChampionGroupBattleInfo = view.GetCommon<GameObject>("Part_ChampionGroupBattleInfo");
        }
	}

}
