/*
 * Shows a message with a choice to pay with diamonds or with gold, and runs the matching callback
 * before closing. OpenWindow builds the view wrapper on first use, opens the window and calls Init
 * with the message and both callbacks. Clicking the mask closes the window without running either
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 提示钻石不足；打开充钻石界面
/// </summary>
public class Window_CostMoneyTips : WindowBase
{
	public class ViewObj
	{
		public Button BtnMask;

		public Text TextTitle;
		public Text TextDesc;

		public TextButton BtnGold;
		public TextButton BtnDiamond;

		public Text TextCloseTips;

		public ViewObj(UIViewBase view)
		{
			if (BtnMask != null)
				return;

			BtnMask = view.GetCommon<Button>("BtnMask");

			TextTitle = view.GetCommon<Text>("TextTitle");
			TextDesc = view.GetCommon<Text>("TextDesc");

			BtnGold = view.GetCommon<TextButton>("BtnGold");
			BtnDiamond = view.GetCommon<TextButton>("BtnDiamond");

			TextCloseTips = view.GetCommon<Text>("TextCloseTips");
		}
	}

	private ViewObj mViewObj;

	public Window_CostMoneyTips()
	{
	}

	public void OpenWindow(string msg, Action costDiamondDel, Action costGoldDel)
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}

		OpenWin();
		Init(msg, costDiamondDel, costGoldDel);
	}

	private void Init(string msg, Action costDiamondDel, Action costGoldDel)
	{
		mViewObj.TextDesc.text = msg;

		UIExtend.SetOnClick(mViewObj.BtnMask, () =>
		{
			CloseWindow();
		});

		mViewObj.BtnDiamond.TextBtn.text = LangMgr.GetText("花费钻石");
		mViewObj.BtnGold.TextBtn.text = LangMgr.GetText("花费金币");
		mViewObj.TextTitle.text = LangMgr.GetText("注意");
		mViewObj.TextCloseTips.text = LangMgr.GetText("点击任意空白处可关闭");

		// Each button is rebound on every open so it captures that open's callbacks; a null
		// callback is skipped and the window still closes.
		UIExtend.SetOnAduioClick(mViewObj.BtnDiamond, () =>
		{
			if (costDiamondDel != null)
			{
				costDiamondDel();
			}
			CloseWindow();
		});

		UIExtend.SetOnAduioClick(mViewObj.BtnGold, () =>
		{
			if (costGoldDel != null)
			{
				costGoldDel();
			}
			CloseWindow();
		});
	}

	/// <summary>
	/// Forwards the close type unchanged to the base window.
	/// </summary>
	public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
	{
		base.CloseWindow(actionType);
	}

}
