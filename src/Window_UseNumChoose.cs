/*
 * Lets the player pick how many of one item to use, with a slider and plus and minus buttons, and
 * reports the choice through a callback. OpenWindow stores the callback, wires the close button,
 * and lets Init show the item and wire the other controls. It then starts the count at 1 through
 * FreshNum, the single place that updates mCurNum, the slider position and the count label. OK
 * closes the window and then calls the callback with the item id and the chosen count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_UseNumChoose : WindowBase
{
	ViewObj mViewObj;

	System.Action<int, int> mChooseOver;

    /// <summary>
    /// Upper bound used both to scale the slider and to clamp the button steps.
    /// </summary>
    int mMaxNum;
    int mCurNum;
    int mCurIdx;

    public Window_UseNumChoose()
    {

    }

    public void OpenWindow(int idx, int maxNum,System.Action<int,int> chooseOver)
	{
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        mChooseOver = chooseOver;
        OpenWin();
        mViewObj.BtnClose.SetOnAduioClick(() => { CloseWindow(); });
        Init(idx, maxNum);
        FreshNum(1);
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        mViewObj.TextTitle.text = LangMgr.GetText("使用道具");
        mViewObj.TextTitleNum.text = LangMgr.GetText("使用数量");
    }

    void Init(int idx,int maxNum)
    {
        mMaxNum = maxNum;
        mCurIdx = idx;
        // For an unknown item id the method returns after storing mMaxNum and mCurIdx. The OK,
        // plus, minus, mask and slider handlers are then not set again on this opening.
        var citem = CItem.Fetcher.GetCItemByNoCopy(idx);
        if (citem == null)
        {
            return;
        }
        mViewObj.TextName.text = citem.Name;
        mViewObj.TextDesc.text = citem.Desc;
        mViewObj.Frame.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CItem.GetFrameByQuality(citem.Quality));
        mViewObj.IconItem.overrideSprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(citem.Icon);

        mViewObj.BtnOk.SetOnAduioClick(BtnEvt_Ok);
        mViewObj.BtnAddNum.SetOnAduioClick(() => { BtnEvt_AddNum(1); });
        mViewObj.BtnSubNum.SetOnAduioClick(() => { BtnEvt_AddNum(-1); });
        mViewObj.MaskBtn.SetOnClick(() => { CloseWindow(); });
        // A new SliderEvent replaces onValueChanged, so listeners added on earlier openings are
        // dropped.
        var sliderEvent = new Slider.SliderEvent();
        sliderEvent.RemoveAllListeners();
        sliderEvent.AddListener(BtnEvt_SliderChange);
        mViewObj.NumSlider.onValueChanged = sliderEvent;
    }

    void FreshNum(int curNum)
    {
        mCurNum = curNum;
        // Setting value raises onValueChanged when the position changes, which re-enters through
        // BtnEvt_SliderChange. The count maps back to the same position, so it settles there. With
        // mMaxNum 4 and a count of 1, the slider sits at 0.25.
        mViewObj.NumSlider.value = (float)curNum / mMaxNum;
        mViewObj.TextNum.text = $"使用数量:{mCurNum}";
    }

    public void BtnEvt_SliderChange(float val)
    {
        // Scales the slider value to a count and rounds it: with mMaxNum 10, 0.34 gives 3.4 and
        // then 3. Only BtnEvt_AddNum clamps, so this path keeps the rounded product as it is.
        FreshNum(Mathf.RoundToInt((mMaxNum * val)));
    }

    public void BtnEvt_AddNum(int num)
    {
        int tempNum = mCurNum + num;
        // Keeps button steps within 1 to mMaxNum, so pressing minus at 1 stays at 1.
        tempNum = Mathf.Clamp(tempNum, 1, mMaxNum);
        FreshNum(tempNum);
    }

    public void BtnEvt_Ok()
    {
        // The window is closed before the callback runs, so the callback sees it already closed.
        CloseWindow();
        if (mChooseOver!=null)
        {
            mChooseOver(mCurIdx, mCurNum);
        }
    }

    public class ViewObj
	{
        public Button MaskBtn;
        public Text TextName;
        public Text TextNum;
        public Button BtnSubNum;
        public Button BtnAddNum;
        public Button BtnClose;
        public Slider NumSlider;
        public TextButton BtnOk;
        public Text TextTitle;
        public Text TextTitleNum;
        public Text TextDesc;
        public Image IconItem;
        public Image Frame;

        public ViewObj(UIViewBase view)
		{
		    if(MaskBtn != null)
			   return;
			MaskBtn = view.GetCommon<Button>("MaskBtn");
			TextName = view.GetCommon<Text>("TextName");
			TextNum = view.GetCommon<Text>("TextNum");
			BtnSubNum = view.GetCommon<Button>("BtnSubNum");
			BtnAddNum = view.GetCommon<Button>("BtnAddNum");
			BtnClose = view.GetCommon<Button>("BtnClose");
			NumSlider = view.GetCommon<Slider>("NumSlider");
			BtnOk = view.GetCommon<TextButton>("BtnOk");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTitleNum = view.GetCommon<Text>("TextTitleNum");
            TextDesc = view.GetCommon<Text>("TextDesc");
            IconItem = view.GetCommon<Image>("IconItem");
            Frame = view.GetCommon<Image>("Frame");
        }
	}
}
