/*
 * Lets the player rename either their own character or a hero, checking the typed name and sending
 * a rename request to the server. OpenWindow builds the view wrapper once, opens the window and
 * calls Init, which stores the rename type and hero slot, clears the input and rebinds the
 * buttons. Confirming runs BtnEvt_ChangeName, which registers the matching response handler just
 * before it sends the request. S2C_SetPlayerName or S2C_SetHeroName then clears the loading flag,
 * shows a success message and closes the window.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using static SymmetricPacket;

public class Window_ChangeName : WindowBase
{
	private ViewObj mViewObj;
	private string[] mIllegalStrArry;
	private string mIllegalString = string.Empty;

	/// <summary>
	/// Set by Init on each open; decides which request BtnEvt_ChangeName sends.
	/// </summary>
	private Type mType;
	/// <summary>
	/// Hero slot sent with a hero rename; OpenWindow defaults it to -1, and the player-rename path
	/// does not read it.
	/// </summary>
	private int mHeroPos;

	public enum Type
	{
		ChangePlayerName,
		ChangeHeroName
	}

	public class ViewObj
	{
		public InputField NameInput;
		public TextButton BtnOk;
		public TextButton BtnCancel;
		public Text TextTitle;

		public Button BtnClose;

		public ViewObj(UIViewBase view)
		{
			if (NameInput != null)
				return;

			NameInput = view.GetCommon<InputField>("NameInput");
			BtnOk = view.GetCommon<TextButton>("BtnOk");
			BtnCancel = view.GetCommon<TextButton>("BtnCancel");
			TextTitle = view.GetCommon<Text>("TextTitle");
			BtnClose = view.GetCommon<Button>("BtnClose");
		}
	}

	public Window_ChangeName()
	{
	}

	/// <summary>
	/// The view wrapper is created only on the first open and reused afterwards, while Init resets
	/// the input and handlers on every open.
	/// </summary>
	public void OpenWindow(Type type, int heroPos = -1)
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}

		OpenWin();
		Init(type, heroPos);
	}

	public override void FreshConstText()
	{
		base.FreshConstText();

		mViewObj.TextTitle.text = LangMgr.GetText("修改名称");
		mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确认");
		mViewObj.BtnCancel.TextBtn.text = LangMgr.GetText("取消");

		mViewObj.NameInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入名称");
	}

	private void Init(Type type, int heroPos)
	{
		mType = type;
		mHeroPos = heroPos;

		mViewObj.NameInput.text = string.Empty;
		UIExtend.SetOnAduioClick(mViewObj.BtnOk, () =>
		{
			BtnEvt_ChangeName();
		});

		UIExtend.SetOnAduioClick(mViewObj.BtnCancel, () =>
		{
			CloseWindow();
		});

		UIExtend.SetOnAduioClick(mViewObj.BtnClose, () =>
		{
			CloseWindow();
		});
	}

	public void BtnEvt_ChangeName()
	{
		string name = mViewObj.NameInput.text;
		if (name == string.Empty)
		{
			UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetByCnText("请输入想要创建的名称"), Color
				.white);
			return;
		}

		if (!TUtility.CheckIllegalName(name))
		{
			return;
		}

		if (mType == Type.ChangePlayerName)
		{
			var player = PlayerPrefsBridge.Instance.PlayerData;
			int needDiamond = GameConstUtils.num_diamond_change_player_name;
			// Because of the short-circuit, ShowStatus is called only when diamonds fall short,
			// and the method returns only if that call reports true; e.g. with 50 diamonds and a
			// cost of 100 the warning is shown.
			if (player.Diamond < needDiamond && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.GLOBAL_WARN_CODE_ZHUAN_SHI_BU_ZU))
			{
				return;
			}

			// The request is wrapped in an action handed to the confirmation dialog with the
			// diamond cost, so it is not sent at this point.
			System.Action action = () =>
			{
				UIRootMgr.Instance.IsLoading = true;

				// 注册
				RegisterNetCodeHandlerSym(SymmetricEnum.SetPlayerName, S2C_SetPlayerName);

				// 发送
				GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_SetPlayerName(name));
			};

			UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("是否花费{0}钻石改名？", needDiamond), action);
		}
		else
		{
			// Hero renames skip the cost check and the confirmation, and send at once with the
			// stored hero slot.
			UIRootMgr.Instance.IsLoading = true;

			// 注册
			RegisterNetCodeHandlerSym(SymmetricEnum.SetHeroName, S2C_SetHeroName);

			// 发送
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_SetHeroName(mHeroPos, name));
		}
	}

	/// <summary>
	/// Clears the loading flag set before sending, reads the reply packet from the stream, reports
	/// success and closes the window.
	/// </summary>
	public void S2C_SetPlayerName(BinaryReader ios)
	{
		UIRootMgr.Instance.IsLoading = false;

		var packet = MessageBridge.Instance.GetPacket_S2C<S2C_SetPlayerName>(SymmetricEnum.SetPlayerName, ios);

		UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetByCnText("改名成功"), Color.white);
		CloseWindow();
	}

	public void S2C_SetHeroName(BinaryReader ios)
	{
		UIRootMgr.Instance.IsLoading = false;

		var packet = MessageBridge.Instance.GetPacket_S2C<S2C_SetHeroName>(SymmetricEnum.SetHeroName, ios);

		UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetByCnText("改名成功"), Color.white);
		CloseWindow();
	}
}
