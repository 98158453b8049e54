/*
 * Shows the special training map as a tree of opponent nodes, together with a hero info tab, a
 * panel for the selected opponent and a challenge button. Init loads the current map from
 * SpTrainAccessor and creates one HeroObj per member. It builds mMemberDic, which maps each member
 * id to the members that list it as a next member, and InitMemberTree uses that to place nodes and
 * connector lines. Init then sets each node's state and selects the current member. A challenge
 * sends a PVE enter request: the server reply refreshes the nodes, and the battle end callback
 * calls ShowTrainStatus, which offers a paid revive or settlement after a loss, and settlement
 * after the run is finished. Settlement sends TrainSpEnd and opens Window_SpTrainFinish with the
 * data it returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// /特训地图
/// </summary>
public class Window_SpTrainMap : WindowBase
{
	/// <summary>
	/// Widget references for the map screen, looked up once by name on the first OpenWindow.
	/// </summary>
	public class ViewObj
	{
		public Text TextEnemyName;
		public TextureButton BtnTitle;
		public TextButton TBtnChallenge;
		public GameObject ChallengeInfo;

		public Button BtnBack;
		public RawImage PicMap;

		public Text TextTitleMap;

		public Text TextEnemyDesc;
		public Text TextCondition;

		public RectTransform RootHeros;
		public GameObject Part_SpTrainHero;
		/// <summary>
		/// Highlight frame that is moved onto the selected node.
		/// </summary>
		public RectTransform Selected;



		public ViewObj(UIViewBase view)
		{
			TextEnemyName = view.GetCommon<Text>("TextEnemyName");
			BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
			TBtnChallenge = view.GetCommon<TextButton>("TBtnChallenge");
			ChallengeInfo = view.GetCommon<GameObject>("ChallengeInfo");
			BtnBack = view.GetCommon<Button>("BtnBack");
			PicMap = view.GetCommon<RawImage>("PicMap");
			TextTitleMap = view.GetCommon<Text>("TextTitleMap");
			TextEnemyDesc = view.GetCommon<Text>("TextEnemyDesc");
			TextCondition = view.GetCommon<Text>("TextCondition");
			RootHeros = view.GetCommon<RectTransform>("RootHeros");
			Part_SpTrainHero = view.GetCommon<GameObject>("Part_SpTrainHero");
			Selected = view.GetCommon<RectTransform>("Selected");

		}
	}

	/// <summary>
	/// One opponent node in the tree: its head art, state overlays, connector lines and a tip
	/// animation on its button.
	/// </summary>
	public class HeroObj : SmallViewObj
	{
		public Image Frame;
		public Image BgHead;
		public Image IconHead;
		public GameObject Empty;
		public GameObject Disable;
		public GameObject Challenged;

		public Button BtnHero;

		public GameObject LineL;
		public GameObject LineR;
		public RectTransform LineU;
		public RectTransform LineD;

		public DOTweenAnimation TipAni;

		public RectTransform RectTrans;

		public override void Init(UIViewBase view)
		{
			// Node views can be reused, so the lookup is skipped once View is set.
			if (this.View != null)
			{
				return;
			}

			base.Init(view);
			Frame = view.GetCommon<Image>("Frame");
			BgHead = view.GetCommon<Image>("BgHead");
			IconHead = view.GetCommon<Image>("IconHead");
			Empty = view.GetCommon<GameObject>("Empty");
			LineL = view.GetCommon<GameObject>("LineL");
			LineR = view.GetCommon<GameObject>("LineR");
			LineU = view.GetCommon<RectTransform>("LineU");
			LineD = view.GetCommon<RectTransform>("LineD");
			Disable = view.GetCommon<GameObject>("Disable");

			Challenged = view.GetCommon<GameObject>("Challenged");

			BtnHero = view.GetCommon<Button>("BtnHero");

			// The tween on the node's button, played as a hint on nodes that can be challenged.
			TipAni = BtnHero.GetComponent<DOTweenAnimation>();

			RectTrans = view.GetComponent<RectTransform>();

		}

		public void InitItem(SpTrainMember member, int heroLv)
		{
			// The button is disabled for any member that cannot be challenged, including locked
			// ones.
			this.BtnHero.enabled = member.CanChallenge;

			// Locked members show only the Empty placeholder and return before any head art is
			// loaded.
			if (!member.IsUnlcok)
			{
				this.Frame.gameObject.SetActive(false);
				this.Empty.gameObject.SetActive(true);
				return;
			}

			Empty.gameObject.SetActive(false);
			this.Frame.gameObject.SetActive(true);
			var cBattle = CBattleSetting.Fetcher.GetCBattleSettingNoCopy(member.CTrainSpMember.BattleID);
			// Head art comes from the first NPC career that the battle config returns for the
			// hero's level; if the list is empty, the sprites and colour are left unchanged.
			var cHeros = cBattle.GetNpcBookCareers(heroLv);
			CBookCareer cHero = cHeros.Count > 0 ? cHeros[0] : null;
			if (cHero != null)
			{
				this.BgHead.color = TUtility.Switch16ToColor(cHero.SpeciesColor);
				this.Frame.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite(cHero.HeadFrame);
				this.IconHead.overrideSprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(cHero.Head);
			}

			// A greyed overlay covers members that are already beaten or not challengeable; the
			// Challenged mark is shown only for beaten ones.
			this.Disable.SetActive(member.IsChallenged || !member.CanChallenge);
			this.Challenged.SetActive(member.IsChallenged);
		}
	}

	private ViewObj mViewObj;
	private Window_HeroInfo mWindow_HeroInfo;
	private List<HeroObj> mHeroObjs = new List<HeroObj>();
	/// <summary>
	/// Key is a member Idx; the value lists the members whose NextMember contains it, that is, its
	/// parents in the tree.
	/// </summary>
	private Dictionary<int, List<CTrainSpMember>> mMemberDic = new Dictionary<int, List<CTrainSpMember>>();
	private List<SpTrainMember> mTrainSpMembers = new List<SpTrainMember>();
	/// <summary>
	/// List index of the selected node, used to select it again after a revive.
	/// </summary>
	private int mCurSelectItemIndex;

	/// <summary>
	/// Tip tweens keyed by list index, holding only the challengeable members; they are rewound and
	/// cleared on each refresh.
	/// </summary>
	private Dictionary<int, DOTweenAnimation> mTipsAnimations = new Dictionary<int, DOTweenAnimation>();

	public Window_SpTrainMap()
	{
	}

	public void OpenWindow()
	{
		if (this.mViewObj == null)
		{
			this.mViewObj = new ViewObj(this.mViewBase);
		}

		this.OpenWin();
		this.Init();

	}

	public override void FreshInfo()
	{
		// Registers the reply handler for the enter-PVE request sent by BtnEvt_ChallengeMember.
		RegisterNetCodeHandlerSym(SymmetricEnum.TrainSpEnterPVE, S2C_TrainSpEnterPVE);
		base.FreshInfo();
	}

	private void Init()
	{
		// The back button leaves the training map for the daily activity window and closes
		// everything else.
		UIExtend.SetOnAduioClick(this.mViewObj.BtnBack, () =>
		{
			var window = UIRootMgr.Instance.OpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity, CloseUIEvent.CloseAll);
			window.OpenWindow();
		});
		var spAccessor = PlayerPrefsBridge.Instance.SpTrainAccessor;
		// The hero info tab is created once and afterwards only switched to the current hero;
		// CloseWindow clears the reference, so the next open creates it again.
		if (mWindow_HeroInfo == null)
		{
			this.mWindow_HeroInfo = this.OpenChildTabWindow<Window_HeroInfo>(WinName.Window_HeroInfo, CloseUIEvent.None);
			mWindow_HeroInfo.OpenWindow(spAccessor.CurHeroPos, false);
		}
		else
		{
			this.mWindow_HeroInfo.InitHeroCurTab(spAccessor.CurHeroPos);
		}

		var curMap = CTrainSpMap.Fetcher.GetCTrainSpMapNoCopy(spAccessor.SpTrainMap);
		// A map Type of 1 gets the junior label; any other value gets the senior label.
		this.mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText(curMap.Type == 1 ? "初级特训" : "高级特训");

		this.mViewObj.PicMap.texture = this.GetAsset<Texture2D>(SharedAsset.Instance.LoadSpritePart<Texture2D>(curMap.Pic));
		this.mViewObj.TextTitleMap.text = curMap.Name;

		mTrainSpMembers = spAccessor.GetSpTrainMembers(curMap);

		if (mHeroObjs == null)
		{
			mHeroObjs = new List<HeroObj>();
		}

		// Makes the node views match the member count; node i corresponds to mTrainSpMembers[i].
		mHeroObjs = TAppUtility.Instance.AddViewInstantiate(mHeroObjs, this.mViewObj.Part_SpTrainHero, this.mViewObj.RootHeros, mTrainSpMembers.Count, true);

		// Rebuilt on each Init. Example: if member 3 has NextMember {5,6} and member 4 has {6},
		// the result is 5→[3] and 6→[3,4].
		mMemberDic = new Dictionary<int, List<CTrainSpMember>>();
		for (int i = 0; i < mTrainSpMembers.Count; i++)
		{
			var member = mTrainSpMembers[i].CTrainSpMember;
			for (int j = 0; j < member.NextMember.Length; j++)
			{
				int idx = member.NextMember[j];
				if (mMemberDic.ContainsKey(idx))
				{
					mMemberDic[idx].Add(member);
				}
				else
				{
					mMemberDic.Add(idx, new List<CTrainSpMember>() { member });
				}
			}
		}

		// Must run after mMemberDic and mHeroObjs are filled, because it reads both using the
		// member list order.
		this.InitMemberTree();

		this.InitMemeberItem(mTrainSpMembers, spAccessor.GetCurSpMember());

		// Checks the saved run state on open, so a failed or finished run prompts straight away.
		ShowTrainStatus(1);
	}

	private void InitMemberTree()
	{
		for (int i = 0; i < mTrainSpMembers.Count; i++)
		{
			CTrainSpMember member = mTrainSpMembers[i].CTrainSpMember;
			var itemObj = mHeroObjs[i];
			itemObj.RectTrans.anchoredPosition = GetItemPos(member);
			// The left line is shown only for members that some other member lists as a next
			// member.
			itemObj.LineL.SetActive(mMemberDic.ContainsKey(member.Idx));
			itemObj.LineU.gameObject.SetActive(false);
			itemObj.LineD.gameObject.SetActive(false);

			var childMembers = member.GetChildMembers();
			itemObj.LineR.gameObject.SetActive(childMembers.Count > 0);
			int heightU = 0;
			int heightD = 0;
			foreach (var childItem in childMembers)
			{
				// The difference in rows between child and parent; a negative value means the
				// child sits higher, because GetItemPos turns larger rows into lower y values.
				int height = childItem.Position[1] - member.Position[1];

				if (height < 0)//上边
				{
					height = Mathf.Abs(height);
					if (height > heightU)
					{
						heightU = height;
						// Only the longest upward span is kept, at 147.1 per row. Example:
						// children 1 and 2 rows up give heightU 2 and a length of 294.2.
						itemObj.LineU.sizeDelta = new Vector2(147.1f * heightU, 8);
						itemObj.LineU.gameObject.SetActive(true);
					}
				}
				else if (height > 0)//下边
				{
					if (height > heightD)
					{
						heightD = height;
						itemObj.LineD.sizeDelta = new Vector2(147.1f * heightD, 8);
						itemObj.LineD.gameObject.SetActive(true);
					}
				}
			}

		}
	}

	private void InitMemeberItem(List<SpTrainMember> trainSpMembers, int curMember)
	{
		// Stays -1 when no member matches curMember, in which case nothing is auto-selected.
		int firstLightItemIndex = -1;

		// Every old tween is paused and rewound before the map is cleared, so none keeps playing
		// on a node that is no longer challengeable.
		foreach (var item in mTipsAnimations)
		{
			item.Value.DOPause();
			item.Value.DORewind();
		}
		mTipsAnimations.Clear();

		var spAccessor = PlayerPrefsBridge.Instance.SpTrainAccessor;
		var heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(spAccessor.CurHeroPos);
		// With no hero at the saved position, the method returns after stopping the tips and
		// leaves the nodes as they were.
		if (heroItem == null)
		{
			return;
		}

		for (int i = 0; i < trainSpMembers.Count; i++)
		{
			// If several entries share the id, the last one wins.
			if (trainSpMembers[i].CTrainSpMember.Idx == curMember)
			{
				firstLightItemIndex = i;
			}
			mHeroObjs[i].InitItem(trainSpMembers[i], heroItem.CurLevel);
			//可挑战的成员添加提示
			if (trainSpMembers[i].CanChallenge)
			{
				mTipsAnimations[i] = mHeroObjs[i].TipAni;
			}

			// Copies the loop variable so each click handler captures its own index instead of the
			// shared i.
			var index = i;
			UIExtend.SetOnAduioClick(mHeroObjs[i].BtnHero, () =>
			{
				BtnEvt_SelectMember(index);
			});
		}

		if (firstLightItemIndex >= 0)
		{
			this.BtnEvt_SelectMember(firstLightItemIndex);
		}
	}

	private void BtnEvt_SelectMember(int memberIndex)
	{
		mCurSelectItemIndex = memberIndex;
		// Nodes are placed relative to RootHeros, so its offset is added to align the frame with
		// the node.
		mViewObj.Selected.anchoredPosition = mHeroObjs[memberIndex].RectTrans.anchoredPosition + mViewObj.RootHeros.anchoredPosition;
		mViewObj.Selected.gameObject.SetActive(true);

		InitEnemyInfo(mTrainSpMembers[memberIndex].CTrainSpMember);

		var spAccessor = PlayerPrefsBridge.Instance.SpTrainAccessor;
		foreach (var item in mTipsAnimations)
		{
			// While the run can be challenged, every other challengeable node plays its tip; the
			// selected node, and all nodes in any other state, are rewound.
			if (item.Key != memberIndex && spAccessor.TrainSpStatus == SpTrainAccessor.TrainSpStatusEnum.CanChallege)
			{
				item.Value.DORestart(false);
			}
			else
			{
				item.Value.DOPause();
				item.Value.DORewind();
			}
		}
	}

	/// <summary>
	/// 初始化特训对手
	/// </summary>
	private void InitEnemyInfo(CTrainSpMember member)
	{
		this.mViewObj.TextEnemyName.text = LangMgr.GetTextFormat("擂主：{0}", new object[] { member.Name });
		this.mViewObj.TextCondition.text = string.Format("获胜条件：{0}", member.WinDesc);
		this.mViewObj.TextEnemyDesc.text = string.Format("描述：{0}", member.Desc);

		// The challenge button is rebound on every selection, so it always targets the member
		// shown in the panel.
		UIExtend.SetOnAduioClick(mViewObj.TBtnChallenge, () => { BtnEvt_ChallengeMember(member.Idx); });

	}

	private void BtnEvt_ChallengeMember(int memberIdx)
	{
		var spAccessor = PlayerPrefsBridge.Instance.SpTrainAccessor;
		// After a loss the challenge button opens the revive-or-settle prompt instead of starting
		// a battle.
		if (spAccessor.TrainSpStatus == SpTrainAccessor.TrainSpStatusEnum.Fail)//挑战失败,是否直接结算或者花费钻石重新挑战
		{
			var content = LangMgr.GetTextFormat("战斗失败，是否花费{0}钻石重新挑战？", new object[] { spAccessor.GetReviveCostDiamond() });
			UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetText("立即结算"), content, () =>
			{
				// When diamonds are short, the revive is skipped only if ShowStatus returns true;
				// otherwise it proceeds.
				if (PlayerPrefsBridge.Instance.PlayerData.Diamond < spAccessor.GetReviveCostDiamond())
				{
					if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.GLOBAL_WARN_CODE_ZHUAN_SHI_BU_ZU))
					{
						return;
					}
				}
				this.TrainSpRevive();
			},
				() =>
				{
					// The second callback settles the run at once.
					this.TrainSpEnd();
				});
		}
		else
		{
			// The member already reached cannot be challenged again, except at the start of the
			// run.
			if (!spAccessor.IsTheFirstMember() && memberIdx == spAccessor.GetCurSpMember())
			{
				UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetText("请选择下一个挑战目标"));
				return;
			}

			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TrainSpEnterPVE(memberIdx));
			// The battle end callback passes its result to ShowTrainStatus, which checks the
			// accessor state rather than the result.
			BattleMgr.Instance.SetPveEndCallback((result) =>
			{
				this.ShowTrainStatus(result);
			});
		}
	}

	private void ShowTrainStatus(int result)
	{
		var spAccessor = PlayerPrefsBridge.Instance.SpTrainAccessor;

		// The same prompt as in BtnEvt_ChallengeMember, shown when the window opens or a battle
		// ends in failure.
		if (spAccessor.TrainSpStatus == SpTrainAccessor.TrainSpStatusEnum.Fail)
		{
			var content = LangMgr.GetTextFormat("战斗失败，是否花费{0}钻石重新挑战？", new object[] { spAccessor.GetReviveCostDiamond() });
			UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetText("立即结算"), content, () =>
			{
				if (PlayerPrefsBridge.Instance.PlayerData.Diamond < spAccessor.GetReviveCostDiamond())
				{
					if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.GLOBAL_WARN_CODE_ZHUAN_SHI_BU_ZU))
					{
						return;
					}
				}
				this.TrainSpRevive();
			},
				() =>
				{
					this.TrainSpEnd();
				});
			return;
		}

		var isFinish = spAccessor.IsTrainFinish();
		if (isFinish)
		{
			// The only button of the completion notice triggers settlement.
			UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(this.TrainSpEnd, LangMgr.GetText("恭喜你完成了本次特训"), Color.black, LangMgr.GetText("立即结算"));
			return;
		}
	}

	private void S2C_TrainSpEnterPVE(System.IO.BinaryReader ios)
	{
		// Clears the loading flag before the reply is parsed.
		UIRootMgr.Instance.IsLoading = false;
		var msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_TrainSpEnterPVE>(SymmetricEnum.TrainSpEnterPVE, ios);

		var achieveAccessor = PlayerPrefsBridge.Instance.AchieveAccessor;
		achieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.TrainSpWinNum, 0, () =>
		{
			// The achievement check runs with a callback that stores the server's updated win
			// count.
			achieveAccessor.TrainSpWinNum = msg.TrainSpWinNum;
		});

		var spAccessor = PlayerPrefsBridge.Instance.SpTrainAccessor;
		var curMap = CTrainSpMap.Fetcher.GetCTrainSpMapNoCopy(spAccessor.SpTrainMap);
		// Only the member states and the current selection are refreshed; node positions and lines
		// keep the layout built in Init.
		mTrainSpMembers = spAccessor.GetSpTrainMembers(curMap);
		InitMemeberItem(mTrainSpMembers, spAccessor.GetCurSpMember());
	}

	private void TrainSpEnd()
	{
		// The handler is registered before the request is sent, so the reply is caught; it opens
		// the result window without closing this one.
		RegisterNetCodeHandlerSym(SymmetricEnum.TrainSpEnd, (ios) =>
		{
			UIRootMgr.Instance.IsLoading = false;
			var msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_TrainSpEnd>(SymmetricEnum.TrainSpEnd, ios);
			var window = UIRootMgr.Instance.OpenWindow<Window_SpTrainFinish>(WinName.Window_SpTrainFinish, CloseUIEvent.None);
			window.OpenWindow(msg.TrainSpPoint, msg.HeroPos, msg.MapIdx, msg.Drops);
		});
		GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TrainSpEnd());
	}

	private void TrainSpRevive()
	{
		RegisterNetCodeHandlerSym(SymmetricEnum.TrainSpRevive, (ios) =>
		{
			UIRootMgr.Instance.IsLoading = false;
			// Selecting the same node again rebinds the challenge button and restarts the tips
			// once the revive succeeds.
			this.BtnEvt_SelectMember(mCurSelectItemIndex);
		});
		GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TrainSpRevive());
	}

	private Vector2 GetItemPos(CTrainSpMember trainSpMember)
	{
		var pos = trainSpMember.Position;
		var origPos = Vector2.zero;
		// Columns step 145 to the right and rows step 81.9 downward; Position (2,1) maps to (290,
		// -81.9).
		return new Vector2(origPos.x + pos[0] * 145f, origPos.y - pos[1] * 81.9f);
	}

	public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
	{
		if (this.mWindow_HeroInfo != null)
		{
			// Dropping the reference makes the next Init open a new hero info tab.
			this.mWindow_HeroInfo = null;
		}
		base.CloseWindow(actionType);
	}
}
