/*
 * Runs the grade race formation screen, built from a fixed-size hero group panel and a hero
 * inventory panel. OpenWindow creates the view references and adds the group panel once, then Init
 * wires callbacks, fills the slots from the accessor's GradeRaceFormat and picks a starting mode.
 * OpenHeroInventory switches between two modes. In view mode the inventory is hidden, and swapping
 * two group slots sends the new formation to the server at once. In edit mode, inventory heroes
 * can be dragged or double-clicked into empty slots or unloaded, and saving sends the formation.
 * In both cases the server reply reloads the slots from the accessor and returns to view mode; the
 * mode also decides whether a child tab window is shown.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class WindowBig_GradeRace : WindowBase
{
	private ViewObj mViewObj;

	private Panel_HeroGroup mHeroGroup;

	private Panel_HeroInventory mHeroInventory;

	private bool mIsHeroInventoryOpen;

	/// <summary>
	/// Copy of the group slots taken when the change button is pressed; the save handler compares
	/// against it to skip an unchanged save, and it stays null until that first press.
	/// </summary>
	private int[] mHeroPosArray;

	#region Open & Close

	public void OpenWindow()
	{
		// View references are looked up once and reused on later opens.
		if (mViewObj == null) mViewObj = new ViewObj(mViewBase);

		base.OpenWin();

		// The group panel is created and initialised only once, with max_grade_race_format_hero
		// slots tied to this window's name.
		if (mHeroGroup == null)
		{
			mHeroGroup = AddSubPanel<Panel_HeroGroup>(mViewObj.Heros);
			mHeroGroup.InitPanel(GameConstUtils.max_grade_race_format_hero, WinName.WindowBig_GradeRace);
		}

		mHeroGroup.OpenPanel();

		// Init runs on every open, so the slot contents and the starting mode are recomputed each
		// time from the accessor.
		Init();
	}

	#endregion

	public override void FreshConstText()
	{
		mViewObj.TextTitleBattle.text = LangMgr.GetText("比赛背景");
		base.FreshConstText();
	}

	#region 初始化

	private void Init()
	{
		// Must run before OpenHeroInventory below, because edit mode calls into mHeroInventory,
		// which is created here.
		InitHeroGroup();

		mIsHeroInventoryOpen = false;

		var gradeRaceAccessor = PlayerPrefsBridge.Instance.GradeRaceAccessor;
		FreshHeroGroup(gradeRaceAccessor.GradeRaceFormat);

		// The senior race always starts in view mode; only the junior branch can start straight in
		// edit mode.
		if (gradeRaceAccessor.IsGradeRace)
		{
			UIExtend.SetOnAduioClick(mViewObj.BtnQA, () => { UIRootMgr.Instance.Introduce.ShowIntroduce("desc_grade_race_senior"); });
			mViewObj.TextRule.text = CLobbyDialogue.GetDescStr("desc_grade_race_rule");

			mViewObj.BtnTitle.TextDisable.text = GradeRaceAccessor.GetGradeRaceName(gradeRaceAccessor.GradeRaceIndex);

			OpenHeroInventory(false);
		}
		else
		{
			UIExtend.SetOnAduioClick(mViewObj.BtnQA, () => { UIRootMgr.Instance.Introduce.ShowIntroduce("desc_grade_race_junior"); });
			mViewObj.TextRule.text = CLobbyDialogue.GetDescStr("desc_grade_junior_race_rule");

			mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText("新手联赛");

			// In the junior PkNpc stage with no stored heroes, the screen opens in edit mode so
			// heroes can be chosen; mHeroPosArray is not set on this path.
			if (gradeRaceAccessor.JuniorRaceStage == JuniorRaceStage.PkNpc
			    && gradeRaceAccessor.GradeRaceFormat.Count <= 0)
			{
				OpenHeroInventory(true);
			}
			else
			{
				OpenHeroInventory(false);
			}
		}

		UIExtend.SetOnAduioClick(mViewObj.BtnChangeGroup, () =>
		{
			// Building a new array means later edits to the group's slots don't alter this
			// snapshot.
			mHeroPosArray = new List<int>(mHeroGroup.HeroPosArray).ToArray();
			OpenHeroInventory(true);
		});

		UIExtend.SetOnAduioClick(mViewObj.BtnSaveGroup, BtnEvt_SaveHeroGroup);

		UIExtend.SetOnAduioClick(mViewObj.BtnBack, () =>
		{
			CloseWindow();
			LobbySceneMainUIMgr.Instance.TurnToMainLobby();
		});

		// After a hero is unloaded, the disabled list is rebuilt from the current slots, so that
		// hero can be picked again from the inventory.
		mHeroGroup.OnUnLoadHeroDel = (heroPos) =>
		{
			mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
			mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
		};
	}

	/// <summary>
	/// Turns a slot-to-hero dictionary into a fixed array with -1 for empty slots; with 5 slots,
	/// {0:7, 2:3} becomes [7,-1,3,-1,-1], and keys at or past the slot count are ignored.
	/// </summary>
	private void FreshHeroGroup(Dictionary<int, int> equipHeroPosDic)
	{
		var heroPosList = new int[GameConstUtils.max_grade_race_format_hero];
		for (int i = 0; i < heroPosList.Length; i++)
		{
			if (equipHeroPosDic.ContainsKey(i))
			{
				heroPosList[i] = equipHeroPosDic[i];
			}
			else
			{
				heroPosList[i] = -1;
			}
		}

		mHeroGroup.InitGroup(heroPosList);
	}

	private void InitHeroGroup()
	{
		if (mHeroInventory == null)
		{
			mHeroInventory = AddSubPanel<Panel_HeroInventory>(mViewObj.Panel_HeroInventory, mViewObj.PanelInventory);
		}

		// A long press opens the intro window for that hero, if the inventory position resolves to
		// one.
		mHeroInventory.SetItemLongPressDel((heroPos) =>
		{
			var heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
			if (heroItem != null)
			{
				UIRootMgr.Instance.OpenWindow<Window_HeroIntro>(WinName.Window_HeroIntro).OpenWindow(heroItem);
			}
		});

		// A double click sets up the drag item's look, then EquipHero animates it into the first
		// free slot.
		mHeroInventory.SetItemDoubleClickDel((itemIndex, heroPos) =>
		{
			var heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
			if (heroItem != null)
			{
				var career = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species,
					heroItem.GetCurCareer());
				mHeroInventory.DragHeroItem.Init(heroItem, career);

				EquipHero(heroPos, itemIndex);
			}
		});

		mHeroInventory.SetItemDragBeginDel((itemIndex, heroPos) =>
		{
			// The drag visual starts only when the item index is inside HeroItemList; the rest of
			// the setup runs either way.
			if (itemIndex < mHeroInventory.HeroItemList.Count)
			{
				mHeroInventory.DragHeroItem.BeginDrag(mHeroInventory.HeroItemList[itemIndex].View.transform,
					WinName.WindowBig_GradeRace);
			}

			// Tells the group which hero is being dragged; OnEquipHero rebuilds the disabled list
			// once a drop lands in a slot.
			mHeroGroup.CurDragHeroPos = heroPos;
			mHeroGroup.OnEquipHero = (frameIndex, dragHeroPos) =>
			{
				mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
				mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
			};

			var heroData = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
			if (heroData != null)
			{
				var career =
					CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroData.MyHero.Species,
						heroData.GetCurCareer());
				mHeroInventory.DragHeroItem.Init(heroData, career);
			}
		});

		mHeroInventory.SetItemDragEndDel(() =>
		{
			mHeroInventory.DragHeroItem.EndDrag();

			// On release, OnAttach is given null and CurDragHeroPos is reset to -1, meaning no
			// drag is in progress.
			mHeroGroup.OnAttach(null);

			mHeroGroup.CurDragHeroPos = -1;
		});
	}

	#endregion

	#region 英雄位置交换

	/// <summary>
	/// Swaps the two slots on a copy, so the panel's own array is untouched until the server reply
	/// reloads it; [7,-1,3] with origin 0 and target 2 becomes [3,-1,7], which is sent as {0:3,
	/// 2:7}.
	/// </summary>
	private void SwitchEqupHeroPos(int originIndex, int targetIndex)
	{
		var pos_array = new List<int>(mHeroGroup.HeroPosArray);

		var temp = pos_array[targetIndex];
		pos_array[targetIndex] = pos_array[originIndex];
		pos_array[originIndex] = temp;

		var equip_hero_dic = GetHeroPosDic(pos_array.ToArray());
		// The reply handler is registered before the send so that the response is caught.
		RegisterNetCodeHandlerSym(SymmetricEnum.GradeRaceChangeFormat, (BinaryReader ios) =>
		{
			UIRootMgr.Instance.IsLoading = false;

			FreshHeroGroup(PlayerPrefsBridge.Instance.GradeRaceAccessor.GradeRaceFormat);
			OpenHeroInventory(false);
		});
		GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GradeRaceChangeFormat(equip_hero_dic));
	}

	#endregion

	#region 添加英雄卡牌

	/// <summary>
	/// Ignores the call while a move animation is running or when no free slot is found, then
	/// animates the inventory card into the slot over 0.4 seconds and commits it only when the
	/// animation ends.
	/// </summary>
	private void EquipHero(int heroPos, int itemIndex)
	{
		if (mHeroInventory.DragHeroItem.IsMoving) return;

		int targetIndex = 0;
		var targetTrans = GetNextFrameTrans(out targetIndex, heroPos);

		if (targetTrans == null)
		{
			return;
		}

		var heroItem = mHeroInventory.HeroItemList[itemIndex];

		var originTrans = heroItem.View.transform;

		mHeroInventory.DragHeroItem.SetMoveAni(originTrans, targetTrans, 0.4f, () =>
			{
				// The hero is added only on completion, and the disabled list is then rebuilt, so
				// the card cannot be equipped twice.
				mHeroGroup.AddHeroOnPos(targetIndex, heroPos);
				mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
				mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
			}
		);
	}

	/// <summary>
	/// Returns the first empty slot (HeroPos below 0), or null when the hero is already in any slot
	/// or no slot is free; with slots [7,-1,-1], hero 3 gives index 1 and hero 7 gives null.
	/// </summary>
	private Transform GetNextFrameTrans(out int targetIndex, int heroPos)
	{
		targetIndex = -1;

		var heroObjList = new List<Panel_HeroGroup.HeroObj>();
		heroObjList = mHeroGroup.HeroObjList;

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

		if (targetIndex == -1) return null;

		return heroObjList[targetIndex].View.transform;
	}

	#endregion

	#region 操作

	/// <summary>
	/// The single place where the mode changes: it sets unload permission, inventory visibility,
	/// the swap callback, the button pair and the child tab window together.
	/// </summary>
	private void OpenHeroInventory(bool open)
	{
		if (!open)
		{
			// View mode: unloading is off, and reordering slots calls SwitchEqupHeroPos, which
			// saves immediately.
			mHeroGroup.CanUnLoadHero = false;

			mIsHeroInventoryOpen = false;
			mViewObj.PanelInventory.gameObject.SetActive(false);

			mHeroGroup.OnChangeHeroPosDel = (originIndex, targetIndex) => { SwitchEqupHeroPos(originIndex, targetIndex); };
		}
		else
		{
			// Edit mode: unloading is on, and the swap callback is cleared so that reordering does
			// not send requests.
			mHeroGroup.CanUnLoadHero = true;

			mIsHeroInventoryOpen = true;
			mViewObj.PanelInventory.gameObject.SetActive(true);

			mHeroGroup.OnChangeHeroPosDel = null;

			// The inventory is refilled from the developed heroes, and heroes already in the group
			// are disabled.
			var heroDatas = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
			mHeroInventory.OpenPanel(heroDatas);
			mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
			mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
		}

		{
			// Only one of the change and save buttons is visible at a time.
			mViewObj.BtnChangeGroup.gameObject.SetActive(!open);
			mViewObj.BtnSaveGroup.gameObject.SetActive(open);
		}

		var gradeRaceData = PlayerPrefsBridge.Instance.GradeRaceAccessor;

		// View mode opens the senior or junior child tab window to match the race type; edit mode
		// closes whichever child is current.
		if (gradeRaceData.IsGradeRace)
		{
			if (!open)
			{
				OpenChildTabWindow<Window_GradeRaceSenior>(WinName.Window_GradeRaceSenior).OpenWindow();
			}
			else
			{
				if (CurChildWindow != null)
				{
					CurChildWindow.CloseWindow(CloseActionType.None);
				}
			}
		}
		else
		{
			if (!open)
			{
				OpenChildTabWindow<Window_GradeRaceJunior>(WinName.Window_GradeRaceJunior).OpenWindow();
			}
			else
			{
				if (CurChildWindow != null)
				{
					CurChildWindow.CloseWindow(CloseActionType.None);
				}
			}
		}
	}

	/// <summary>
	/// When the slots match the snapshot taken on entering edit mode, it returns to view mode
	/// without a request; otherwise the filled slots are checked against the minimum before
	/// sending.
	/// </summary>
	private void BtnEvt_SaveHeroGroup()
	{
		if (mHeroPosArray != null && mHeroPosArray.Length == mHeroGroup.HeroPosArray.Length)
		{
			bool same = true;
			for (int i = 0; i < mHeroPosArray.Length; i++)
			{
				if (mHeroPosArray[i] != mHeroGroup.HeroPosArray[i])
				{
					same = false;
					break;
				}
			}

			if (same)
			{
				OpenHeroInventory(false);
				return;
			}
		}

		var new_hero_pos_dic = GetHeroPosDic(mHeroGroup.HeroPosArray);
		// For example, with a minimum of 3, slots [7,-1,3] give a count of 2, so a warning is
		// shown and edit mode stays open.
		if (new_hero_pos_dic.Count < GameConstUtils.min_grade_race_format_hero)
		{
			UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_ZHEN_RONG_REN_SHU_BU_ZU);
			return;
		}

		RegisterNetCodeHandlerSym(SymmetricEnum.GradeRaceChangeFormat, (BinaryReader ios) =>
		{
			UIRootMgr.Instance.IsLoading = false;

			FreshHeroGroup(PlayerPrefsBridge.Instance.GradeRaceAccessor.GradeRaceFormat);
			OpenHeroInventory(false);
		});
		GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GradeRaceChangeFormat(new_hero_pos_dic));
	}

	/// <summary>
	/// Maps slot index to hero position for non-negative entries only, so empty slots (-1) are left
	/// out of what is sent.
	/// </summary>
	private Dictionary<int, int> GetHeroPosDic(int[] heroPosArray)
	{
		var equip_hero_dic = new Dictionary<int, int>();
		for (int i = 0; i < heroPosArray.Length; i++)
		{
			if (heroPosArray[i] >= 0)
			{
				equip_hero_dic.Add(i, heroPosArray[i]);
			}
		}

		return equip_hero_dic;
	}

	#endregion

	/// <summary>
	/// Holds the named widgets fetched from the window's view at construction.
	/// </summary>
	public class ViewObj
	{
		public TextureButton BtnTitle;
		public UnityEngine.UI.Text TextTitle_ShouFa;
		public UnityEngine.UI.Text TextTitle_YuanJun;
		public UnityEngine.UI.Button BtnBack;

		// 公共 Item 0
		public GameObject Part_HeroInvenItem;

		// 公共 PanelInventory
		public Transform PanelInventory;
		public GameObject Panel_HeroInventory;
		public GameObject Heros;

		public TextButton BtnChangeGroup;
		public TextButton BtnSaveGroup;

		public UnityEngine.UI.Text TextTitleBattle;
		public UnityEngine.UI.Text TextRule;
		public UnityEngine.UI.Button BtnQA;

		public ViewObj(UIViewBase view)
		{
			BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
			TextTitle_ShouFa = view.GetCommon<UnityEngine.UI.Text>("TextTitle_ShouFa");
			TextTitle_YuanJun = view.GetCommon<UnityEngine.UI.Text>("TextTitle_YuanJun");
			BtnBack = view.GetCommon<UnityEngine.UI.Button>("BtnBack");

			Part_HeroInvenItem = view.GetCommon<GameObject>("Part_HeroInvenItem");

			PanelInventory = view.GetCommon<Transform>("PanelInventory");
			Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");
			Heros = view.GetCommon<GameObject>("Heros");

			BtnChangeGroup = view.GetCommon<TextButton>("BtnChangeGroup");
			BtnSaveGroup = view.GetCommon<TextButton>("BtnSaveGroup");

			TextTitleBattle = view.GetCommon<UnityEngine.UI.Text>("TextTitleBattle");
			TextRule = view.GetCommon<UnityEngine.UI.Text>("TextRule");
			BtnQA = view.GetCommon<UnityEngine.UI.Button>("BtnQA");
		}
	}
}
