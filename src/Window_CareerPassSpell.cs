/*
 * Shows a career's passive spell: the player's career level and experience bar, the spell's icon,
 * frame, name and description, and one row per base attribute it grants. The window is then
 * resized to fit the description. The level comes from matching the player's career experience
 * against the career's cumulative thresholds. OpenWindow creates the view lookup once and opens
 * the window; Init binds the buttons and fills everything. Init ends with SetWindowSize, because
 * that method reads the text just set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_CareerPassSpell : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;
        public Image SpellFrame;
        public Image Icon;
        public Text TextName;
        public Text TextDesc;
        public Button BtnClose;
        public TextButton TBtnOk;
        public RectTransform Bg;

        public Text TextLevel;

        public Text TextExp;

        public NumProgressBar ExpBar;

        public Text TextTitleAtt;

        public Text TextTitleLevel;

        public RectTransform SpellDesc;

        public Transform RootProm;
        public GameObject Part_ItemProm;
        public Button BtnQA;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            SpellFrame = view.GetCommon<Image>("SpellFrame");
            Icon = view.GetCommon<Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
            TextDesc = view.GetCommon<Text>("TextDesc");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TBtnOk = view.GetCommon<TextButton>("TBtnOk");
            Bg = view.GetCommon<RectTransform>("Bg");

            TextLevel = view.GetCommon<Text>("TextLevel");
            TextExp = view.GetCommon<Text>("TextExp");
            ExpBar = view.GetCommon<NumProgressBar>("ExpBar");
            SpellDesc = view.GetCommon<RectTransform>("SpellDesc");
            TextTitleAtt = view.GetCommon<Text>("TextTitleAtt");
            TextTitleLevel = view.GetCommon<Text>("TextTitleLevel");
            RootProm = view.GetCommon<Transform>("RootProm");
            Part_ItemProm = view.GetCommon<GameObject>("Part_ItemProm");
            BtnQA = view.GetCommon<Button>("BtnQA");
        }
    }

    private ViewObj mViewObj;

    /// <summary>
    /// Text colour applied to every attribute row's number.
    /// </summary>
    private Color mPromTextColor = TUtility.ConvertColorRGB(89, 63, 30);

    /// <summary>
    /// Pool of attribute rows, reused and resized on each opening.
    /// </summary>
    private List<Part_ItemPromNum> mPromItems = new List<Part_ItemPromNum>();

    public void OpenWindow(int attSpellId, int careerType)
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(mViewBase);
        OpenWin();
        Init(attSpellId, careerType);
    }

    public override void FreshConstText()
    {
        mViewObj.TextName.text = LangMgr.GetText("职业被动");
        mViewObj.TextTitleAtt.text = LangMgr.GetText("天赋属性：");
        mViewObj.TextTitleLevel.text = LangMgr.GetText("技能等级：");
        mViewObj.TextExp.text = LangMgr.GetText("经验");
        base.FreshConstText();
    }

    private void Init(int attSpellId, int careerType)
    {
        // Opens the function guide on the career passive topic, passing this window's name in the
        // list given to OpenWindowWithHide.
        UIExtend.SetOnAduioClick(mViewObj.BtnQA, () =>
        {
            UIRootMgr.Instance.OpenWindowWithHide<Window_FuncGuide>(WinName.Window_FuncGuide,
                    new WinName[] {WinName.Window_CareerPassSpell})
                .OpenWindow(CEncyclopedias.FuncEnum.CareerPassive);
        });

        // The close, mask and OK buttons all simply close the window.
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => { CloseWindow(); });
        UIExtend.SetOnClick(mViewObj.BtnMask, () => CloseWindow());
        UIExtend.SetOnAduioClick(mViewObj.TBtnOk, () => CloseWindow());

        var attrAccessor = PlayerPrefsBridge.Instance.AttrAccessor;

        int exp = attrAccessor.GetCareerExp(careerType);
        var careerLevelCfg = CCareerPassLevel.Fetcher.GetCCareerPassLevelNoCopy(careerType);
        // index is zero-based, so the level label shows index + 1.
        int index = careerLevelCfg.GetLevelIndex(exp);


        mViewObj.TextLevel.text = (index + 1).ToString();

        // The last threshold slot acts as the cap: reaching it shows a full bar labelled MAX
        // instead of a ratio. E.g. with three thresholds, index 2 is the maximum.
        if (index >= careerLevelCfg.LevelExp.Length - 1)
        {
            mViewObj.ExpBar.Fresh(1, "MAX");
        }
        else
        {
            // LevelExp holds cumulative thresholds, so progress is measured from the previous
            // threshold. E.g. thresholds [100, 250, -1] and exp 160 give index 1, 60 of 150, bar
            // 0.4.
            int curLvlExp = (index > 0) ? exp - careerLevelCfg.LevelExp[index - 1] : exp;
            int expLen = index > 0
                ? careerLevelCfg.LevelExp[index] - careerLevelCfg.LevelExp[index - 1]
                : careerLevelCfg.LevelExp[index];
            mViewObj.ExpBar.Fresh((float) curLvlExp / expLen, string.Format("{0}/{1}", curLvlExp, expLen));
        }


        // BaseAttType and BaseAttVal are read at the same index below, so BaseAttVal must be at
        // least as long as BaseAttType.
        CAttSpell cAttSpell = CAttSpell.Fetcher.GetCAttSpellNoCopy(attSpellId);

        mViewObj.Icon.overrideSprite = UIRootMgr.Instance.SpellAtlas.GetSprite(cAttSpell.Icon);
        mViewObj.SpellFrame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(cAttSpell.Quality));
        mViewObj.TextName.text = LangMgr.GetText(cAttSpell.Name);
        // Prefixes the description with two full-width spaces as an indent.
        mViewObj.TextDesc.text = LangMgr.GetTextFormat("　　{0}", cAttSpell.Desc);

        if (mPromItems == null)
        {
            mPromItems = new List<Part_ItemPromNum>();
        }

        mPromItems = TAppUtility.Instance.AddViewInstantiate(mPromItems, mViewObj.Part_ItemProm, mViewObj.RootProm,
            cAttSpell.BaseAttType.Length);
        for (int i = 0; i < cAttSpell.BaseAttType.Length; i++)
        {
            // Each row's number colour is set to the shared colour on every opening.
            mPromItems[i].TextNum.color = mPromTextColor;
            mPromItems[i].InitItem(cAttSpell.BaseAttType[i], cAttSpell.BaseAttVal[i]);
        }

        SetWindowSize();
    }

    /// <summary>
    /// Sizes the description box to its text with a minimum height, then sizes the whole background
    /// around it. E.g. a preferred height of 300 gives 367.6 and a background of 823.1. A preferred
    /// height of 100 gives 167.6, which is raised to 253.6, giving a background of 709.1. This must
    /// run after TextDesc is filled, since preferredHeight depends on its text.
    /// </summary>
    private void SetWindowSize()
    {
        mViewObj.SpellDesc.sizeDelta = new Vector2(789.7f,
            Mathf.Max(253.600f, mViewObj.TextDesc.preferredHeight + 67.600f));

        mViewObj.Bg.sizeDelta = new Vector2(897, 455.5f + mViewObj.SpellDesc.sizeDelta.y);
    }
}
