/*
 * Shows the result screen for a finished special training run. OpenWindow looks up the view's
 * widgets on first use, opens the window, then has Init fill the labels: the trained hero, the
 * training map, the points gained, the hero's remaining and maximum training counts, and the map's
 * unlock percentage. Init also hands the reward drops to AddDropInstantiate along with the item
 * template and RootItem. The close button, the OK button and the background mask all call
 * CloseWin, which returns to the big special-training window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// /资源大厅/特训/特训结算界面
/// </summary>
public class Window_SpTrainFinish : WindowBase
{
	/// <summary>
	/// Widget references looked up by name on the window's view; one instance is built and cached
	/// in mViewObj.
	/// </summary>
	public class ViewObj
	{
		public Button BtnMask;
		public GameObject Part_ItemGoodsDrop;
		public Transform RootItem;
		public Text TextName;
		public Text TextRewardTitle;
		public TextButton TBtnOk;
		public GameObject Bg;
		public Button BtnClose;
		public Text TextTrainHero;
		public Text TextTrainMap;
		public Text TextAddSp;
		public Text TextCurSp;
		public Text TextMapProgress;

		public ViewObj(UIViewBase view)
		{
			if (this.BtnMask != null)
			{
				return;
			}

			this.BtnMask = view.GetCommon<Button>("BtnMask");
			this.Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
			this.RootItem = view.GetCommon<Transform>("RootItem");
			this.TextName = view.GetCommon<Text>("TextName");
			this.TextRewardTitle = view.GetCommon<Text>("TextRewardTitle");
			this.TBtnOk = view.GetCommon<TextButton>("TBtnOk");
			this.Bg = view.GetCommon<GameObject>("Bg");
			this.BtnClose = view.GetCommon<Button>("BtnClose");
			this.TextTrainHero = view.GetCommon<Text>("TextTrainHero");
			this.TextTrainMap = view.GetCommon<Text>("TextTrainMap");
			this.TextAddSp = view.GetCommon<Text>("TextAddSp");
			this.TextCurSp = view.GetCommon<Text>("TextCurSp");
			this.TextMapProgress = view.GetCommon<Text>("TextMapProgress");
		}
	}

	private ViewObj mViewObj;

	/// <summary>
	/// Holds the reward entries between openings; Init replaces it with the list returned by
	/// AddDropInstantiate, so earlier entries can be passed back in.
	/// </summary>
	private List<Part_ItemGoodsDrop> mDropItems = new List<Part_ItemGoodsDrop>();

	/// <summary>
	/// 构造函数
	/// </summary>
	public Window_SpTrainFinish()
	{
	}

	/// <summary>
	/// 打开界面
	/// </summary>
	public void OpenWindow(int trainSpPoint, int heroPos, int spMap, List<GoodsDrop> goodsDrops)
	{
		// The widget lookup runs only on the first open; later opens reuse the cached references.
		if (this.mViewObj == null)
		{
			this.mViewObj = new ViewObj(this.mViewBase);
		}

		this.OpenWin();
		// Runs on every open, after OpenWin, so the labels and rewards always reflect the
		// arguments of the current call.
		this.Init(trainSpPoint, heroPos, spMap, goodsDrops);
	}

	public override void FreshConstText()
	{
		// Sets the localized caption of the OK button whenever the constant texts are refreshed.
		this.mViewObj.TBtnOk.TextBtn.text = LangMgr.GetText("确定");
		base.FreshConstText();
	}

	/// <summary>
	/// 初始化
	/// </summary>
	private void Init(int trainSpPoint, int heroPos, int spMap, List<GoodsDrop> goodsDrops)
	{
		//界面关闭按钮
		UIExtend.SetOnAduioClick(this.mViewObj.BtnClose, this.CloseWin);
		// The OK button and the close button share the same handler and both play the click sound;
		// the mask below uses the plain click binding.
		UIExtend.SetOnAduioClick(this.mViewObj.TBtnOk, this.CloseWin);
		UIExtend.SetOnClick(mViewObj.BtnMask, CloseWin);

		//特训信息
		var spAccessor = PlayerPrefsBridge.Instance.SpTrainAccessor;
		// The hero is fetched by its inventory position and is used both for its name and for the
		// training counts shown below.
		var heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(heroPos);
		this.mViewObj.TextTrainHero.text = LangMgr.GetTextFormat("特训队员：{0}", new object[] { heroItem.GetHeroName(heroPos) });
		var cMap = CTrainSpMap.Fetcher.GetCTrainSpMapNoCopy(spMap);
		this.mViewObj.TextTrainMap.text = LangMgr.GetTextFormat("特训地点：{0}", new object[] { cMap.Name });

		this.mViewObj.TextAddSp.text = LangMgr.GetTextFormat("获得训练点：{0}", new object[] { trainSpPoint });
		var cLevelup = CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(heroItem.CurLevel);
		// Shows the hero's remaining training count against its maximum, for example "3/10".
		this.mViewObj.TextCurSp.text = LangMgr.GetTextFormat("当前训练点：{0}/{1}", new object[] { heroItem.GetRemainTrainNum(), heroItem.GetMaxTrainNum() });
		// The unlock percentage is computed by the accessor from the map config and formatted with
		// the "f1" format string.
		this.mViewObj.TextMapProgress.text = LangMgr.GetTextFormat("当前地域进度：{0}%", new object[] { spAccessor.GetSpMapUnlockPercentage(cMap).ToString_100("f1") });

		if (this.mDropItems == null)
		{
			this.mDropItems = new List<Part_ItemGoodsDrop>();
		}
		// Passes the current list, the template, the parent and the drops, with the final flag set
		// to true, and keeps the returned list for the next open.
		this.mDropItems = TAppUtility.Instance.AddDropInstantiate(this.mDropItems, this.mViewObj.Part_ItemGoodsDrop, this.mViewObj.RootItem, goodsDrops, true);
	}

	private void CloseWin()
	{
		// Opens the big special-training window with CloseUIEvent.CloseAll, so leaving this screen
		// goes back to the training hub.
		var window = UIRootMgr.Instance.OpenWindow<WindowBig_SpTrain>(WinName.WindowBig_SpTrain, CloseUIEvent.CloseAll);
		window.OpenWindow();
	}
}
