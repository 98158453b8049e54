/*
 * Runs the honor hub window with four tabs (achievements, career book, event book and race
 * history), each shown as a child tab window. On open it wires the buttons, shows the Achieve tab
 * and refreshes the achievement badge. Each tab button first checks whether that tab's data is
 * loaded, using init flags or a refresh time. If the data is missing, it registers a reply
 * handler, sends a pull request and opens the tab when the reply arrives; otherwise it opens the
 * tab directly. OpenChildWindow highlights the tab button by index, so the ChildTab values and the
 * button list order must agree.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class WindowBig_Honor : WindowBase
{
	private ViewObj mViewObj;

	/// <summary>
	/// 打开窗口
	/// </summary>
	/// <param name="careerIndex">学员Id</param>
	public void OpenWindow(int careerIndex = 0)
	{
		if (mViewObj == null) mViewObj = new ViewObj(mViewBase);

		base.OpenWin();

		Init(careerIndex);
	}

	public override void FreshConstText()
	{
		base.FreshConstText();

		mViewObj.BtnCareerBook.TextDisable.text = LangMgr.GetText("学员图鉴");
		mViewObj.BtnCareerBook.TextEnable.text = LangMgr.GetText("学员图鉴");

		mViewObj.BtnEventBook.TextDisable.text = LangMgr.GetText("事件图鉴");
		mViewObj.BtnEventBook.TextEnable.text = LangMgr.GetText("事件图鉴");

		mViewObj.BtnAchieve.TextDisable.text = LangMgr.GetText("成就挑战");
		mViewObj.BtnAchieve.TextEnable.text = LangMgr.GetText("成就挑战");

		mViewObj.BtnRaceRecord.TextDisable.text = LangMgr.GetText("比赛生涯");
		mViewObj.BtnRaceRecord.TextEnable.text = LangMgr.GetText("比赛生涯");
	}

	/// <summary>
	/// SelectTabBtn uses these values as indexes into TextBtnList, so the order here must match the
	/// order buttons are added there.
	/// </summary>
	public enum ChildTab
	{
		Achieve,
		CareerBook,
		EventBook,

		RaceHistory,
	}

	/// <summary>
	/// 初始化
	/// </summary>
	private void Init(int careerIndex)
	{
		// 返回
		UIExtend.SetOnAduioClick(mViewObj.BtnBack, CloseWin);
		UIExtend.SetOnAduioClick(mViewObj.BtnCareerBook, BtnEvt_OpenCareerBook);
		UIExtend.SetOnAduioClick(mViewObj.BtnAchieve, BtnEvt_OpenAchieve);
		UIExtend.SetOnAduioClick(mViewObj.BtnRaceRecord, BtnEvt_OpenRaceHistory);
		UIExtend.SetOnAduioClick(mViewObj.BtnEventBook, BtnEvt_OpenBookEvent);

		// The Achieve tab opens directly, without the PrestigeAccessor init check that its button
		// performs.
		OpenChildWindow(ChildTab.Achieve, 0);

		FreshBadge();
	}

	/// <summary>
	/// Clears the achievement badge first, then shows it again at offset 85,10 only if a reward can
	/// be claimed, so the badge never lingers after rewards are gone.
	/// </summary>
	public override void FreshBadge()
	{
		base.FreshBadge();

		BadgeTips.SetBadgeViewFalse(mViewObj.BtnAchieve.Enable.transform);

		if (PlayerPrefsBridge.Instance.AchieveAccessor.IsHaveAchieveCanReward())
		{
			BadgeTips.SetBadgeView(mViewObj.BtnAchieve.Enable.transform, 85, 10);
		}
	}

	private void BtnEvt_OpenBookEvent()
	{
		if (!PlayerPrefsBridge.Instance.PlayerData.IsBookEventInit)
		{
			// The handler unregisters itself by setting null, so later PullInfo replies do not
			// reopen this tab.
			RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, (BinaryReader ios) =>
			{
				UIRootMgr.Instance.IsLoading = false;

				RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);

				OpenChildWindow(ChildTab.EventBook, 0);
			});
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.UnlockBookEvent, 0));
		}
		else
		{
			OpenChildWindow(ChildTab.EventBook, 0);
		}
	}

	private void BtnEvt_OpenAchieve()
	{
		// The same flag decides whether to pull and is passed in the request.
		bool is_pull_info_achieve = !PlayerPrefsBridge.Instance.PrestigeAccessor.IsInit;

		if (is_pull_info_achieve)
		{
			RegisterNetCodeHandlerSym(SymmetricEnum.PullInfoByAchieve,
				(BinaryReader ios) =>
				{
					UIRootMgr.Instance.IsLoading = false;

					RegisterNetCodeHandlerSym(SymmetricEnum.PullInfoByAchieve, null);

					OpenChildWindow(ChildTab.Achieve, 0);
				});
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfoByAchieve(is_pull_info_achieve));
		}
		else
		{
			OpenChildWindow(ChildTab.Achieve, 0);
		}
	}

	private void BtnEvt_OpenCareerBook()
	{
		if (!PlayerPrefsBridge.Instance.PlayerData.IsBookCareerInit)
		{
			// This follows the same one-shot pattern but registers through GameClient.Instance.
			GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo,
				(BinaryReader ios) =>
				{
					UIRootMgr.Instance.IsLoading = false;

					GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);

					OpenChildWindow(ChildTab.CareerBook, 0);
				});
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.BookCareer, 0));
		}
		else
		{
			OpenChildWindow(ChildTab.CareerBook, 0);
		}
	}

	private void BtnEvt_OpenRaceHistory()
	{
		// Race history is fetched again only after NextFreshTime has passed (millisecond
		// timestamps); before then the cached data is shown.
		if (AppTimer.CurTimeStampMsSecond > PlayerPrefsBridge.Instance.RaceHistoryAccessor.NextFreshTime)
		{
			RegisterNetCodeHandlerSym(SymmetricEnum.PullRaceHistory,
				(BinaryReader ios) =>
				{
					UIRootMgr.Instance.IsLoading = false;
					RegisterNetCodeHandlerSym(SymmetricEnum.PullRaceHistory, null);
					OpenChildWindow(ChildTab.RaceHistory, 0);
				});

			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullRaceHistory());
		}
		else
		{
			OpenChildWindow(ChildTab.RaceHistory, 0);
		}
	}

	#region 子窗口

	/// <summary>
	/// Highlights the tab button first, then opens the matching child tab window; careerIndex is
	/// used only by the career book.
	/// </summary>
	public void OpenChildWindow(ChildTab toTab, int careerIndex)
	{
		mViewObj.SelectTabBtn(toTab);

		switch (toTab)
		{
			case ChildTab.CareerBook:
				OpenChildTabWindow<Window_CareerBook>(WinName.Window_CareerBook).OpenWindow(careerIndex);
				break;
			case ChildTab.EventBook:
				OpenChildTabWindow<Window_EventBook>(WinName.Window_EventBook).OpenWindow();
				break;
			case ChildTab.Achieve:
				OpenChildTabWindow<Window_Achieve>(WinName.Window_Achieve).OpenWindow();

				// Opening Achieve also clears the badge and the accessor's reward flag.
				BadgeTips.SetBadgeViewFalse(mViewObj.BtnAchieve.transform);
				PlayerPrefsBridge.Instance.AchieveAccessor.HaveAchieveCanReward = false;

				break;

			case ChildTab.RaceHistory:
				OpenChildTabWindow<Window_RaceHistory>(WinName.Window_RaceHistory).OpenWindow();
				break;

			default:
				break;
		}
	}

	#endregion

	#region button Event

	/// <summary>
	/// Closes the window and then returns the lobby to its main screen.
	/// </summary>
	private void CloseWin()
	{
		CloseWindow();
		LobbySceneMainUIMgr.Instance.TurnToMainLobby();
	}

	#endregion
	
	public class ViewObj
	{
		public TextureButton BtnCareerBook;
		public TextureButton BtnEventBook;
		public TextureButton BtnAchieve;
		public TextureButton BtnRaceRecord;
		public UnityEngine.UI.Button BtnBack;

		/// <summary>
		/// The order here (Achieve, CareerBook, EventBook, RaceRecord) mirrors ChildTab, because
		/// SelectTabBtn indexes this list by the enum value.
		/// </summary>
		public List<TextureButton> TextBtnList = new List<TextureButton>();

		public ViewObj(UIViewBase view)
		{
			BtnCareerBook = view.GetCommon<TextureButton>("BtnCareerBook");
			BtnEventBook = view.GetCommon<TextureButton>("BtnEventBook");
			BtnAchieve = view.GetCommon<TextureButton>("BtnAchieve");
			BtnRaceRecord = view.GetCommon<TextureButton>("BtnRaceRecord");
			BtnBack = view.GetCommon<UnityEngine.UI.Button>("BtnBack");

			TextBtnList = new List<TextureButton>();
			TextBtnList.Add(BtnAchieve);
			TextBtnList.Add(BtnCareerBook);
			TextBtnList.Add(BtnEventBook);
			TextBtnList.Add(BtnRaceRecord);
		}

		public void SelectTabBtn(ChildTab child)
		{
			TAppUtility.Instance.SelectTabBtn(TextBtnList, (int)child);
		}
	}
}
