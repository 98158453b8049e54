/*
 * Runs the league screen for either the graded league or the junior league. It shows the player's
 * standing, a countdown and the next opponent, and lets the player edit the hero lineup used
 * there. OpenWindow binds the widgets and creates the hero group once, then Init builds the
 * inventory panel, loads the saved lineup from GradeRaceAccessor, fills the race info and wires
 * the buttons. OpenHeroInventory switches between info mode, where slot swaps go straight to the
 * server, and edit mode, where heroes are placed from the inventory and saved together. Each
 * request registers a handler for its reply before sending; the handlers clear the loading flag
 * and redraw from the accessor, and Update polls the countdown while mIsFreshTime is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Window_GradeRace : WindowBase
{
	/// <summary>
	/// Caches widgets found by name through GetCommon in the window's view; each string must match
	/// an entry in that view.
	/// </summary>
	public class ViewObj
	{
		public TextureButton BtnTitle;

		public Text TextTitle_ShouFa;

		public Text TextTitle_YuanJun;

		public TextButton BtnStartBattle;

		public Button BtnBack;

		public GameObject PanelRaceInfo;

		public GameObject Part_HeroInvenItem;

		public Transform PanelInventory;

		public GameObject Panel_HeroInventory;

		public GameObject Heros;

		public Text Text_NoBattle;

		public GameObject RaceInfo;

		public TextButton BtnChangeGroup;

		public TextButton BtnSaveGroup;

		public Text TextTitleBattle;

		public Text TextRule;

		public TextButton BtnRestart;

		public ViewObj(UIViewBase view)
		{
			BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
			TextTitle_ShouFa = view.GetCommon<Text>("TextTitle_ShouFa");
			TextTitle_YuanJun = view.GetCommon<Text>("TextTitle_YuanJun");
			BtnStartBattle = view.GetCommon<TextButton>("BtnStartBattle");
			BtnBack = view.GetCommon<Button>("BtnBack");
			PanelRaceInfo = view.GetCommon<GameObject>("PanelRaceInfo");
			Part_HeroInvenItem = view.GetCommon<GameObject>("Part_HeroInvenItem");
			PanelInventory = view.GetCommon<Transform>("PanelInventory");
			Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");
			Heros = view.GetCommon<GameObject>("Heros");
			BtnChangeGroup = view.GetCommon<TextButton>("BtnChangeGroup");
			BtnSaveGroup = view.GetCommon<TextButton>("BtnSaveGroup");
			Text_NoBattle = view.GetCommon<Text>("Text_NoBattle");
			RaceInfo = view.GetCommon<GameObject>("RaceInfo");
			TextTitleBattle = view.GetCommon<Text>("TextTitleBattle");
			TextRule = view.GetCommon<Text>("TextRule");
			BtnRestart = view.GetCommon<TextButton>("BtnRestart");
		}
	}

	/// <summary>
	/// Same lookup for the race info panel; it is built from the UIViewBase component on
	/// PanelRaceInfo, not from the window's own view.
	/// </summary>
	public class MyRaceInfoObj
	{
		public Text TextTitle_BiSaiXinXi;

		public Text TextTeam;

		public Text TextMyRank;

		public Text TextGradeNum;

		public Text TextMyPoint;

		public Text TextWinLose;

		public Text TextTime;

		public Text TextRemainNum;

		public Text TextTitle_XiaChangBiSai;

		public Text TextName0;

		public Text Text_Zhan;

		public Text TextName1;

		public Text TextTitleTime;

		public TextButton BtnPointRank;

		public GameObject VsInfo;

		public Text TextTip_Result;

		public GameObject ResultTips;

		public MyRaceInfoObj(UIViewBase view)
		{
			TextTitle_BiSaiXinXi = view.GetCommon<Text>("TextTitle_BiSaiXinXi");
			TextTeam = view.GetCommon<Text>("TextTeam");
			TextMyRank = view.GetCommon<Text>("TextMyRank");
			TextGradeNum = view.GetCommon<Text>("TextGradeNum");
			TextMyPoint = view.GetCommon<Text>("TextMyPoint");
			TextWinLose = view.GetCommon<Text>("TextWinLose");
			TextTime = view.GetCommon<Text>("TextTime");
			TextRemainNum = view.GetCommon<Text>("TextRemainNum");
			TextTitle_XiaChangBiSai = view.GetCommon<Text>("TextTitle_XiaChangBiSai");
			TextName0 = view.GetCommon<Text>("TextName0");
			Text_Zhan = view.GetCommon<Text>("Text_Zhan");
			TextName1 = view.GetCommon<Text>("TextName1");
			TextTitleTime = view.GetCommon<Text>("TextTitleTime");
			BtnPointRank = view.GetCommon<TextButton>("BtnPointRank");
			VsInfo = view.GetCommon<GameObject>("VsInfo");
			TextTip_Result = view.GetCommon<Text>("TextTip_Result");
			ResultTips = view.GetCommon<GameObject>("ResultTips");
		}
	}

	private ViewObj mViewObj;

	private Panel_HeroGroup mHeroGroup;

	private Panel_HeroInventory mHeroInventory;

	/// <summary>
	/// Tracks whether edit mode (inventory shown) is on; OpenHeroInventory keeps it in step with
	/// the panels.
	/// </summary>
	private bool mIsHeroInventoryOpen;

	/// <summary>
	/// Snapshot of the slot array taken when BtnChangeGroup enters edit mode; BtnEvt_SaveHeroGroup
	/// compares against it to skip an unchanged save. It stays null until that button is first
	/// used.
	/// </summary>
	private int[] mHeroPosArray;

	private MyRaceInfoObj mRaceInfoObj;

	/// <summary>
	/// Countdown target in milliseconds on the AppTimer clock, chosen by InitTime.
	/// </summary>
	private long mNextTime;

	/// <summary>
	/// Gates Update's polling; InitTime sets it and FreshTime clears it once the target time has
	/// passed.
	/// </summary>
	private bool mIsFreshTime;

	public Window_GradeRace()
	{
	}

	/// <summary>
	/// The widget cache and hero group are created on first open and reused; Init runs on every
	/// open, so data and handlers are rebuilt each time.
	/// </summary>
	public void OpenWindow()
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(base.mViewBase);
		}
		OpenWin();
		if (mHeroGroup == null)
		{
			// Needs mViewObj already bound, since the group is hosted under its Heros object.
			mHeroGroup = AddSubPanel<Panel_HeroGroup>(mViewObj.Heros);
			// The group gets one slot per max_grade_race_format_hero, the same length
			// FreshHeroGroup fills.
			mHeroGroup.InitPanel(GameConstUtils.max_grade_race_format_hero, WinName.Window_GradeRace);
		}
		mHeroGroup.OpenPanel();

		Init();
	}

	public override void FreshConstText()
	{
		mViewObj.TextTitleBattle.text = LangMgr.GetText("比赛规则");
		mViewObj.BtnStartBattle.TextBtn.text = LangMgr.GetText("开始下场比赛");
		mViewObj.BtnRestart.TextBtn.text = LangMgr.GetText("重新开始");

		base.FreshConstText();
	}

	/// <summary>
	/// InitHeroGroup must run first because OpenHeroInventory(true) below uses mHeroInventory, and
	/// the lineup must be loaded before the mode is picked.
	/// </summary>
	private void Init()
	{
		InitHeroGroup();
		mIsHeroInventoryOpen = false;
		GradeRaceAccessor gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
		FreshHeroGroup(gradeRaceAccessor.GradeRaceFormat);

		InitMyRaceInfo();
		// A NONE junior stage takes the graded league path; the tier label shows GradeRaceIndex +
		// 1, so index 0 is shown as the first tier.
		if (gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.NONE)
		{
			mViewObj.TextRule.text = CLobbyDialogue.GetDescStr("desc_grade_race_rule");
			mViewObj.BtnTitle.TextDisable.text = LangMgr.GetTextFormat("{0}阶联赛", TUtility.GetRankNumStrLower(gradeRaceAccessor.GradeRaceIndex + 1));
			OpenHeroInventory(false);
		}
		else
		{
			mViewObj.TextRule.text = CLobbyDialogue.GetDescStr("desc_grade_junior_race_rule");
			mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText("新手联赛");
			// A junior league still in the PkNpc stage with no saved heroes opens edit mode at
			// once, so a lineup is picked before battling.
			if (gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc && gradeRaceAccessor.GradeRaceFormat.Count <= 0)
			{
				OpenHeroInventory(true);
			}
			else
			{
				OpenHeroInventory(false);
			}
		}

		UIExtend.SetOnAduioClick(mViewObj.BtnStartBattle, BtnEvt_StartBattle);
		UIExtend.SetOnAduioClick(mViewObj.BtnChangeGroup, delegate
		{
			// Copying through a new list gives a separate array, so later slot edits do not change
			// the snapshot.
			mHeroPosArray = new List<int>(mHeroGroup.HeroPosArray).ToArray();
			OpenHeroInventory(true);
		});
		UIExtend.SetOnAduioClick(mViewObj.BtnSaveGroup, BtnEvt_SaveHeroGroup);
		UIExtend.SetOnAduioClick(mViewObj.BtnBack, delegate
		{
			CloseWindow(CloseActionType.None);
			LobbySceneMainUIMgr.Instance.TurnToMainLobby();
		});
		// After a hero is taken off a slot, the inventory's disabled set is rebuilt from the
		// current slot contents.
		mHeroGroup.OnUnLoadHeroDel = delegate(int heroPos)
		{
			mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
			mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
		};
	}

	/// <summary>
	/// Expands the saved slot-to-hero map into a dense array, -1 marking an empty slot. With 5
	/// slots and {0:12, 2:7} it yields [12,-1,7,-1,-1]; keys outside 0 to 4 are never read.
	/// </summary>
	private void FreshHeroGroup(Dictionary<int, int> equipHeroPosDic)
	{
		int[] array = new int[GameConstUtils.max_grade_race_format_hero];
		for (int i = 0; i < array.Length; i++)
		{
			if (equipHeroPosDic.ContainsKey(i))
			{
				array[i] = equipHeroPosDic[i];
			}
			else
			{
				array[i] = -1;
			}
		}
		mHeroGroup.InitGroup(array);
	}

	/// <summary>
	/// Creates the inventory panel once, then installs its long-press, double-click, drag-begin and
	/// drag-end callbacks, which all resolve heroes by inventory position.
	/// </summary>
	private void InitHeroGroup()
	{
		if (mHeroInventory == null)
		{
			mHeroInventory = AddSubPanel<Panel_HeroInventory>(mViewObj.Panel_HeroInventory, mViewObj.PanelInventory);
		}
		mHeroInventory.SetItemLongPressDel(delegate(int heroPos)
		{
			// Opens the hero intro only when the position resolves to a hero; a null lookup does
			// nothing.
			HeroItem heroByPosInInventory = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
			if (heroByPosInInventory != null)
			{
				UIRootMgr.Instance.OpenWindow<Window_HeroIntro>(WinName.Window_HeroIntro).OpenWindow(heroByPosInInventory);
			}
		});
		// Double-click prepares the drag visual with the hero and its current career entry, then
		// EquipHero animates it into the first free slot.
		mHeroInventory.SetItemDoubleClickDel(delegate(int itemIndex, int heroPos)
		{
			HeroItem heroByPosInInventory = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
			if (heroByPosInInventory != null)
			{
				CBookCareer cBookCareerByIdxNoCopy = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroByPosInInventory.MyHero.Species, heroByPosInInventory.GetCurCareer());
				mHeroInventory.DragHeroItem.Init(heroByPosInInventory, cBookCareerByIdxNoCopy);
				EquipHero(heroPos, itemIndex);
			}
		});
		mHeroInventory.SetItemDragBeginDel(delegate(int itemIndex, int heroPos)
		{
			// The drag visual starts only for an index inside HeroItemList, but the group's drag
			// state is set either way.
			if (itemIndex < mHeroInventory.HeroItemList.Count)
			{
				mHeroInventory.DragHeroItem.BeginDrag(mHeroInventory.HeroItemList[itemIndex].View.transform, WinName.Window_GradeRace);
			}
			mHeroGroup.CurDragHeroPos = heroPos;
			// Replaced on every drag start; once the group accepts a drop, the disabled set is
			// rebuilt so the placed hero can't be picked again.
			mHeroGroup.OnEquipHero = delegate(int frameIndex, int dragHeroPos)
			{
				mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
				mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
			};
			HeroItem heroByPosInInventory = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
			if (heroByPosInInventory != null)
			{
				CBookCareer cBookCareerByIdxNoCopy = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroByPosInInventory.MyHero.Species, heroByPosInInventory.GetCurCareer());
				mHeroInventory.DragHeroItem.Init(heroByPosInInventory, cBookCareerByIdxNoCopy);
			}
		});
		// Ends the drag visual, lets the group handle the release with no target, and resets
		// CurDragHeroPos to -1 so no hero counts as dragged.
		mHeroInventory.SetItemDragEndDel(delegate
		{
			mHeroInventory.DragHeroItem.EndDrag();
			mHeroGroup.OnAttach(null);
			mHeroGroup.CurDragHeroPos = -1;
		});
	}

	/// <summary>
	/// Swaps two entries in a copy of the slot array and sends the result; the visible group
	/// changes only when the reply arrives and is rebuilt from the accessor. Example: [12,-1,7]
	/// swapping 0 and 2 gives [7,-1,12], sent as {0:7, 2:12}.
	/// </summary>
	private void SwitchEqupHeroPos(int originIndex, int targetIndex)
	{
		List<int> list = new List<int>(mHeroGroup.HeroPosArray);
		int value = list[targetIndex];
		list[targetIndex] = list[originIndex];
		list[originIndex] = value;
		Dictionary<int, int> heroPosDic = GetHeroPosDic(list.ToArray());

		RegisterNetCodeHandlerSym(SymmetricEnum.GradeRaceChangeFormat, delegate
		{
			UIRootMgr.Instance.IsLoading = false;
			FreshHeroGroup(PlayerPrefsBridge.Instance.GradeRaceAccessor.GradeRaceFormat);
			OpenHeroInventory(false);
		});
		GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GradeRaceChangeFormat(heroPosDic), true);
	}

	/// <summary>
	/// Does nothing while a move animation is running, when the hero is already slotted, or when no
	/// slot is free.
	/// </summary>
	private void EquipHero(int heroPos, int itemIndex)
	{
		if (mHeroInventory.DragHeroItem.IsMoving)
		{
			return;
		}
		int targetIndex = 0;
		Transform nextFrameTrans = GetNextFrameTrans(out targetIndex, heroPos);
		if (nextFrameTrans == null)
		{
			return;
		}
		Panel_HeroInventory.HeroItemObj heroItemObj = mHeroInventory.HeroItemList[itemIndex];
		Transform transform = heroItemObj.View.transform;
		// The slot is filled and the disabled set rebuilt only in the callback, after the 0.4
		// second move finishes.
		mHeroInventory.DragHeroItem.SetMoveAni(transform, nextFrameTrans, 0.4f, delegate
		{
			mHeroGroup.AddHeroOnPos(targetIndex, heroPos);
			mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
			mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
		});
	}

	/// <summary>
	/// Scans all slots once: returns null as soon as the hero is found in any slot, otherwise
	/// returns the view of the first slot with a negative HeroPos. Example: HeroPos [3,-1,-1] and
	/// hero 5 give slot 1; hero 3 gives null.
	/// </summary>
	private Transform GetNextFrameTrans(out int targetIndex, int heroPos)
	{
		targetIndex = -1;
		List<Panel_HeroGroup.HeroObj> heroObjList = mHeroGroup.HeroObjList;
		for (int i = 0; i < heroObjList.Count; i++)
		{
			if (heroObjList[i].HeroPos == heroPos)
			{
				return null;
			}
			if (heroObjList[i].HeroPos < 0 && targetIndex == -1)
			{
				targetIndex = i;
			}
		}
		if (targetIndex == -1)
		{
			return null;
		}
		return heroObjList[targetIndex].View.transform;
	}

	/// <summary>
	/// False sets info mode: slots can't be unloaded, and a swap inside the group is sent through
	/// SwitchEqupHeroPos. True sets edit mode: unloading is allowed, swaps are unhooked, and the
	/// inventory opens with a copy of the developed heroes, with already slotted ones disabled.
	/// </summary>
	private void OpenHeroInventory(bool open)
	{
		if (!open)
		{
			mHeroGroup.CanUnLoadHero = false;
			mIsHeroInventoryOpen = false;
			mViewObj.PanelInventory.gameObject.SetActive(false);
			mViewObj.PanelRaceInfo.SetActive(true);
			mHeroGroup.OnChangeHeroPosDel = delegate(int originIndex, int targetIndex)
			{
				SwitchEqupHeroPos(originIndex, targetIndex);
			};
		}
		else
		{
			mHeroGroup.CanUnLoadHero = true;
			mIsHeroInventoryOpen = true;
			mViewObj.PanelRaceInfo.SetActive(false);
			mViewObj.PanelInventory.gameObject.SetActive(true);
			mHeroGroup.OnChangeHeroPosDel = null;
			List<HeroItem> developedHeroAllCopy = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
			mHeroInventory.OpenPanel(developedHeroAllCopy);
			mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
			mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
		}
		// The change and save buttons are always shown opposite each other, matching the mode.
		mViewObj.BtnChangeGroup.gameObject.SetActive(!open);
		mViewObj.BtnSaveGroup.gameObject.SetActive(open);
	}

	/// <summary>
	/// An unchanged lineup leaves edit mode without a request. Fewer than
	/// min_grade_race_format_hero filled slots shows a warning and stays in edit mode; otherwise
	/// the lineup is sent, and the reply rebuilds the group and returns to info mode.
	/// </summary>
	private void BtnEvt_SaveHeroGroup()
	{
		// The snapshot is null when Init opened edit mode by itself, so that case always takes the
		// request path.
		if (mHeroPosArray != null && mHeroPosArray.Length == mHeroGroup.HeroPosArray.Length)
		{
			bool flag = true;
			for (int i = 0; i < mHeroPosArray.Length; i++)
			{
				if (mHeroPosArray[i] != mHeroGroup.HeroPosArray[i])
				{
					flag = false;
					break;
				}
			}
			if (flag)
			{
				OpenHeroInventory(false);
				return;
			}
		}
		Dictionary<int, int> heroPosDic = GetHeroPosDic(mHeroGroup.HeroPosArray);
		if (heroPosDic.Count < GameConstUtils.min_grade_race_format_hero)
		{
			UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_ZHEN_RONG_REN_SHU_BU_ZU);
		}
		else
		{
			RegisterNetCodeHandlerSym(SymmetricEnum.GradeRaceChangeFormat, delegate
			{
				UIRootMgr.Instance.IsLoading = false;
				FreshHeroGroup(PlayerPrefsBridge.Instance.GradeRaceAccessor.GradeRaceFormat);
				OpenHeroInventory(false);
			});
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GradeRaceChangeFormat(heroPosDic), true);
		}
	}

	/// <summary>
	/// Reverse of FreshHeroGroup: keeps only non-negative entries, keyed by slot index. [12,-1,7]
	/// becomes {0:12, 2:7}, whose Count of 2 is the filled-slot number used in the minimum check.
	/// </summary>
	private Dictionary<int, int> GetHeroPosDic(int[] heroPosArray)
	{
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		for (int i = 0; i < heroPosArray.Length; i++)
		{
			if (heroPosArray[i] >= 0)
			{
				dictionary.Add(i, heroPosArray[i]);
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Reads GradeRaceInfo or JuniorRaceInfo depending on IsGradeRace, then fills every label. It
	/// also runs after each battle reply, so shared state is reset before the stage branches.
	/// </summary>
	private void InitMyRaceInfo()
	{
		if (mRaceInfoObj == null)
		{
			mRaceInfoObj = new MyRaceInfoObj(mViewObj.PanelRaceInfo.GetComponent<UIViewBase>());
		}
		GradeRaceAccessor gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
		GradeRaceBase gradeRaceBase = (gradeRaceAccessor.IsGradeRace ? gradeRaceAccessor.GradeRaceInfo : gradeRaceAccessor.JuniorRaceInfo);
		// A junior player stage with a negative rank means the player was never placed: the start
		// button is disabled and the info area is replaced by a message.
		if (!gradeRaceAccessor.IsGradeRace && gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkPlayer && gradeRaceBase.MyPointRank < 0)
		{
			mViewObj.BtnStartBattle.Enabled = false;
			mViewObj.RaceInfo.SetActive(false);
			mViewObj.Text_NoBattle.text = LangMgr.GetText("未入排位赛");
			mViewObj.Text_NoBattle.gameObject.SetActive(true);
		}
		else
		{
			mViewObj.BtnStartBattle.Enabled = true;
			mViewObj.RaceInfo.SetActive(true);
			mViewObj.Text_NoBattle.gameObject.SetActive(false);
		}
		mRaceInfoObj.TextTitle_BiSaiXinXi.text = LangMgr.GetText("比赛信息");
		int maxChallengeNum = 0;
		string stageText = string.Empty;
		// Defaults are restored first: start shown, restart hidden, result tips hidden, VS info
		// shown. The branches below override only what differs.
		mViewObj.BtnRestart.gameObject.SetActive(false);
		mViewObj.BtnStartBattle.gameObject.SetActive(true);
		mRaceInfoObj.ResultTips.gameObject.SetActive(false);
		mRaceInfoObj.VsInfo.SetActive(true);
		if (gradeRaceAccessor.IsGradeRace)
		{
			stageText = LangMgr.GetTextFormat("所在小组：第{0}组", gradeRaceBase.MyTeamIndex + 1);
			maxChallengeNum = GameConstUtils.max_grade_race_challenge_num;
		}
		else if (gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc)
		{
			stageText = LangMgr.GetText("所在阶段：入围赛");
			maxChallengeNum = GameConstUtils.max_junior_race_pk_npc_challenge_num;
			// Once every PkNpc battle is used without PkNpcSuccess, the start button gives way to
			// a restart button; after success, a result tip is shown and starting stays disabled.
			if (gradeRaceBase.BattleNum >= maxChallengeNum && !gradeRaceBase.PkNpcSuccess)
			{
				mRaceInfoObj.TextTip_Result.text = LangMgr.GetText("未获得小组冠军，请重新完成入围赛");
				mRaceInfoObj.ResultTips.gameObject.SetActive(true);
				mRaceInfoObj.VsInfo.SetActive(false);
				UIExtend.SetOnAduioClick(mViewObj.BtnRestart, BtnEvt_RestartJuniorRace);
				mViewObj.BtnRestart.gameObject.SetActive(true);
				mViewObj.BtnStartBattle.gameObject.SetActive(false);
			}
			else if (gradeRaceBase.PkNpcSuccess)
			{
				mRaceInfoObj.TextTip_Result.text = LangMgr.GetText("恭喜晋级至排位赛，请等待排位赛开启");
				mRaceInfoObj.ResultTips.gameObject.SetActive(true);
				mRaceInfoObj.VsInfo.SetActive(false);
				mViewObj.BtnStartBattle.Enabled = false;
			}
		}
		else if (gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkPlayer)
		{
			stageText = LangMgr.GetText("所在阶段：排位赛");
			maxChallengeNum = GameConstUtils.max_junior_race_pk_player_challenge_num;
		}
		// If no stage branch matched, the maximum shows as 0.
		mRaceInfoObj.TextRemainNum.text = LangMgr.GetTextFormat("本轮场次：{0}/{1}", gradeRaceBase.BattleNum, maxChallengeNum);
		// Ranks are zero-based and shown plus one. A negative rank gets a placeholder, and
		// anything above 1000 shows 1000+. So rank 0 shows 1, rank 1000 shows 1001, and rank 1001
		// shows 1000+.
		string rankText = (gradeRaceBase.MyPointRank + 1).ToString();
		if (gradeRaceBase.MyPointRank < 0)
		{
			rankText = "无";
		}
		else if (gradeRaceBase.MyPointRank > 1000)
		{
			rankText = "1000+";
		}
		mRaceInfoObj.TextMyRank.text = LangMgr.GetTextFormat("当前排名：{0}", rankText);
		mRaceInfoObj.TextMyPoint.text = LangMgr.GetTextFormat("我的积分：{0}", gradeRaceBase.MyPoint);
		mRaceInfoObj.TextTeam.text = stageText;
		mRaceInfoObj.TextWinLose.text = LangMgr.GetTextFormat("胜/负场次：{0}/{1}", gradeRaceBase.ChallengeWinNum, gradeRaceBase.ChallengeFailNum);
		int maxBattleDay = GradeRaceAccessor.GetMaxBattleDayNum(gradeRaceAccessor.IsGradeRace);
		// FreshDay is zero-based and shown plus one, against GetMaxBattleDayNum for the current
		// league type.
		mRaceInfoObj.TextGradeNum.text = LangMgr.GetTextFormat("当前轮次：{0}/{1}", gradeRaceBase.FreshDay + 1, maxBattleDay);
		mRaceInfoObj.TextName0.text = PlayerPrefsBridge.Instance.PlayerData.Name;
		mRaceInfoObj.TextName1.text = gradeRaceBase.NextBattleEnemy;
		mRaceInfoObj.Text_Zhan.text = LangMgr.GetText("战");
		UIExtend.SetOnAduioClick(mRaceInfoObj.BtnPointRank, BtnEvt_OpenPointRank);
		// InitTime gets the raw zero-based rank to work out results.
		InitTime(gradeRaceAccessor, gradeRaceBase.MyPointRank);
	}

	/// <summary>
	/// Each check returns only when ShowStatus returns true, so a false return lets the request go
	/// through. Graded checks run in order: challenge count, competition end, today's start, then
	/// today's end. Junior checks only the count limit for the current stage.
	/// </summary>
	private void BtnEvt_StartBattle()
	{
		GradeRaceAccessor gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
		if (gradeRaceAccessor.IsGradeRace)
		{
			if (gradeRaceAccessor.GradeRaceInfo.BattleNum >= GameConstUtils.max_grade_race_challenge_num && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOBBY_WARN_TIAO_ZHAN_CI_SHU_BU_ZU))
			{
				return;
			}
			long curTimeStampMsSecond = AppTimer.CurTimeStampMsSecond;
			if (curTimeStampMsSecond > gradeRaceAccessor.GradeRaceCompeteEndTime && UIRootMgr.Instance.MessageBox.ShowStatus("比斗已结束"))
			{
				return;
			}
			long gradeRaceStartTime = GradeRaceAccessor.GetGradeRaceStartTime(true);
			if (curTimeStampMsSecond < gradeRaceStartTime && UIRootMgr.Instance.MessageBox.ShowStatus("比斗未开始"))
			{
				return;
			}
			long gradeRaceEndToadyTime = GradeRaceAccessor.GetGradeRaceEndToadyTime();
			if (curTimeStampMsSecond > gradeRaceEndToadyTime && UIRootMgr.Instance.MessageBox.ShowStatus("比斗已结束"))
			{
				return;
			}
			RegisterNetCodeHandlerSym(SymmetricEnum.GradeRaceChallenge, S2C_StartBattle);
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GradeRaceChallenge(), true);
		}
		else
		{
			GradeRaceBase juniorRaceInfo = gradeRaceAccessor.JuniorRaceInfo;
			if (gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc)
			{
				if (gradeRaceAccessor.JuniorRaceInfo.BattleNum >= GameConstUtils.max_junior_race_pk_npc_challenge_num && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOBBY_WARN_TIAO_ZHAN_CI_SHU_BU_ZU))
				{
					return;
				}
			}
			else if (gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkPlayer && gradeRaceAccessor.JuniorRaceInfo.BattleNum >= GameConstUtils.max_junior_race_pk_player_challenge_num && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOBBY_WARN_TIAO_ZHAN_CI_SHU_BU_ZU))
			{
				return;
			}
			RegisterNetCodeHandlerSym(SymmetricEnum.JuniorRaceChallenge, S2C_StartBattle);
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_JuniorRaceChallenge(), true);
		}
	}

	/// <summary>
	/// The reply body isn't read here; the info panel is redrawn from the accessor state.
	/// </summary>
	private void S2C_StartBattle(BinaryReader ios)
	{
		UIRootMgr.Instance.IsLoading = false;
		InitMyRaceInfo();
	}

	/// <summary>
	/// In the graded league, the cached rank list is used without a request until
	/// NextPullGradeRaceRank; after that it is fetched again. The junior league always requests,
	/// telling the server whether it is in the PkNpc stage.
	/// </summary>
	private void BtnEvt_OpenPointRank()
	{
		GradeRaceAccessor gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
		if (gradeRaceAccessor.IsGradeRace)
		{
			if (AppTimer.CurTimeStampMsSecond < gradeRaceAccessor.NextPullGradeRaceRank)
			{
				Window_RaceRank window_RaceRank = UIRootMgr.Instance.OpenWindow<Window_RaceRank>(WinName.Window_RaceRank);
				window_RaceRank.OpenWindow();
				int max_grade_race_upgrade_num = GameConstUtils.max_grade_race_upgrade_num;
				int max_grade_race_degrade_num = GameConstUtils.max_grade_race_degrade_num;
				int max_grade_race_group_member = GameConstUtils.max_grade_race_group_member;
				// True at or above max_grade_race_level; only then is each entry also marked for
				// the champion race when its Rank is below RankToChampion.
				bool flag = gradeRaceAccessor.GradeRaceIndex >= GameConstUtils.max_grade_race_level;
				List<RaceRankItemWithGradeRise> list = new List<RaceRankItemWithGradeRise>();
				List<RankPlayerItemWinFailNum> gradeRacePoinRankList = gradeRaceAccessor.GradeRacePoinRankList;
				for (int i = 0; i < gradeRacePoinRankList.Count; i++)
				{
					RaceRankItemWithGradeRise item = new RaceRankItemWithGradeRise(gradeRacePoinRankList[i]);
					item.State = GradeRaceAccessor.GetGradeRacePromoted(item.Rank, max_grade_race_upgrade_num, max_grade_race_degrade_num, max_grade_race_group_member, flag);
					if (flag)
					{
						item.RiseToChampionRace = item.Rank < gradeRaceAccessor.RankToChampion;
					}
					list.Add(item);
				}
				window_RaceRank.Init(list, true);
			}
			else
			{
				RegisterNetCodeHandlerSym(SymmetricEnum.PullGradeRaceRank, S2C_PullPointRank);
				GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullGradeRaceRank(), true);
			}
		}
		else
		{
			RegisterNetCodeHandlerSym(SymmetricEnum.PullJuniorRaceRank, S2C_PullPointRank);
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullJuniorRaceRank(gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc), true);
		}
	}

	/// <summary>
	/// The graded path builds the same annotated list as the cached path in BtnEvt_OpenPointRank.
	/// The junior path picks the list by stage and passes the player's own rank; any other stage
	/// shows an empty list.
	/// </summary>
	private void S2C_PullPointRank(BinaryReader ios)
	{
		UIRootMgr.Instance.IsLoading = false;
		List<RankPlayerItemWinFailNum> list = new List<RankPlayerItemWinFailNum>();
		GradeRaceAccessor gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
		if (gradeRaceAccessor.IsGradeRace)
		{
			list = gradeRaceAccessor.GradeRacePoinRankList;
			int max_grade_race_upgrade_num = GameConstUtils.max_grade_race_upgrade_num;
			int max_grade_race_degrade_num = GameConstUtils.max_grade_race_degrade_num;
			int max_grade_race_group_member = GameConstUtils.max_grade_race_group_member;
			bool flag = gradeRaceAccessor.GradeRaceIndex >= GameConstUtils.max_grade_race_level;
			List<RaceRankItemWithGradeRise> list2 = new List<RaceRankItemWithGradeRise>();
			for (int i = 0; i < list.Count; i++)
			{
				RaceRankItemWithGradeRise item = new RaceRankItemWithGradeRise(list[i]);
				item.State = GradeRaceAccessor.GetGradeRacePromoted(item.Rank, max_grade_race_upgrade_num, max_grade_race_degrade_num, max_grade_race_group_member, flag);
				if (flag)
				{
					item.RiseToChampionRace = item.Rank < gradeRaceAccessor.RankToChampion;
				}
				list2.Add(item);
			}
			Window_RaceRank window_RaceRank = UIRootMgr.Instance.OpenWindow<Window_RaceRank>(WinName.Window_RaceRank);
			window_RaceRank.OpenWindow();
			window_RaceRank.Init(list2, true);
			return;
		}
		if (gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc)
		{
			list = gradeRaceAccessor.GetPkNpcRankList();
		}
		else if (gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkPlayer)
		{
			list = gradeRaceAccessor.PkPlayerPoinRankList;
		}
		int myPointRank = gradeRaceAccessor.JuniorRaceInfo.MyPointRank;
		Window_RaceRank window_RaceRank2 = UIRootMgr.Instance.OpenWindow<Window_RaceRank>(WinName.Window_RaceRank);
		window_RaceRank2.OpenWindow();
		window_RaceRank2.Init(list, myPointRank, true);
	}

	/// <summary>
	/// Picks the countdown target and its label first, then sets the VS info and result tip from
	/// where the current time falls.
	/// </summary>
	private void InitTime(GradeRaceAccessor raceAccessor, int selfRank)
	{
		mIsFreshTime = true;
		long curTimeStampMsSecond = AppTimer.CurTimeStampMsSecond;
		if (!raceAccessor.IsGradeRace)
		{
			// Junior timing: in PkNpc before its end, count to its start if that is still ahead,
			// otherwise to its end. Otherwise count to PkPlayer's start if it is ahead, else to
			// PkPlayer's end.
			if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc && curTimeStampMsSecond < raceAccessor.PkNpcEndTime)
			{
				if (raceAccessor.PkNpcStartTime > AppTimer.CurTimeStampMsSecond)
				{
					mRaceInfoObj.TextTitleTime.text = LangMgr.GetText("距离比赛开始剩余时间：");
					mNextTime = raceAccessor.PkNpcStartTime;
				}
				else
				{
					mRaceInfoObj.TextTitleTime.text = LangMgr.GetText("距离本轮结束剩余时间：");
					mNextTime = raceAccessor.PkNpcEndTime;
				}
			}
			else if (curTimeStampMsSecond < raceAccessor.PkPlayerStartTime)
			{
				mRaceInfoObj.TextTitleTime.text = LangMgr.GetText("距离下轮开始剩余时间：");
				mNextTime = raceAccessor.PkPlayerStartTime;
			}
			else
			{
				mRaceInfoObj.TextTitleTime.text = LangMgr.GetText("距离本轮结束剩余时间：");
				mNextTime = raceAccessor.PkPlayerEndTime;
			}
		}
		else if (curTimeStampMsSecond > raceAccessor.GradeRaceCompeteEndTime)
		{
			// This target is already past, so the FreshTime call below blanks both time labels and
			// stops polling.
			mNextTime = raceAccessor.GradeRaceCompeteEndTime;
			mRaceInfoObj.TextTitleTime.text = LangMgr.GetText("距离本轮结束剩余时间：");
		}
		else
		{
			long gradeRaceStartTime = GradeRaceAccessor.GetGradeRaceStartTime(true);
			if (curTimeStampMsSecond < gradeRaceStartTime)
			{
				mNextTime = gradeRaceStartTime;
				mRaceInfoObj.TextTitleTime.text = LangMgr.GetText("距离本轮开始剩余时间：");
			}
			else
			{
				long gradeRaceEndToadyTime = GradeRaceAccessor.GetGradeRaceEndToadyTime();
				if (curTimeStampMsSecond < gradeRaceEndToadyTime)
				{
					mNextTime = gradeRaceEndToadyTime;
					mRaceInfoObj.TextTitleTime.text = LangMgr.GetText("距离本轮结束剩余时间：");
					mRaceInfoObj.VsInfo.SetActive(true);
					mRaceInfoObj.TextTip_Result.gameObject.SetActive(false);
				}
				else if (curTimeStampMsSecond >= raceAccessor.GradeRaceNextRefreshTime - 60000)
				{
					mRaceInfoObj.VsInfo.SetActive(false);
					mRaceInfoObj.TextTip_Result.gameObject.SetActive(true);
					mRaceInfoObj.TextTip_Result.text = LangMgr.GetText("结算中");
				}
				else
				{
					mRaceInfoObj.VsInfo.SetActive(true);
					mRaceInfoObj.TextTip_Result.gameObject.SetActive(false);
					// Between today's end and the settling minute, the countdown targets the next
					// start, from GetGradeRaceStartTime(false).
					mNextTime = GradeRaceAccessor.GetGradeRaceStartTime(false);
					mRaceInfoObj.TextTitleTime.text = LangMgr.GetText("距离本轮开始剩余时间：");
				}
			}
		}
		// Runs once right away so the labels are correct before the first polled refresh; this
		// call may already clear mIsFreshTime.
		FreshTime();
		if (!raceAccessor.IsGradeRace)
		{
			// Once the junior player stage's target has passed, IsPromotedToGradeRace on the
			// player's rank picks which result text is shown.
			if (raceAccessor.JuniorRaceStage == JuniorRaceStage.PkPlayer && AppTimer.CurTimeStampMsSecond > mNextTime)
			{
				mRaceInfoObj.VsInfo.SetActive(false);
				mRaceInfoObj.TextTip_Result.gameObject.SetActive(true);
				if (GradeRaceAccessor.IsPromotedToGradeRace(selfRank))
				{
					mRaceInfoObj.TextTip_Result.text = LangMgr.GetText("已晋级到正式联赛");
				}
				else
				{
					mRaceInfoObj.TextTip_Result.text = LangMgr.GetText("晋级正式联赛失败");
				}
			}
		}
		else if (AppTimer.CurTimeStampMsSecond > raceAccessor.GradeRaceCompeteEndTime)
		{
			mRaceInfoObj.VsInfo.SetActive(false);
			mRaceInfoObj.TextTip_Result.gameObject.SetActive(true);
			StringBuilder stringBuilder = new StringBuilder();
			// The champion-race line, when it applies, comes before the tier result.
			if (raceAccessor.IsSelfRiseToChampionRace())
			{
				stringBuilder.Append(LangMgr.GetText("成功晋级冠军赛\r\n"));
			}
			int max_grade_race_upgrade_num = GameConstUtils.max_grade_race_upgrade_num;
			int max_grade_race_degrade_num = GameConstUtils.max_grade_race_degrade_num;
			int max_grade_race_group_member = GameConstUtils.max_grade_race_group_member;
			bool flag = raceAccessor.GradeRaceIndex >= GameConstUtils.max_grade_race_level;
			int gradeRacePromoted = GradeRaceAccessor.GetGradeRacePromoted(selfRank, max_grade_race_upgrade_num, max_grade_race_degrade_num, max_grade_race_group_member, flag);
			// A result of -1 shows demotion, 0 shows the tier kept, and any other value shows
			// promotion.
			if (gradeRacePromoted == -1)
			{
				stringBuilder.Append(LangMgr.GetText("遗憾降级"));
			}
			else if (gradeRacePromoted == 0)
			{
				stringBuilder.Append(LangMgr.GetText("保级成功"));
			}
			else
			{
				stringBuilder.Append(LangMgr.GetText("成功晋级"));
			}
			mRaceInfoObj.TextTip_Result.text = stringBuilder.ToString();
		}
		else if (curTimeStampMsSecond >= raceAccessor.GradeRaceNextRefreshTime - 60000)
		{
			mRaceInfoObj.VsInfo.SetActive(false);
			mRaceInfoObj.TextTip_Result.gameObject.SetActive(true);
		}
		else
		{
			mRaceInfoObj.VsInfo.SetActive(true);
			mRaceInfoObj.TextTip_Result.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// On the reply, the whole screen is rebuilt through Init, which also picks the edit or info
	/// mode again.
	/// </summary>
	private void BtnEvt_RestartJuniorRace()
	{
		RegisterNetCodeHandlerSym(SymmetricEnum.JuniorRaceRestart, delegate
		{
			UIRootMgr.Instance.IsLoading = false;
			Init();
		});
		GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_JuniorRaceRestart(), true);
	}

	private void FreshTime()
	{
		// Remaining time is in milliseconds; dividing by 1000 drops the fraction, so 90500 ms
		// shows as 90 seconds.
		long num = mNextTime - AppTimer.CurTimeStampMsSecond;
		if (num > 0)
		{
			mRaceInfoObj.TextTime.text = TUtility.GetStringTime(num / 1000, TimeUnit.Second);
		}
		else
		{
			// Once the target is reached, both labels are blanked and polling stops until InitTime
			// runs again.
			mRaceInfoObj.TextTitleTime.text = string.Empty;
			mRaceInfoObj.TextTime.text = string.Empty;
			mIsFreshTime = false;
		}
	}

	private void Update()
	{
		// Refreshes only on frames whose Time.frameCount is a multiple of 30, for example about
		// twice a second at 60 frames per second.
		if (mIsFreshTime && Time.frameCount % 30 == 0)
		{
			FreshTime();
		}
	}
}
