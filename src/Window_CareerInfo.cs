/*
 * Shows one career entry from the book: its name and picture, five growth bars, its description
 * and its skills grouped by level, where clicking a skill opens the skill detail window.
 * OpenWindow builds the widget lookup once, opens the window, binds the close handlers and then
 * runs Init. Init reads the book entry, the first career of its sort and the species entry, and
 * fills every section from them. Skill groups, and the skills inside each group, are pooled view
 * lists resized to the data on every open. SetWindowSize runs last so the background fits the
 * filled skill area.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 职业详情
/// </summary>
public class Window_CareerInfo : WindowBase
{
    /// <summary>
    /// Widget lookups, built on the first open and reused on later opens of the same window
    /// instance.
    /// </summary>
    private ViewObj mViewObj;
    /// <summary>
    /// Pooled skill-group rows; Init passes this list to AddViewInstantiate with the level count
    /// and stores the returned list, so row i serves the i-th sorted level.
    /// </summary>
    private List<SpellGroupObj> mSpellGroupObjList = new List<SpellGroupObj>();


    public Window_CareerInfo()
    {
    }

    /// <summary>
    /// Only bookCareerIdx drives the content. The click handlers are bound again on each open, and
    /// both the mask and the close button close the window.
    /// </summary>
    public void OpenWindow(int bookCareerIdx, int index)
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(mViewBase);
        OpenWin();
        UIExtend.SetOnClick(mViewObj.BtnMask, () => { CloseWindow(); });
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => { CloseWindow(); });

        Init(bookCareerIdx);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.TextTitleGrowth.text = LangMgr.GetText("职业成长");
        mViewObj.TextTitleCareerDesc.text = LangMgr.GetText("职业描述");
        mViewObj.TextTitleSpell.text = LangMgr.GetText("职业技能");
    }

    private void Init(int bookCareerIdx)
    {
        // The book entry supplies the picture, species, career sort and skill level; the career
        // shown is the first one of that sort, which supplies the name, description, type and
        // growth values.
        CBookCareer cBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy(bookCareerIdx);
        CCareer cCareer = CCareer.Fetcher.GetFirstCCareerBySortNoCopy(cBookCareer.CareerSort);

        mViewObj.TextCareerName.text = LangMgr.GetTextFormat("职业：{0}", cCareer.Name);
        mViewObj.HeroTex.texture = GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(cBookCareer.Pic));

        //成长
        CSpecies cSpecies = CSpecies.Fetcher.GetCSpeciesByNoCopy(cBookCareer.Species);
        // Each bar's fill is the career growth plus the species growth for that stat, divided by
        // the configured maximum growth, and its label shows the same sum formatted with one
        // decimal.
        int maxCareerGrowth = GameConstUtils.max_career_growth;
        mViewObj.ScrollBarStr.Fresh((cCareer.StrAdd + cSpecies.StrAdd) / maxCareerGrowth,
            string.Empty, LangMgr.GetTextFormat("力量：{0}", (cCareer.StrAdd + cSpecies.StrAdd).ToString("f1")));
        mViewObj.ScrollBarBrains.Fresh((cCareer.BrainsAdd + cSpecies.BrainsAdd) / maxCareerGrowth,
            string.Empty, LangMgr.GetTextFormat("智力：{0}", (cCareer.BrainsAdd + cSpecies.BrainsAdd).ToString("f1")));
        mViewObj.ScrollBarAgi.Fresh((cCareer.AgiAdd + cSpecies.AgiAdd) / maxCareerGrowth,
            string.Empty, LangMgr.GetTextFormat("敏捷：{0}", (cCareer.AgiAdd + cSpecies.AgiAdd).ToString("f1")));
        mViewObj.ScrollBarCon.Fresh((cCareer.ConAdd + cSpecies.ConAdd) / maxCareerGrowth,
            string.Empty, LangMgr.GetTextFormat("体魄：{0}", (cCareer.ConAdd + cSpecies.ConAdd).ToString("f1")));
        mViewObj.ScrollBarVit.Fresh((cCareer.VitAdd + cSpecies.VitAdd) / maxCareerGrowth,
            string.Empty, LangMgr.GetTextFormat("精神：{0}", (cCareer.VitAdd + cSpecies.VitAdd).ToString("f1")));

        mViewObj.TextCareerDesc.text = LangMgr.GetText(cCareer.Desc);

        // Levels are fetched by career type and the book entry's skill level, then sorted by
        // ascending Level so the groups run from lowest to highest.
        List<CCareerLevel> cCareerLevelList = CCareerLevel.Fetcher.GetCCareerLevelListNoCopy(cCareer.Type, cBookCareer.SpellLevel);
        cCareerLevelList.Sort((x, y) => { return x.Level.CompareTo(y.Level); });
        if (mSpellGroupObjList == null)
            mSpellGroupObjList = new List<SpellGroupObj>();
        mSpellGroupObjList = TAppUtility.Instance.AddViewInstantiate(mSpellGroupObjList, mViewObj.Part_CareerSpellGroup, mViewObj.RootSpell, cCareerLevelList.Count);
        for (int i = 0; i < cCareerLevelList.Count; i++)
        {
            // The group's position i, not its Level value, is passed on and becomes the number in
            // the group title.
            InitSpellItem(mSpellGroupObjList[i], i, cCareerLevelList[i].AtkSpellPool);
        }

        // Runs after the groups are filled, so the preferred size it reads already includes them.
        SetWindowSize();
    }

    /// <summary>
    /// Fills one group: resizes its pooled skill items to the spell count, shows each spell's icon
    /// and quality frame, titles the group with its position plus one (index 0 gives Lv1技能), and
    /// makes each item open that spell's detail window.
    /// </summary>
    private void InitSpellItem(SpellGroupObj spellGroupObj, int level, List<int> spellList)
    {
        if (spellGroupObj.SpellObjList == null)
            spellGroupObj.SpellObjList = new List<SpellObj>();
        spellGroupObj.SpellObjList = TAppUtility.Instance.AddViewInstantiate(spellGroupObj.SpellObjList, spellGroupObj.Part_ItemSpell, spellGroupObj.RootSpell, spellList.Count);
        for (int i = 0; i < spellList.Count; i++)
        {
            CSpell cSpell = CSpell.Fetcher.GetCSpellNoCopy(spellList[i]);

            spellGroupObj.SpellObjList[i].InitItem(cSpell);
            spellGroupObj.TextTitle.text = LangMgr.GetTextFormat("Lv{0}技能", level + 1);

            // Per-iteration copy of the spell id; the lambda would otherwise capture the shared
            // loop variable i and read it after the loop has ended.
            int tempIdx = spellList[i];
            UIExtend.SetOnAduioClick(spellGroupObj.SpellObjList[i].BtnSpell, () =>
            {
                UIRootMgr.Instance.OpenWindow<Window_SpellInfo>(WinName.Window_SpellInfo).OpenWindow(tempIdx);
            });
        }
    }

    /// <summary>
    /// Keeps the width at 879 and grows the height with the skill area, with a floor of 207: a
    /// preferred height of 150 gives 1043 + 207 = 1250, and one of 400 gives 1443.
    /// </summary>
    private void SetWindowSize()
    {
        Vector2 bgSize = mViewObj.RootSpell.GetComponent<ContentImmediate>().GetPreferredSize();
        mViewObj.Bg.sizeDelta = new Vector2(879, 1043 + Mathf.Max(207, bgSize.y));
    }

    /// <summary>
    /// Named widget lookups from the window's view, fetched once in the constructor.
    /// </summary>
    public class ViewObj
    {
        public Text TextCareerName;
        public RawImage HeroTex;

        public Text TextTitleGrowth;
        public NumProgressBar ScrollBarStr;
        public NumProgressBar ScrollBarBrains;
        public NumProgressBar ScrollBarAgi;
        public NumProgressBar ScrollBarCon;
        public NumProgressBar ScrollBarVit;

        public Text TextTitleCareerDesc;
        public Text TextCareerDesc;

        public Text TextTitleSpell;
        public GameObject Part_CareerSpellGroup;
        public Transform RootSpell;

        public Button BtnClose;
        public Button BtnMask;
        public RectTransform Bg;

        public ViewObj(UIViewBase view)
        {
            TextCareerName = view.GetCommon<Text>("TextCareerName");
            HeroTex = view.GetCommon<RawImage>("HeroTex");

            TextTitleGrowth = view.GetCommon<Text>("TextTitleGrowth");
            ScrollBarStr = view.GetCommon<NumProgressBar>("ScrollBarStr");
            ScrollBarBrains = view.GetCommon<NumProgressBar>("ScrollBarBrains");
            ScrollBarAgi = view.GetCommon<NumProgressBar>("ScrollBarAgi");
            ScrollBarCon = view.GetCommon<NumProgressBar>("ScrollBarCon");
            ScrollBarVit = view.GetCommon<NumProgressBar>("ScrollBarVit");

            TextTitleCareerDesc = view.GetCommon<Text>("TextTitleCareerDesc");
            TextCareerDesc = view.GetCommon<Text>("TextCareerDesc");

            TextTitleSpell = view.GetCommon<Text>("TextTitleSpell");
            Part_CareerSpellGroup = view.GetCommon<GameObject>("Part_CareerSpellGroup");
            RootSpell = view.GetCommon<Transform>("RootSpell");

            BtnClose = view.GetCommon<Button>("BtnClose");
            BtnMask = view.GetCommon<Button>("BtnMask");
            Bg = view.GetCommon<RectTransform>("Bg");
        }
    }

    /// <summary>
    /// One skill slot inside a group; only the spell button is used here, because the learn button
    /// is hidden on every fill.
    /// </summary>
    public class SpellObj : SmallViewObj
    {
        public Image Bg;
        public Image Icon;
        public Button BtnSpell;
        public Button BtnLearn;

        public override void Init(UIViewBase view)
        {
            // Already bound: returning early keeps a reused pooled item from looking up its
            // widgets again.
            if (base.View != null)
                return;
            base.Init(view);

            Bg = view.GetCommon<Image>("Bg");
            Icon = view.GetCommon<Image>("Icon");
            BtnSpell = view.GetCommon<Button>("BtnSpell");
            BtnLearn = view.GetCommon<Button>("BtnLearn");
        }

        public void InitItem(CSpell spell)
        {
            BtnLearn.gameObject.SetActive(false);
            BtnSpell.gameObject.SetActive(true);

            Icon.sprite = UIRootMgr.Instance.SpellAtlas.GetSprite(spell.Icon);
            // The frame sprite comes from the common atlas, chosen by spell quality through
            // CSpell.GetSpellFrameByQuality.
            Bg.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(spell.Quality));
        }
    }

    /// <summary>
    /// One level's row: its title, a template for skill items, the parent those items go under, and
    /// the pooled items themselves.
    /// </summary>
    public class SpellGroupObj : SmallViewObj
    {
        public GameObject Part_ItemSpell;
        public Text TextTitle;
        public Transform RootSpell;
        public List<SpellObj> SpellObjList = new List<SpellObj>();

        public override void Init(UIViewBase view)
        {
            if (base.View != null)
                return;
            base.Init(view);

            Part_ItemSpell = view.GetCommon<GameObject>("Part_ItemSpell");
            TextTitle = view.GetCommon<Text>("TextTitle");
            RootSpell = view.GetCommon<Transform>("RootSpell");
        }
    }
}
