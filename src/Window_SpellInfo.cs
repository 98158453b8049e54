/*
 * Shows one spell's icon, frame, name, cooldown and description from its CSpell config. The
 * single-argument OpenWindow is view-only and hides the discard button. The hero overload resolves
 * the spell from a hero's slot, shows discard only for learned spells, and registers the reply
 * handler. Discarding first confirms with the diamond cost, then sends the re-study request, and
 * the reply closes the window.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 技能详情：按技能Idx显示图标、名称、冷却和描述；从英雄的主动技能格打开时可花钻石遗忘该技能（初始技能不能遗忘）
/// </summary>
public class Window_SpellInfo : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;
        public Button BtnClose;
        public Image SpellFrame;
        public Image Icon;
        public Text TextName;
        public Text TextCd;
        public Text TextDesc;
        public TextButton TBtnOk;
        public TextButton TBtnDiscard;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnClose = view.GetCommon<Button>("BtnClose");
            SpellFrame = view.GetCommon<Image>("SpellFrame");
            Icon = view.GetCommon<Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
            TextCd = view.GetCommon<Text>("TextCd");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TBtnOk = view.GetCommon<TextButton>("TBtnOk");
            TBtnDiscard = view.GetCommon<TextButton>("TBtnDiscard");
        }
    }

    private ViewObj mViewObj;
    /// <summary>
    /// Inventory position of the hero, used only by the discard request and set only by the hero
    /// overload.
    /// </summary>
    private int mHeroPos;
    /// <summary>
    /// Spell shown now; sent with the discard request.
    /// </summary>
    private int mSpellIdx;

    /// <summary>
    /// 只看技能
    /// </summary>
    public void OpenWindow(int spellIdx)
    {
        // Init must run first, because it creates mViewObj and opens the window before the discard
        // button is touched.
        Init(spellIdx);
        mViewObj.TBtnDiscard.gameObject.SetActive(false);
    }

    /// <summary>
    /// 英雄技能格：isOrigin 时为初始技能（MyHero.AtkSpell），否则为领悟的主动技能（AtkSpellList）
    /// </summary>
    public void OpenWindow(int heroPos, int spellPlotPos, bool isOrigin)
    {
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(heroPos);
        mHeroPos = heroPos;
        // spellPlotPos indexes the original spell array or the learned list, depending on
        // isOrigin.
        Init(isOrigin ? hero.MyHero.AtkSpell[spellPlotPos] : hero.AtkSpellList[spellPlotPos]);
        mViewObj.TBtnDiscard.gameObject.SetActive(!isOrigin);
        UIExtend.SetOnAduioClick(mViewObj.TBtnDiscard, BtnEvt_Discard);
        RegisterNetCodeHandlerSym(SymmetricEnum.ReStudySpell, S2C_DiscardSpell);
    }

    public override void FreshConstText()
    {
        mViewObj.TBtnOk.TextBtn.text = LangMgr.GetText("确定");
        mViewObj.TBtnDiscard.TextBtn.text = LangMgr.GetText("遗忘");
        base.FreshConstText();
    }

    private void Init(int spellIdx)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        mSpellIdx = spellIdx;

        // Buttons are bound before the config lookup, so the window can still be closed when the
        // spell idx has no config.
        UIExtend.SetOnClick(mViewObj.BtnMask, () => CloseWindow());
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => CloseWindow());
        UIExtend.SetOnAduioClick(mViewObj.TBtnOk, () => CloseWindow());

        CSpell cSpell = CSpell.Fetcher.GetCSpellNoCopy(spellIdx);
        // With no config the icon, frame and texts keep whatever they showed before.
        if (cSpell == null)
        {
            return;
        }
        mViewObj.Icon.sprite = UIRootMgr.Instance.SpellAtlas.GetSprite(cSpell.Icon);
        mViewObj.SpellFrame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(cSpell.Quality));
        mViewObj.TextName.text = LangMgr.GetText(cSpell.Name);
        mViewObj.TextCd.text = LangMgr.GetTextFormat("冷却：{0}回合", cSpell.Cd);
        mViewObj.TextDesc.text = LangMgr.GetTextFormat("　　{0}", cSpell.Desc);
    }

    private void BtnEvt_Discard()
    {
        UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("是否花费{0}钻石遗忘该技能?", GameConstUtils.cost_diamond_discard_spell), () =>
        {
            // Sends the hero position and current spell idx; the reply arrives at
            // S2C_DiscardSpell.
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_ReStudySpell(mHeroPos, mSpellIdx, false), true);
        });
    }

    private void S2C_DiscardSpell(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        // The packet is read to consume the reply before the window closes; its content is not
        // used here.
        MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_DiscardSpell>(SymmetricEnum.ReStudySpell, ios);
        CloseWindow();
    }
}
