/*
 * Fills a hero attribute panel with one label per stat. OpenPanel binds the nineteen Text widgets
 * through ViewObj on its first call and reuses them afterwards, shows the panel, then has Init
 * look up the hero at the given inventory position and write every label. Each label pairs a
 * localized attribute name with a formatted value for the same PromType, joined by a full-width
 * colon. The values are read from the object returned by GetHeroWithPropertie. The panel keeps no
 * hero state of its own, so each OpenPanel call redraws from whatever the inventory holds at that
 * moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_HeroAttr : SubPanel
{
    /// <summary>
    /// Holds the stat labels found by name in the panel's UIViewBase. Each field name matches the
    /// key passed to GetCommon, so renaming a widget in the view means changing the string here
    /// too.
    /// </summary>
    public class ViewObj
    {
        public Text TextStr;
        public Text TextBrains;
        public Text TextAgi;
        public Text TextCon;
        public Text TextVit;
        public Text TextAtk;
        public Text TextHp;
        public Text TextDefPhysical;
        public Text TextDefMagic;
        public Text TextDmgPhysical;
        public Text TextDmgMagic;
        public Text TextHit;
        public Text TextDodge;
        public Text TextCrit;
        public Text TextResilience;
        public Text TextCritRate;
        public Text TextTough;
        public Text TextBroken;
        public Text TextBlock;
        public ViewObj(UIViewBase view)
        {
            this.TextStr = view.GetCommon<Text>("TextStr");
            this.TextBrains = view.GetCommon<Text>("TextBrains");
            this.TextAgi = view.GetCommon<Text>("TextAgi");
            this.TextCon = view.GetCommon<Text>("TextCon");
            this.TextVit = view.GetCommon<Text>("TextVit");
            this.TextAtk = view.GetCommon<Text>("TextAtk");
            this.TextHp = view.GetCommon<Text>("TextHp");
            this.TextDefPhysical = view.GetCommon<Text>("TextDefPhysical");
            this.TextDefMagic = view.GetCommon<Text>("TextDefMagic");
            this.TextDmgPhysical = view.GetCommon<Text>("TextDmgPhysical");
            this.TextDmgMagic = view.GetCommon<Text>("TextDmgMagic");
            this.TextHit = view.GetCommon<Text>("TextHit");
            this.TextDodge = view.GetCommon<Text>("TextDodge");
            this.TextCrit = view.GetCommon<Text>("TextCrit");
            this.TextResilience = view.GetCommon<Text>("TextResilience");
            this.TextCritRate = view.GetCommon<Text>("TextCritRate");
            this.TextTough = view.GetCommon<Text>("TextTough");
            this.TextBroken = view.GetCommon<Text>("TextBroken");
            this.TextBlock = view.GetCommon<Text>("TextBlock");
        }
    }

    private ViewObj mViewObj;
    public Panel_HeroAttr()
    {
    }

    /// <summary>
    /// heroPos is the hero's slot in the player inventory. The ViewObj is built only on the first
    /// call, and Init runs after the base OpenPanel, so the labels are rewritten every time the
    /// panel is shown.
    /// </summary>
    public void OpenPanel(int heroPos)
    {
        if (this.mViewObj == null)
        {
            this.mViewObj = new ViewObj(this.gameObject.GetComponent<UIViewBase>());
        }
        this.OpenPanel();
        this.Init(heroPos);
    }

    private void Init(int heroPos)
    {
        // The caller must pass a position that holds a hero, because the result is used directly
        // without a null check.
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
        // Every GetProm call below queries this one returned object rather than hero itself.
        CHero prom = hero.GetHeroWithPropertie();
        // TryGetAttrTypeStr supplies the display name and TryGetValOfAttr turns the raw GetProm
        // number into display text for that PromType. The same PromType must appear in all three
        // places on a line, or a label would pair one stat's name with another stat's value.
        mViewObj.TextStr.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Str), TUtility.TryGetValOfAttr(PromType.Str, prom.GetProm(PromType.Str)));
        mViewObj.TextBrains.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Brains), TUtility.TryGetValOfAttr(PromType.Brains, prom.GetProm(PromType.Brains)));
        mViewObj.TextAgi.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Agi), TUtility.TryGetValOfAttr(PromType.Agi, prom.GetProm(PromType.Agi)));
        mViewObj.TextCon.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Con), TUtility.TryGetValOfAttr(PromType.Con, prom.GetProm(PromType.Con)));
        mViewObj.TextVit.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Vit), TUtility.TryGetValOfAttr(PromType.Vit, prom.GetProm(PromType.Vit)));

        // These are the combat stats (attack, HP, physical and magic defense, physical and magic
        // damage), each built exactly like the primary attributes above.
        mViewObj.TextAtk.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Attack), TUtility.TryGetValOfAttr(PromType.Attack, prom.GetProm(PromType.Attack)));
        mViewObj.TextHp.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Hp), TUtility.TryGetValOfAttr(PromType.Hp, prom.GetProm(PromType.Hp)));
        mViewObj.TextDefPhysical.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.DefPhysical), TUtility.TryGetValOfAttr(PromType.DefPhysical, prom.GetProm(PromType.DefPhysical)));
        mViewObj.TextDefMagic.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.DefMagic), TUtility.TryGetValOfAttr(PromType.DefMagic, prom.GetProm(PromType.DefMagic)));
        mViewObj.TextDmgPhysical.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.DmgPhysical), TUtility.TryGetValOfAttr(PromType.DmgPhysical, prom.GetProm(PromType.DmgPhysical)));
        mViewObj.TextDmgMagic.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.DmgMagic), TUtility.TryGetValOfAttr(PromType.DmgMagic, prom.GetProm(PromType.DmgMagic)));

        // These are the rating stats, from hit to block. Adding a stat here also needs a Text
        // field in ViewObj, its GetCommon lookup and a widget with the matching name.
        mViewObj.TextHit.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Hit), TUtility.TryGetValOfAttr(PromType.Hit, prom.GetProm(PromType.Hit)));
        mViewObj.TextDodge.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Dodge), TUtility.TryGetValOfAttr(PromType.Dodge, prom.GetProm(PromType.Dodge)));
        mViewObj.TextCrit.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Crit), TUtility.TryGetValOfAttr(PromType.Crit, prom.GetProm(PromType.Crit)));
        mViewObj.TextResilience.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Resilience), TUtility.TryGetValOfAttr(PromType.Resilience, prom.GetProm(PromType.Resilience)));
        mViewObj.TextCritRate.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.CritRate), TUtility.TryGetValOfAttr(PromType.CritRate, prom.GetProm(PromType.CritRate)));
        mViewObj.TextTough.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Tough), TUtility.TryGetValOfAttr(PromType.Tough, prom.GetProm(PromType.Tough)));
        mViewObj.TextBroken.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Broken), TUtility.TryGetValOfAttr(PromType.Broken, prom.GetProm(PromType.Broken)));
        mViewObj.TextBlock.text = LangMgr.GetTextFormat("{0}：{1}", TUtility.TryGetAttrTypeStr(PromType.Block), TUtility.TryGetValOfAttr(PromType.Block, prom.GetProm(PromType.Block)));
    }
}
