/*
 * Shows the matchups of one knockout round for either the winners' or the losers' bracket of a
 * double race. OpenPanel(fatherWindow) must run before InitPanel, because it creates the ViewObj
 * and stores the window that name clicks are forwarded to. InitPanel reads the race's
 * DoubleRaceItem. When the round has players, it fills one VsInfoObj per pair with names, medals
 * and win/loss marks; otherwise it shows placeholder pairings with disabled buttons.
 * BtnEvt_OpenBattleReport reuses mPlayerList and mIsWinGroup from the last InitPanel and asks the
 * server for the round's results when none are stored yet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class Panel_DoubleRaceKnockoutGroup : SubPanel {
	private ViewObj mViewObj;

	private int mCurSort;
	private Window_DoubleKnockoutRace mFatherWindow;
	private bool mIsWinGroup;

	List<VsInfoObj> mVsInfoObjList = new List<VsInfoObj>();
	private List<PlayerItem> mPlayerList = new List<PlayerItem>();

	public void OpenPanel(Window_DoubleKnockoutRace fatherWindow) {
		if (mViewObj == null) {
			mViewObj = new ViewObj (gameObject.GetComponent<UIViewBase> ());
		}
		// Runs the parameterless OpenPanel. The father window is stored afterwards and is read
		// only when a name button is clicked.
		OpenPanel();

        mFatherWindow = fatherWindow;
	}

	public void InitPanel(bool isWinGroup, int roundIndex, int raceSort) {
		mCurSort = raceSort;
		mIsWinGroup = isWinGroup;

		// Scrolls back to the top each time a new round or bracket is shown.
		mViewObj.ScrollView.normalizedPosition = Vector2.one;

        mViewObj.TextTitle.text = isWinGroup? LangMgr.GetText("胜者组") : LangMgr.GetText("败者组");

        DoubleRaceItem raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(raceSort);
		mPlayerList = new List<PlayerItem> ();
		List<int> winIdxList = new List<int> ();
        // Rounds past KnockoutRound keep both lists empty, which sends the panel into the
        // placeholder branch below.
        if (roundIndex <= raceItem.KnockoutRound)
        {
            winIdxList = raceItem.GetKnockoutFinalWinnerList(roundIndex);
            mPlayerList = raceItem.GetKnockoutPlayer(roundIndex, isWinGroup);
        }
        // Results count as known once any winner is listed for the round. Until then the result
        // texts stay blank and the battle report button stays hidden.
        bool isHaveBaseResult = winIdxList.Count > 0;
        bool isNoInfo = false;

        if (mVsInfoObjList == null)
        {
            mVsInfoObjList = new List<VsInfoObj>();
        }
        if (mPlayerList.Count <= 0)
        {
            // The placeholder table is read as consecutive left/right pairs, so maxCount = Length
            // / 2 drops an odd trailing entry. Six entries give 3 rows; 0 or 1 entries give none,
            // which sets isNoInfo.
            string[] listInfo = DoubleRaceItem.GetDoubleRaceKnockoutVsInfo(isWinGroup, roundIndex);
            int maxCount = listInfo.Length / 2;
            isNoInfo = maxCount <= 0;
            mVsInfoObjList = TAppUtility.Instance.AddViewInstantiate(mVsInfoObjList, mViewObj.Part_ChampionKnockoutVsInfo, mViewObj.ScrollView.content, maxCount, true);
            for (int i = 0; i < maxCount; ++i)
            {
                mVsInfoObjList[i].InitNull(i, listInfo[i * 2], listInfo[i * 2 + 1], isWinGroup, roundIndex);
                // Placeholder rows have no player to open, so their handlers are cleared and their
                // buttons disabled; the player branch below enables them again.
                UIExtend.SetOnClick(mVsInfoObjList[i].BtnNameL, null);
                UIExtend.SetOnClick(mVsInfoObjList[i].BtnNameR, null);

                mVsInfoObjList[i].BtnNameL.enabled = false;
                mVsInfoObjList[i].BtnNameR.enabled = false;
            }
        }
        else
        {
            isNoInfo = mPlayerList.Count <= 0;
            mVsInfoObjList = TAppUtility.Instance.AddViewInstantiate(mVsInfoObjList, mViewObj.Part_ChampionKnockoutVsInfo, mViewObj.ScrollView.content, mPlayerList.Count / 2, true);
            // Players are taken in pairs, i and i + 1, one row per pair, so mPlayerList needs an
            // even count.
            for (int i = 0; i < mPlayerList.Count; i += 2)
            {
                VsInfoObj obj = mVsInfoObjList[i / 2];
                // Each index is copied into a local so each delegate keeps its own player.
                int playerIdxL = mPlayerList[i].Idx;
                obj.BtnNameL.enabled = true;
                UIExtend.SetOnClick(obj.BtnNameL, delegate
                {
                    BtnEvt_OpenPlayerInfo(playerIdxL);
                });
                int playerIdxR = mPlayerList[i + 1].Idx;
                obj.BtnNameR.enabled = true;
                UIExtend.SetOnClick(obj.BtnNameR, delegate
                {
                    BtnEvt_OpenPlayerInfo(playerIdxR);
                });

                // The zone label is the bracket letter, the pair number through NumberToChar and
                // the one-based round. For example, the winners' bracket with i = 2 and roundIndex
                // 0 gives W, then NumberToChar(2), then 1.
                obj.TextZone.text = string.Format("{0}{1}{2}", isWinGroup ? "W" : "L", TUtility.NumberToChar(i / 2 + 1), (roundIndex + 1));
                obj.TextNameL.text = mPlayerList[i].Name;
				obj.TextNameR.text = mPlayerList[i + 1].Name;

				// The medal icons get their sprites but stay hidden.
				obj.IconMedalL.gameObject.SetActive(false);
				obj.IconMedalR.gameObject.SetActive(false);
				obj.IconMedalL.overrideSprite = CMedal.GetMedalSprite(mPlayerList[i].TitleIconIdx);
                obj.IconMedalR.overrideSprite = CMedal.GetMedalSprite(mPlayerList[i + 1].TitleIconIdx);

                obj.TextTitle_Zhan.text = LangMgr.GetText("战");

                // Only the left player's index is checked. Once results are known, the right
                // player is marked the winner whenever the left one is not in winIdxList.
                bool isLeftWin = false;
                if (isHaveBaseResult && winIdxList.Contains(mPlayerList[i].Idx))
                {
                    isLeftWin = true;
                }

                if (!isHaveBaseResult)
                {
                    obj.TextResultL.text = LangMgr.GetText("");
                    obj.TextResultR.text = LangMgr.GetText("");
                }
                else if (isLeftWin)
                {
                    obj.TextResultL.text = LangMgr.GetText("胜");
                    obj.TextResultR.text = LangMgr.GetText("负");
                }
                else
                {
                    obj.TextResultL.text = LangMgr.GetText("负");
                    obj.TextResultR.text = LangMgr.GetText("胜");
                }
            }
        }

		// With no pairs, the no-battle text replaces the report button. Otherwise the button shows
		// only when results are known, and it opens this round's report.
		if (isNoInfo) {
			mViewObj.TextNoBattleInfo.text = LangMgr.GetTextFormat("本轮{0}者组无比赛", isWinGroup ? "胜" : "负");
			mViewObj.TextNoBattleInfo.gameObject.SetActive (true);
			mViewObj.BtnBattleReport.gameObject.SetActive (false);
		} else {
			mViewObj.TextNoBattleInfo.gameObject.SetActive (false);

			if (isHaveBaseResult) {
				mViewObj.BtnBattleReport.gameObject.SetActive (true);
				mViewObj.BtnBattleReport.SetOnAduioClick(delegate {
					BtnEvt_OpenBattleReport(raceSort, roundIndex);
				});
			} else {
				mViewObj.BtnBattleReport.gameObject.SetActive (false);
			}
		}

	}

	void BtnEvt_OpenBattleReport(int raceSort, int round) {
		DoubleRaceItem raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(raceSort);
		// The handler below indexes resultDic[round] directly, so the entry for round must exist
		// by the time the reply is handled.
		Dictionary<int, Dictionary<int, DoubleRaceResultInfo>> resultDic = raceItem.KnockoutBattleDic;
		if (!resultDic.ContainsKey (round)) {
			RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceKnockoutBattle, delegate(System.IO.BinaryReader ios) {
				UIRootMgr.Instance.IsLoading = false;
				// Passes the player list and bracket from the most recent InitPanel, read when the
				// reply arrives.
				UIRootMgr.Instance.OpenWindow<Window_DoubleKnockoutBattlePlay>(WinName.Window_DoubleKnockoutBattlePlay, CloseUIEvent.None).OpenWindow(resultDic[round], mPlayerList, round, mIsWinGroup);
			});
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRaceKnockoutBattle(raceSort, round), true);
		} else {
            
			UIRootMgr.Instance.OpenWindow<Window_DoubleKnockoutBattlePlay>(WinName.Window_DoubleKnockoutBattlePlay, CloseUIEvent.None).OpenWindow(resultDic[round], mPlayerList, round, mIsWinGroup);
		}
	}

	private void BtnEvt_OpenPlayerInfo(int playerIdx) {
		// Negative indexes get a message; all others go to the father window stored in OpenPanel.
		if (playerIdx < 0) {
			UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk ("只能查看玩家阵容");
			return;
		}

		mFatherWindow.OpenPlayerInfo (playerIdx);
	}

	public class VsInfoObj : SmallViewObj {
		public Text TextZone;
		public Text TextNameL;
		public Text TextResultL;
		public Text TextTitle_Zhan;
		public Text TextResultR;
		public Text TextNameR;
		public Button BtnNameL;
		public Button BtnNameR;
		public Image IconMedalL;
		public Image IconMedalR;

		public override void Init(UIViewBase view) {
			if (View != null) {
				return;
			}

			base.Init (view);

            TextZone = view.GetCommon<Text>("TextZone");
            TextNameL = view.GetCommon<Text>("TextNameL");
            TextResultL = view.GetCommon<Text>("TextResultL");
            TextTitle_Zhan = view.GetCommon<Text>("TextTitle_Zhan");
            TextResultR = view.GetCommon<Text>("TextResultR");
            TextNameR = view.GetCommon<Text>("TextNameR");
            BtnNameL = view.GetCommon<Button>("BtnNameL");
            BtnNameR = view.GetCommon<Button>("BtnNameR");
            IconMedalL = view.GetCommon<Image>("IconMedalL");
            IconMedalR = view.GetCommon<Image>("IconMedalR");
        }

		/// <summary>
		/// Fills a placeholder row. For round &gt; 0, each name's last character is replaced by the
		/// winner label when it ends in 1 and by the loser label otherwise, so names must be
		/// non-empty there. Round 0 shows the names as given.
		/// </summary>
		public void InitNull(int index, string nameL, string nameR, bool isWinGroup, int round) {
			TextZone.text = string.Format("{0}{1}{2}", isWinGroup ? "W" : "L", TUtility.NumberToChar(index + 1), (round + 1));
			if (round > 0) {
				nameL = string.Format ("{0}{1}", nameL.Substring (0, nameL.Length - 1),  nameL.EndsWith("1") ? "胜者" : "败者");
				nameR = string.Format ("{0}{1}", nameR.Substring (0, nameR.Length - 1), nameR.EndsWith("1") ? "胜者" : "败者");
			}

			TextNameL.text = nameL;
			TextResultL.text = string.Empty;

			TextTitle_Zhan.text = LangMgr.GetText("战");
			TextResultR.text = string.Empty;
			TextNameR.text = nameR;

			IconMedalL.gameObject.SetActive (false);
			IconMedalR.gameObject.SetActive (false);
		}
	}

	public class ViewObj {
		public Text TextTitle;
		public TextButton BtnBattleReport;
		public ScrollRect ScrollView;
		public GameObject Part_ChampionKnockoutVsInfo;
		public Text TextNoBattleInfo;

		public ViewObj(UIViewBase view) {
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnBattleReport = view.GetCommon<TextButton>("BtnBattleReport");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            Part_ChampionKnockoutVsInfo = view.GetCommon<GameObject>("Part_ChampionKnockoutVsInfo");
            TextNoBattleInfo = view.GetCommon<Text>("TextNoBattleInfo");
        }
	}
}
