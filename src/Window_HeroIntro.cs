/*
 * Fills a read-only hero summary popup: name, species, level, current and previous career, then
 * three icon rows for the hero's attack spells, passive spell books and talent books. Each row
 * reuses its own SpellObj list, so reopening the popup for another hero resizes and refills the
 * existing item views. SpellObj binds its image and text parts once and draws an icon, a quality
 * frame and a name from the spell tables.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LitJson;
using System.Linq;

/// <summary>
/// Window_HeroIntro生成器
/// </summary>
public partial class Window_HeroIntro
{
    // Generate Code Start
    public class ViewObj
    {
        public Text TextName;
        public Text TextCareer;
        public Text TextHisCareer;
        public Text TextLevel;
        public Text TextSpecies;
        public Text TextTitle_ZhuDong;
        public Text TextTitle_BeiDong;
        public Transform RootActiveSpell;
        public Transform RootPassiveSpell;
        public GameObject Part_ItemSpellWithName;
        public Text TextTitle_Talent;
        public Transform RootPassiveTalent;
        public Button BtnMask;
        public Button BtnClose;
        // Generate Code End
        public ViewObj(UIViewBase view)
        {
            // Generate Code Start
            TextName = view.GetCommon<Text>("TextName");
            TextCareer = view.GetCommon<Text>("TextCareer");
            TextHisCareer = view.GetCommon<Text>("TextHisCareer");
            TextLevel = view.GetCommon<Text>("TextLevel");
            TextSpecies = view.GetCommon<Text>("TextSpecies");
            TextTitle_ZhuDong = view.GetCommon<Text>("TextTitle_ZhuDong");
            TextTitle_BeiDong = view.GetCommon<Text>("TextTitle_BeiDong");
            TextTitle_Talent = view.GetCommon<Text>("TextTitle_Talent");
            RootActiveSpell = view.GetCommon<Transform>("RootActiveSpell");
            RootPassiveSpell = view.GetCommon<Transform>("RootPassiveSpell");
            RootPassiveTalent = view.GetCommon<Transform>("RootPassiveTalent");
            Part_ItemSpellWithName = view.GetCommon<GameObject>("Part_ItemSpellWithName");
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnClose = view.GetCommon<Button>("BtnClose");
            // Generate Code End
        }
    }
}

/// <summary>
/// Window_HeroIntro面板
/// </summary>
public partial class Window_HeroIntro : WindowBase
{
    private ViewObj mViewObj;
    /// <summary>
    /// Item views per row, kept between openings and resized by AddViewInstantiate to the lengths
    /// of the hero's lists.
    /// </summary>
    private List<SpellObj> mActiveSpellObjList;
    private List<SpellObj> mPassiveSpellObjList;
    private List<SpellObj> mPassiveTalentObjList;

    public void OpenWindow(HeroItem hero)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init(hero);
    }

    private void Init(HeroItem hero)
    {
        // Both the background mask and the close button close the popup; only the close button
        // uses the audio click.
        mViewObj.BtnMask.SetOnClick(() =>
        {
            CloseWindow();
        });
        mViewObj.BtnClose.SetOnAduioClick(() =>
        {
            CloseWindow();
        });
        mViewObj.TextTitle_BeiDong.text = LangMgr.GetText("被动技能");
        mViewObj.TextTitle_Talent.text = LangMgr.GetText("被动天赋");
        mViewObj.TextTitle_ZhuDong.text = LangMgr.GetText("主动技能");
        mViewObj.TextName.text = hero.GetHeroName(hero.HeroPos);

        //职业和种族
        int curCareer = hero.GetCurCareer();
        int lastCareer = hero.GetLastCareer();
        // Species, current career and previous career each fall back to the same placeholder text
        // when the value is 0 or below. The current career is fetched as a full row so its Name
        // can be shown.
        string species = (int)hero.MyHero.Species > 0 ? CSpecies.GetSpeciesName((int)hero.MyHero.Species) : "无";
        CCareer curCCareer = null;
        if (curCareer > 0)
        {
            curCCareer = CCareer.Fetcher.GetCCareerByNoCopy(curCareer);
        }
        string hisCareerName = lastCareer > 0 ? CCareer.GetCareerName(lastCareer) : "无";
        mViewObj.TextSpecies.text = LangMgr.GetTextFormat("种族         ：{0}", species);
        mViewObj.TextLevel.text = LangMgr.GetTextFormat("等级         ：{0}级", hero.CurLevel);
        mViewObj.TextCareer.text = LangMgr.GetTextFormat("当前职业：{0}", curCCareer != null ? curCCareer.Name : "无");
        mViewObj.TextHisCareer.text = LangMgr.GetTextFormat("历史职业：{0}", hisCareerName);

        //主动技能
        List<int> activeSpellList = hero.AtkSpellList;
        if (mActiveSpellObjList == null)
        {
            mActiveSpellObjList = new List<SpellObj>();
        }
        // The returned list replaces the field and is indexed up to activeSpellList.Count below,
        // so it must hold at least that many items.
        mActiveSpellObjList = TAppUtility.Instance.AddViewInstantiate<SpellObj>(mActiveSpellObjList, mViewObj.Part_ItemSpellWithName, mViewObj.RootActiveSpell, activeSpellList.Count, true);
        for (int i = 0; i < activeSpellList.Count; i++)
        {
            mActiveSpellObjList[i].InitSpell(activeSpellList[i]);
        }

        //被动技能
        List<int> passiveBookList = hero.SpellBooks;
        CSpellBook cSpellBook = null;
        if (mPassiveSpellObjList == null)
        {
            mPassiveSpellObjList = new List<SpellObj>();
        }
        // Passive spells are stored as spell book indexes; each book's Spell is drawn as an
        // ordinary spell (isTalent false).
        mPassiveSpellObjList = TAppUtility.Instance.AddViewInstantiate<SpellObj>(mPassiveSpellObjList, mViewObj.Part_ItemSpellWithName, mViewObj.RootPassiveSpell, passiveBookList.Count, true);
        for (int i = 0; i < passiveBookList.Count; i++)
        {
            cSpellBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(passiveBookList[i]);
            mPassiveSpellObjList[i].InitPassive(cSpellBook, false);
        }

        //被动天赋
        List<int> passiveTalentList = hero.TalentBooks;
        if (mPassiveTalentObjList == null)
        {
            mPassiveTalentObjList = new List<SpellObj>();
        }
        // Talents also come as spell book indexes, but their Spell is read from the attribute
        // spell table (isTalent true).
        mPassiveTalentObjList = TAppUtility.Instance.AddViewInstantiate<SpellObj>(mPassiveTalentObjList, mViewObj.Part_ItemSpellWithName, mViewObj.RootPassiveTalent, passiveTalentList.Count, true);
        for (int i = 0; i < passiveTalentList.Count; i++)
        {
            cSpellBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(passiveTalentList[i]);
            mPassiveTalentObjList[i].InitPassive(cSpellBook, true);
        }
    }

    /// <summary>
    /// Item view for one spell slot: background frame, icon and name.
    /// </summary>
    public class SpellObj : SmallViewObj
    {
        public UnityEngine.UI.Image Bg;
        public UnityEngine.UI.Image Icon;
        public Text TextName;

        /// <summary>
        /// Returns early once View is set, so an item reused for another hero keeps its first
        /// bindings.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            Bg = view.GetCommon<UnityEngine.UI.Image>("Bg");
            Icon = view.GetCommon<UnityEngine.UI.Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
        }

        /// <summary>
        /// The icon comes from the spell atlas by the spell's Icon; the frame comes from the common
        /// atlas by quality.
        /// </summary>
        public void InitSpell(int spellIdx)
        {
            CSpell cSpell = CSpell.Fetcher.GetCSpellNoCopy(spellIdx);
            Icon.sprite = UIRootMgr.Instance.SpellAtlas.GetSprite(cSpell.Icon);
            Bg.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(cSpell.Quality));
            TextName.text = cSpell.Name;
        }

        /// <summary>
        /// Talent books resolve through CAttSpell and other books through CSpell; both use the same
        /// quality-to-frame mapping.
        /// </summary>
        public void InitPassive(CSpellBook spellBook, bool isTalent)
        {
            if (isTalent)
            {
                CAttSpell cAttSpell = CAttSpell.Fetcher.GetCAttSpellNoCopy(spellBook.Spell);
                Icon.sprite = UIRootMgr.Instance.SpellAtlas.GetSprite(cAttSpell.Icon);
                Bg.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(cAttSpell.Quality));
                TextName.text = cAttSpell.Name;
            }
            else
            {
                CSpell cSpell = CSpell.Fetcher.GetCSpellNoCopy(spellBook.Spell);
                Icon.sprite = UIRootMgr.Instance.SpellAtlas.GetSprite(cSpell.Icon);
                Bg.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(cSpell.Quality));
                TextName.text = cSpell.Name;
            }
        }
    }
}
