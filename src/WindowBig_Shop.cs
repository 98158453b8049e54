/*
 * Runs the shop hub window with two tabs, the mystery shop and the race guess center, each shown
 * as a child tab window. Init wires the back and tab buttons and then opens the mystery shop. The
 * race guess tab is gated by the server's open time, and its data is pulled again when it was
 * never loaded or is more than a minute past GuessRefreshTime. The mystery shop uses cached data
 * only while it is loaded and before its NextFreshTime; otherwise it pulls first and opens the tab
 * when the reply arrives.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class WindowBig_Shop : WindowBase
{
	private ViewObj mViewObj;

	#region Open & Close

	public void OpenWindow()
	{
		if (mViewObj == null) mViewObj = new ViewObj(mViewBase);

		base.OpenWin();

		Init();
	}

	#endregion

	public override void FreshConstText()
	{
		base.FreshConstText();

		mViewObj.BtnStore0.TextDisable.text = LangMgr.GetText("神秘商店");
		mViewObj.BtnStore0.TextEnable.text = LangMgr.GetText("神秘商店");

		mViewObj.BtnRaceGuess.TextDisable.text = LangMgr.GetText("竞猜中心");
		mViewObj.BtnRaceGuess.TextEnable.text = LangMgr.GetText("竞猜中心");
	}

	public enum ChildTab
	{
		Shop0,
		RaceGuess,
	}

	#region 初始化

	private void Init()
	{
		UIExtend.SetOnAduioClick(mViewObj.BtnBack,
			() =>
			{
				CloseWindow();
				LobbySceneMainUIMgr.Instance.TurnToMainLobby();
			});

		UIExtend.SetOnAduioClick(mViewObj.BtnStore0, () => { OpenChildWindow(ChildTab.Shop0); });

		UIExtend.SetOnAduioClick(mViewObj.BtnRaceGuess,
			() =>
			{
				var serverSetting = CServerSetting.Fetcher.GetCServerSettingNoCopy(PlayerPrefsBridge.Instance.CurServerId);

				// An open time of 0 or less means the race guess is not open; a future time shows
				// the remaining wait, where 90000000 ms left is passed on as 90000 seconds.
				if (serverSetting.RaceGuessOpenTime <= 0
				    || AppTimer.CurTimeStampMsSecond < serverSetting.RaceGuessOpenTime)
				{
					if (serverSetting.RaceGuessOpenTime <= 0)
					{
						UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetText("竞猜暂不开放"));
					}
					else
					{
						var t = serverSetting.RaceGuessOpenTime - AppTimer.CurTimeStampMsSecond;
						UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(
							LangMgr.GetTextFormat("竞猜距离开放还有{0}",
								TUtility.GetStringTime2(t / 1000, TimeUnit.Day, 0, false)));
					}

					return;
				}

				var raceGuessAccessor = PlayerPrefsBridge.Instance.RaceGuessAccessor;

				// 60000 ms gives a one-minute window after GuessRefreshTime during which cached
				// guess data is still used.
				if (!raceGuessAccessor.IsInit ||
				    AppTimer.CurTimeStampMsSecond > raceGuessAccessor.GuessRefreshTime + 60000)
				{
					RegisterNetCodeHandlerSym(SymmetricEnum.PullRaceGuess,
						(BinaryReader ios) =>
						{
							UIRootMgr.Instance.IsLoading = false;
							OpenChildWindow(ChildTab.RaceGuess);
							// After opening, the handler is cleared so that later PullRaceGuess
							// replies do not reopen the tab.
							RegisterNetCodeHandlerSym(SymmetricEnum.PullRaceGuess, null);
						});

					GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullRaceGuess());
				}
				else
				{
					OpenChildWindow(ChildTab.RaceGuess);
				}
			});
		
		OpenChildWindow(ChildTab.Shop0);
	}

	#endregion

	#region OpenChildWindow

	/// <summary>
	/// Tab selection runs before the possible network wait, so the button is highlighted even while
	/// the shop data is loading.
	/// </summary>
	public void OpenChildWindow(ChildTab toTab)
	{
		mViewObj.SelectTabBtn(toTab);

		switch (toTab)
		{
			case ChildTab.Shop0:

				var mysteryStoreData = PlayerPrefsBridge.Instance.StoreAccessor.MysteryStore;
				// Both conditions must hold to skip the request: the data is loaded, and the
				// current millisecond time is before its refresh time.
				if (mysteryStoreData.IsInit && AppTimer.CurTimeStampMsSecond < mysteryStoreData.NextFreshTime)
				{
					OpenChildTabWindow<Window_MysteryShop>(WinName.Window_MysteryShop).OpenWindow();
				}
				else
				{
					RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo,
						(BinaryReader ios) =>
						{
							UIRootMgr.Instance.IsLoading = false;

							// One-shot handler: it is cleared before opening, so later PullInfo
							// replies don't reopen the shop.
							RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);

							OpenChildTabWindow<Window_MysteryShop>(WinName.Window_MysteryShop).OpenWindow();
						});

					GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.MysteryStore, 0));
				}

				break;

			case ChildTab.RaceGuess:

				OpenChildTabWindow<Window_RaceGuess>(WinName.Window_RaceGuess).OpenWindow();

				break;

			default:
				break;
		}
	}

	#endregion

	public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
	{
		base.CloseWindow(actionType);
	}

	public class ViewObj
	{
		public TextureButton BtnStore0;
		public TextureButton BtnRaceGuess;

		public UnityEngine.UI.Button BtnBack;

		public List<TextureButton> TextBtnList = new List<TextureButton>();

		public ViewObj(UIViewBase view)
		{
			if (BtnStore0 != null) return;

			BtnStore0 = view.GetCommon<TextureButton>("BtnStore0");
			BtnRaceGuess = view.GetCommon<TextureButton>("BtnRaceGuess");

			BtnBack = view.GetCommon<UnityEngine.UI.Button>("BtnBack");

			TextBtnList = new List<TextureButton>();
			// The list order must match ChildTab (Shop0 = 0, RaceGuess = 1), because SelectTabBtn
			// indexes it by the enum value.
			TextBtnList.Add(BtnStore0);
			TextBtnList.Add(BtnRaceGuess);
		}

		public void SelectTabBtn(ChildTab child)
		{
			TAppUtility.Instance.SelectTabBtn(TextBtnList, (int)child);
		}
	}

}
