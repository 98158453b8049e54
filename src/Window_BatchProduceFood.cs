/*
 * Lets the player choose a production count between 1 and a maximum, using a slider or plus and
 * minus buttons, and shows the total cost. The chosen count is handed to a callback. OpenWindow
 * builds the controls once and wires the close and produce buttons. Init stores the limits and
 * callback, rebinds the count controls and starts at 1. FreshNum keeps mCurNum, the slider
 * position, the count text and the cost in step.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 奶瓶界面
/// </summary>
public class Window_BatchProduceFood : WindowBase
{
    #region 界面对象
    private ViewObj mViewObj;
    private int mCurNum;
    private int mMaxNum;
    private int mPerCost;
    private System.Action<int>  mOnChooseNumComplete;
    #endregion

    public void OpenWindow(int maxNum, int perCost, System.Action<int> onChooseNumComplete)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () =>
        {
            CloseWindow();
        });
       
       Init(maxNum, perCost, onChooseNumComplete);

       UIExtend.SetOnAduioClick(mViewObj.BtnProduce, BtnEvt_Produce);
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("批量制作");
        mViewObj.TextTitleNum.text = LangMgr.GetText("制作数量：");
        base.FreshConstText();
    }
    #region 私有方法

    private void Init(int maxNum, int perCost, System.Action<int> onChooseNumComplete)
    {
        mMaxNum = maxNum;
        mOnChooseNumComplete = onChooseNumComplete;
        mPerCost = perCost;
        UIExtend.SetOnAduioClick(mViewObj.BtnAddNum, () => {
            BtnEvt_AddNum(1);
        });
        UIExtend.SetOnAduioClick(mViewObj.BtnSubNum, () => {
            BtnEvt_AddNum(-1);
        });
        UIExtend.SetOnClick(mViewObj.MaskBtn, () => {
            CloseWindow();
        });

        // A fresh SliderEvent replaces onValueChanged, dropping listeners from earlier opens so
        // that only one handler runs.
        var sliderEvt = new UnityEngine.UI.Slider.SliderEvent();
        sliderEvt.RemoveAllListeners();
        sliderEvt.AddListener(BtnEvt_SliderChange);
        mViewObj.NumSlider.onValueChanged = sliderEvt;
        FreshNum(1);
    }

    private void FreshNum(int curNum)
    {
        mCurNum = curNum;
        // Setting value fires onValueChanged when the value changes, which calls back here with
        // RoundToInt(max × value). With max 10 and count 3, the slider moves to 0.3 and the echo
        // gives 3 again, so the loop stops.
        mViewObj.NumSlider.value = (float)curNum / mMaxNum;
        mViewObj.TextNum.text = mCurNum.ToString();
        // Cost is perCost times the count: 20 per item at a count of 3 shows ×60.
        mViewObj.TextCostGold.text = string.Format("×{0}", mPerCost * curNum);
    }

    private void BtnEvt_SliderChange(float val)
    {
        // Unlike the buttons, this path doesn't clamp, so a slider at 0 yields a count of 0.
        FreshNum(Mathf.RoundToInt(mMaxNum * val));
    }

    private void BtnEvt_AddNum(int num)
    {
        int newNum = mCurNum + num;
        // The buttons keep the count within 1 to mMaxNum, so pressing plus at the maximum leaves
        // it unchanged.
        newNum = Mathf.Clamp(newNum, 1, mMaxNum);
        FreshNum(newNum);
    }

    private void BtnEvt_Produce()
    {
        // The window stays open here; closing is left to the callback or the close controls.
        if (mOnChooseNumComplete != null)
        {
            mOnChooseNumComplete(mCurNum);
        }
    }
    #endregion

    #region 界面对象
    public class ViewObj
    {
        public Button MaskBtn;
        public Button BtnSubNum;
        public Button BtnAddNum;
        public Slider NumSlider;
        public Text TextNum;
        public Text TextTitleNum;
        public Text TextTitle;
        public Button BtnClose;
        public Text TextCostGold;
        public TextButton BtnProduce;
        public ViewObj(UIViewBase view)
        {
            if (MaskBtn != null)
            {
                return;
            }
            MaskBtn = view.GetCommon<Button>("MaskBtn");
            TextTitleNum = view.GetCommon<Text>("TextTitleNum");
            BtnSubNum = view.GetCommon<Button>("BtnSubNum");
            BtnAddNum = view.GetCommon<Button>("BtnAddNum");
            NumSlider = view.GetCommon<Slider>("NumSlider");
            TextNum = view.GetCommon<Text>("TextNum");
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextCostGold = view.GetCommon<Text>("TextCostGold");
            BtnProduce = view.GetCommon<TextButton>("BtnProduce");
        }
    }
    #endregion
}
