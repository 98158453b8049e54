/*
 * Shows the result of drawing one spell book, with the box artwork chosen by the book type, and
 * lets the player draw again. The repeat draw goes back through the mystery shop window when that
 * window is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_DrawCard : WindowBase
{
	public class ViewObj
	{
		public Image PicBox;
		public Image PicBoxOpen;
		public Text TextCost;
		public TextButton BtnBuy;
		public TextButton BtnBack;
		public Image Frame;
		public Image Icon;
		public Text TextName;
		public Text TextNum;
		public Image Light;
		public DG.Tweening.DOTweenAnimation RootItem;
        public GameObject BottomPanel;
        public DOTweenAnimationGroup Root;

        public ViewObj(UIViewBase view)
        {
            PicBox = view.GetCommon<Image>("PicBox");
            PicBoxOpen = view.GetCommon<Image>("PicBoxOpen");
            TextCost = view.GetCommon<Text>("TextCost");
            BtnBuy = view.GetCommon<TextButton>("BtnBuy");
            BtnBack = view.GetCommon<TextButton>("BtnBack");
            Frame = view.GetCommon<Image>("Frame");
            Icon = view.GetCommon<Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
            TextNum = view.GetCommon<Text>("TextNum");
            Light = view.GetCommon<Image>("Light");
            RootItem = view.GetCommon<DG.Tweening.DOTweenAnimation>("RootItem");
            BottomPanel = view.GetCommon<GameObject>("BottomPanel");
            Root = view.GetCommon<DOTweenAnimationGroup>("Root");
        }
	}

	ViewObj mViewObj;
    /// <summary>
    /// The book type from the last OpenWindow call, reused when the player draws again.
    /// </summary>
    CSpellBook.SpellBookEnum mCurDrawType;

    public Window_DrawCard()
	{

	}

	#region Open

	public void OpenWindow(List<int> spellBooks, CSpellBook.SpellBookEnum type)
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}
		OpenWin();
		Init(spellBooks, type);
    }

	public override void FreshConstText()
	{
        mViewObj.BtnBack.TextBtn.text = LangMgr.GetText("返回");
        mViewObj.BtnBuy.TextBtn.text = LangMgr.GetText("继续兑换");
        base.FreshConstText();
	}

    /// <summary>
    /// Only the first entry of spellBooks is displayed, and the count is always shown as 1; an
    /// empty list would fail on the index.
    /// </summary>
    void Init(List<int> spellBooks, CSpellBook.SpellBookEnum type)
    {
        mCurDrawType = type;
		mViewObj.BtnBack.SetOnAduioClick(() => { CloseWindow(CloseActionType.None); });

        CSpellBook cSpellBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(spellBooks[0]);
        mViewObj.TextNum.text = "1";
		mViewObj.TextName.text = cSpellBook.Name;
        mViewObj.Icon.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(cSpellBook.Icon);
		mViewObj.Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpellBook.GetFrameByQuality(cSpellBook.Quality));
		// Passive books use one pair of box sprites, and every other type uses the other pair.
		mViewObj.PicBox.overrideSprite = UIRootMgr.Instance.DrawCardAtlas.GetSprite(type == CSpellBook.SpellBookEnum.Passive ? "sp_box10" : "sp_box00");
        mViewObj.PicBoxOpen.overrideSprite = UIRootMgr.Instance.DrawCardAtlas.GetSprite(type == CSpellBook.SpellBookEnum.Passive ? "sp_box11" : "sp_box01");

        mViewObj.BtnBuy.SetOnAduioClick(BtnEvt_DrawSpellBook);

        // The cost label is set only for Passive and Talent books; any other type leaves the
        // previous text in place.
        if (type == CSpellBook.SpellBookEnum.Passive)
        {
			mViewObj.TextCost.text = GameConstUtils.num_draw_passive_book_cost_potential.ToString();
        }
        else if (type == CSpellBook.SpellBookEnum.Talent)
        {
            mViewObj.TextCost.text = GameConstUtils.num_draw_talent_book_cost_potential.ToString();
        }
		mViewObj.TextName.color = TUtility.GetColorByQuality(cSpellBook.Quality);
        mViewObj.Root.PlayAnimationGroup();
    }

    #endregion

	public override void CloseWindow(CloseActionType actionType =CloseActionType.None)
	{
        base.CloseWindow(actionType);
	}

    #region BtnEvt

    /// <summary>
    /// The repeat draw uses the stored type and passes 0 to the shop. If the shop window is not in
    /// the open list, the button does nothing.
    /// </summary>
    void BtnEvt_DrawSpellBook()
    {
        Window_MysteryShop windowShop = UIRootMgr.Instance.GetOpenListWindow<Window_MysteryShop>(WinName.Window_MysteryShop);
        if (windowShop != null)
        {
            windowShop.BtnEvt_DrawSpellBook(mCurDrawType, 0);
        }
    }

    #endregion
}
