/*
 * Lets the player pick how many of one food, spell book or other item to sell, from 1 up to the
 * number owned, using a slider and +/- buttons, and passes the choice to the caller's callback.
 * OpenWindow stores the callback and opens the window. Init then fills the item info and sets the
 * upper bound before FreshNum(1) sets the starting count. FreshNum is the single place where
 * mCurNum and the slider position are kept in step.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quantity picker for selling an item, the sibling of Window_UseNumChoose; the confirm callback
/// gets the item id and the chosen count. The window stays open until the sell reply closes it.
/// </summary>
public class Window_SellNumChoose : WindowBase
{
    // the same view as Window_UseNumChoose
    Window_UseNumChoose.ViewObj mViewObj;

    /// <summary>
    /// Called with (item idx, chosen count) on confirm; checked for null before use.
    /// </summary>
    System.Action<int, int> mChooseOver;

    int mMaxNum;
    int mCurNum;
    /// <summary>
    /// Item idx handed back to mChooseOver.
    /// </summary>
    int mCurIdx;

    public Window_SellNumChoose()
    {

    }

    public void OpenWindow(CLoot.LootType lootType, int idx, System.Action<int, int> chooseOver)
    {
        if (mViewObj == null)
        {
            mViewObj = new Window_UseNumChoose.ViewObj(mViewBase);
        }
        mChooseOver = chooseOver;
        OpenWin();
        mViewObj.BtnClose.SetOnAduioClick(() => { CloseWindow(); });
        Init(lootType, idx);
        FreshNum(1);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        mViewObj.TextTitle.text = LangMgr.GetText("出售道具");
        mViewObj.TextTitleNum.text = LangMgr.GetText("出售数量");
    }

    void Init(CLoot.LootType lootType, int idx)
    {
        mCurIdx = idx;
        // 可出售的上限为背包中的数量
        switch (lootType)
        {
            case CLoot.LootType.Food:
                mMaxNum = PlayerPrefsBridge.Instance.GetFoodNum(idx);
                break;
            case CLoot.LootType.SpellBook:
                mMaxNum = PlayerPrefsBridge.Instance.GetSpellBookNum(idx);
                break;
            default:
                mMaxNum = PlayerPrefsBridge.Instance.GetItemNum(idx);
                break;
        }
        // Floored at 1 so the division in FreshNum never divides by zero and the Clamp range
        // 1..mMaxNum stays valid; with none owned the picker still offers 1.
        mMaxNum = Mathf.Max(1, mMaxNum);

        string desc;
        int quality;
        mViewObj.TextName.text = LangMgr.GetText(TUtility.TryGetGoodsNameDesc(lootType, idx, out desc));
        mViewObj.TextDesc.text = LangMgr.GetText(desc);
        mViewObj.IconItem.overrideSprite = TUtility.TryGetLootSprite(lootType, idx, out quality);
        mViewObj.Frame.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CItem.GetFrameByQuality(quality));

        mViewObj.BtnOk.SetOnAduioClick(BtnEvt_Ok);
        mViewObj.BtnAddNum.SetOnAduioClick(() => { BtnEvt_AddNum(1); });
        mViewObj.BtnSubNum.SetOnAduioClick(() => { BtnEvt_AddNum(-1); });
        mViewObj.MaskBtn.SetOnClick(() => { CloseWindow(); });
        // A fresh event replaces the slider's listeners instead of adding to them, so reopening
        // the window does not stack handlers.
        var sliderEvent = new Slider.SliderEvent();
        sliderEvent.AddListener(BtnEvt_SliderChange);
        mViewObj.NumSlider.onValueChanged = sliderEvent;
    }

    void FreshNum(int curNum)
    {
        mCurNum = curNum;
        // Setting the slider value can fire BtnEvt_SliderChange, which rounds back to the same
        // count. With mMaxNum 7 and count 3, 3/7 × 7 rounds to 3, so the round trip settles.
        mViewObj.NumSlider.value = (float)curNum / mMaxNum;
        mViewObj.TextNum.text = LangMgr.GetTextFormat("出售数量:{0}", mCurNum);
    }

    public void BtnEvt_SliderChange(float val)
    {
        // A slider value of 0 rounds to 0 and is clamped up to 1; a value of 1 gives mMaxNum.
        FreshNum(Mathf.Clamp(Mathf.RoundToInt(mMaxNum * val), 1, mMaxNum));
    }

    public void BtnEvt_AddNum(int num)
    {
        // Stepping past either end stays put: with mMaxNum 10 and count 10, +1 stays 10.
        FreshNum(Mathf.Clamp(mCurNum + num, 1, mMaxNum));
    }

    public void BtnEvt_Ok()
    {
        // 不在这里关闭：出售返回后由 Panel_InventoryItemInfo 关闭
        if (mChooseOver != null)
        {
            mChooseOver(mCurIdx, mCurNum);
        }
    }
}
