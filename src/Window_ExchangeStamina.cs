/*
 * Shows a confirmation dialog for buying stamina with diamonds, including how many exchanges
 * remain today. Confirming checks the remaining exchange count, the diamond balance and whether
 * stamina is already full, then sends the request. The server reply shows the stamina gained.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Window_ExchangeStamina : WindowBase
{
	public class ViewObj
	{
		public Text TextDesc;
		public TextButton BtnOk;
		public TextButton BtnCancel;
        public Text TextTitle;
        public Text TextRemainNum;
        public Button BtnMask;

        public ViewObj(UIViewBase view)
        {
            TextDesc = view.GetCommon<Text>("TextDesc");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            BtnCancel = view.GetCommon<TextButton>("BtnCancel");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextRemainNum = view.GetCommon<Text>("TextRemainNum");
            BtnMask = view.GetCommon<Button>("BtnMask");
        }
	}

	ViewObj mViewObj;

    public Window_ExchangeStamina()
	{

	}

	#region Open

	public void OpenWindow()
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}
		OpenWin();
		Init();
    }

	public override void FreshConstText()
	{
        mViewObj.BtnCancel.TextBtn.text = LangMgr.GetText("取消");
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        base.FreshConstText();
	}

	/// <summary>
	/// The reply handler is registered before the player can press OK, so a response is always
	/// handled. The remaining count depends on whether the player is VIP.
	/// </summary>
	void Init()
	{
		RegisterNetCodeHandlerSym(SymmetricEnum.ExchangeStamina, S2C_ExchangeStamina);
		mViewObj.TextTitle.text = LangMgr.GetText("兑换体力");
		mViewObj.TextDesc.text = LangMgr.GetTextFormat("是否花费{0}钻石兑换{1}体力？", GameConstUtils.num_diamond_exchange_stamina_cost, GameConstUtils.num_stamina_exchange_once);
        MixAccessor mixAccessor = PlayerPrefsBridge.Instance.MixAccessor;
        int exchangeNum = mixAccessor.GetRemainExchangeNum(PlayerPrefsBridge.Instance.PlayerData.IsVip());
		mViewObj.TextRemainNum.text = LangMgr.GetTextFormat("今日剩余兑换次数：{0}", exchangeNum);
		mViewObj.BtnOk.SetOnAduioClick(BtnEvt_Exchange);
		mViewObj.BtnCancel.SetOnAduioClick(CloseWin);
		mViewObj.BtnMask.SetOnClick(CloseWin);
	}
	#endregion

	/// <summary>
	/// The checks run in order: remaining exchanges, then diamonds, then full stamina. For the
	/// first two checks, the message call sits inside the condition, so the early return depends on
	/// the value ShowStatus returns.
	/// </summary>
	void BtnEvt_Exchange()
	{
        GamePlayer player = PlayerPrefsBridge.Instance.PlayerData;
        int exchangeNum = PlayerPrefsBridge.Instance.MixAccessor.GetRemainExchangeNum(player.IsVip());
		if (exchangeNum <= 0 && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOBBY_WARN_JIN_RI_CI_SHU_YONG_WAN)) { return; }
		if (player.Diamond < GameConstUtils.num_diamond_exchange_stamina_cost && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.GLOBAL_WARN_CODE_ZHUAN_SHI_BU_ZU)) { return; }
        int curStamina = PlayerPrefsBridge.Instance.DevelopAccessor.GetCurStamina();
        if (curStamina >= GameConstUtils.max_travel_stamina) { UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("体力已满"); return; }
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_ExchangeStamina(), isShowLoad: true);
	}

	/// <summary>
	/// Clears the loading state set by the request, then reads the reply packet and shows its
	/// AddStamina amount as a drop notice.
	/// </summary>
	void S2C_ExchangeStamina(BinaryReader ios)
	{
		UIRootMgr.Instance.IsLoading = false;
		SymmetricPacket.S2C_ExchangeStamina packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_ExchangeStamina>(SymmetricEnum.ExchangeStamina, ios);
        LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(GoodsDrop.CreateWealth(GamePlayer.WealthType.Potentail, packet.AddStamina));
	}

	/// <summary>
	/// Shared by the Cancel button and the background mask; both close the dialog with
	/// CloseActionType.None.
	/// </summary>
	private void CloseWin()
	{
		base.CloseWindow(CloseActionType.None);
	}

	#region BtnEvt

	#endregion
}
