/*
 * Presents a random story event with yes and no choices and reports the server's verdict.
 * OpenWindow looks up the event, labels the buttons and registers S2C_FinishBookEvent for the
 * FinishBookEvent reply. Each button sends the event id and the choice to the server. The reply
 * handler shows a penalty message or a result window, lists any drops, may announce a newly
 * unlocked event, and then closes this window.
 */
using System.IO;
using UnityEngine.UI;

public class Window_RandomEvent : WindowBase
{
	public class ViewObj
	{
		public Button BtnMask;

		public Text TextDesc;

		public TextButton BtnNo;

		public TextButton BtnYes;

		public Text TextTitle;

		public ViewObj(UIViewBase view)
		{
			if (!(BtnMask != null))
			{
				BtnMask = view.GetCommon<Button>("BtnMask");
				TextDesc = view.GetCommon<Text>("TextDesc");
				TextTitle = view.GetCommon<Text>("TextTitle");
				BtnNo = view.GetCommon<TextButton>("BtnNo");
				BtnYes = view.GetCommon<TextButton>("BtnYes");
			}
		}
	}

	private ViewObj mViewObj;

	private CBookEvent mCurBookEvent;

	public void OpenWindow(int bookEventId)
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}
		OpenWin();
		Init(bookEventId);
		RegisterNetCodeHandlerSym(SymmetricEnum.FinishBookEvent, S2C_FinishBookEvent);
	}

	public override void FreshConstText()
	{
		mViewObj.TextTitle.text = LangMgr.GetText("事件");
		base.FreshConstText();
	}

	private void Init(int bookEventId)
	{
		mCurBookEvent = CBookEvent.Fetcher.GetCBookEventByIdNoCopy(bookEventId);
		// When no event matches the id, the description, button labels and click handlers are left
		// unset.
		if (mCurBookEvent != null)
		{
			mViewObj.TextDesc.text = LangMgr.GetText(mCurBookEvent.Desc);
			mViewObj.BtnYes.TextBtn.text = LangMgr.GetText(mCurBookEvent.YesDesc);
			mViewObj.BtnNo.TextBtn.text = LangMgr.GetText(mCurBookEvent.NoDesc);
			UIExtend.SetOnAduioClick(mViewObj.BtnYes, delegate
			{
				BtnEvt_ChooseOption(bookEventId, isYes: true);
			});
			UIExtend.SetOnAduioClick(mViewObj.BtnNo, delegate
			{
				BtnEvt_ChooseOption(bookEventId, isYes: false);
			});
		}
	}

	private void BtnEvt_ChooseOption(int eventId, bool isYes)
	{
		GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FinishBookEvent(eventId, isYes), true);
	}

	private void S2C_FinishBookEvent(BinaryReader ios)
	{
		UIRootMgr.Instance.IsLoading = false;
		SymmetricPacket.S2C_FinishBookEvent packet_S2C = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_FinishBookEvent>(SymmetricEnum.FinishBookEvent, ios);
		// Result 0 shows nothing here; 2 shows the event's punishment text; any other nonzero
		// value opens the success result. Drops are shown for every nonzero result.
		if (packet_S2C.Result != 0)
		{
			if (packet_S2C.Result == 2)
			{
				UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(mCurBookEvent.PunishDesc);
			}
			else
			{
				UIRootMgr.Instance.OpenWindow<Window_RandomEventResult>(WinName.Window_RandomEventResult, CloseUIEvent.None).OpenWindow(isNew: false, mCurBookEvent);
			}
			LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(packet_S2C.Drops);
		}
		// A positive UnlockBookSort names a further event by its sort number. That event is shown
		// in a second result window marked as new, even if a result window was already opened
		// above.
		if (packet_S2C.UnlockBookSort > 0)
		{
			CBookEvent cBookEventBySortNoCopy = CBookEvent.Fetcher.GetCBookEventBySortNoCopy(packet_S2C.UnlockBookSort);
			UIRootMgr.Instance.OpenWindow<Window_RandomEventResult>(WinName.Window_RandomEventResult, CloseUIEvent.None).OpenWindow(isNew: true, cBookEventBySortNoCopy);
		}
		CloseWindow(CloseActionType.None);
	}
}
