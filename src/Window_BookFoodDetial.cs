/*
 * Displays how a food is made: one row per recipe entry, filled from parallel arrays on the
 * CBookFood, inside a background resized to the row grid. OpenWindow creates the view lookup on
 * first use and opens the window. Init then binds the closing buttons, instantiates the rows and
 * fills them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_BookFoodDetial : WindowBase
{
    /// <summary>
    /// One recipe row instantiated from the Part_ItemFoodRecipe template. TextNum0 to TextNum3
    /// receive ReaValue, BlueValue, GreenValue and OrangeValue, in that order.
    /// </summary>
    public class RecipeObj : SmallViewObj
    {
        public Text TextName;
        public Text TextQuality;
        public Text TextCombine;
        public Text TextNum0;
        public Text TextNum1;
        public Text TextNum2;
        public Text TextNum3;

        public override void Init(UIViewBase view)
        {
            // Skips the lookups when View is already set, so rows reused by later openings keep
            // their first bindings.
            if (View != null)
            {
                return;
            }

            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextQuality = view.GetCommon<Text>("TextQuality");
            TextCombine = view.GetCommon<Text>("TextCombine");
            TextNum0 = view.GetCommon<Text>("TextNum0");
            TextNum1 = view.GetCommon<Text>("TextNum1");
            TextNum2 = view.GetCommon<Text>("TextNum2");
            TextNum3 = view.GetCommon<Text>("TextNum3");
        }
    }

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ItemFoodRecipe;
        public RectTransform Bg;
        public MGridLayoutGroup Grid;
        public Text TextTitle;
        public TextButton BtnOk;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }

            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_ItemFoodRecipe = view.GetCommon<GameObject>("Part_ItemFoodRecipe");
            Bg = view.GetCommon<RectTransform>("Bg");
            Grid = view.GetCommon<MGridLayoutGroup>("Grid");
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
        }
    }

    private ViewObj mViewObj;
    private List<RecipeObj> mRecipeObjs = new List<RecipeObj>();

    public void OpenWindow(CBookFood bookFood)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init(bookFood);
    }

    /// <summary>
    /// Sets the localized title, then defers to the base class for the rest.
    /// </summary>
    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("制作方法");
        base.FreshConstText();
    }

    private void Init(CBookFood bookFood)
    {
        UIExtend.SetOnClick(mViewObj.BtnMask, () => { CloseWindow(); });
        UIExtend.SetOnAduioClick(mViewObj.BtnOk, () => { CloseWindow(); });

        if (mRecipeObjs == null)
            mRecipeObjs = new List<RecipeObj>();
        // Creates or reuses exactly one row per Recipe entry. ReQualiyt, ReaValue, BlueValue,
        // GreenValue and OrangeValue are all read at the same index, so each must be at least as
        // long as Recipe.
        mRecipeObjs = TAppUtility.Instance.AddViewInstantiate(mRecipeObjs, mViewObj.Part_ItemFoodRecipe, mViewObj.Grid,
            bookFood.Recipe.Length);
        for (int i = 0; i < bookFood.Recipe.Length; i++)
        {
            var nt = mRecipeObjs[i];
            nt.TextName.text = bookFood.Recipe[i];
            nt.TextQuality.text = LangMgr.GetTextFormat("产出品质：{0}", bookFood.ReQualiyt[i]);
            nt.TextNum0.text = bookFood.ReaValue[i];
            nt.TextNum1.text = bookFood.BlueValue[i];
            nt.TextNum2.text = bookFood.GreenValue[i];
            nt.TextNum3.text = bookFood.OrangeValue[i];
        }

        // Width is fixed at 738 and height is 274 plus the grid's height. The grid is read after
        // the rows are placed, so the background can cover them.
        mViewObj.Bg.sizeDelta = new Vector2(738, 274 + mViewObj.Grid.RectTransform.sizeDelta.y);
    }
}
