/*
 * Shows a hero's spells in four rows (origin, active, passive, talent), each built as slot views
 * from one shared prefab, and turns slot clicks into study flows. OpenPanel builds the view lookup
 * once, registers the StudySpell reply handler and calls Init, which stores the hero position.
 * InitSpell then reads the hero from the inventory and marks each slot as filled, learnable or
 * locked. A StudySpell reply reruns InitSpell, so the rows show the new state. Passive and talent
 * clicks first make sure spell-book recovery data and the spell-book inventory have been pulled
 * from the server, using one-shot PullInfo handlers, before the study window opens.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Panel_HeroSpellInfo : SubPanel
{
#region 界面元素
    /// <summary>
    /// Built on the first OpenPanel and reused when the panel opens again; Init and InitSpell need
    /// it to be set.
    /// </summary>
    private ViewObj mViewObj;
    /// <summary>
    /// Looks up the panel's named child components once, so refreshes don't have to search for them
    /// again.
    /// </summary>
    public class ViewObj
    {
        public GameObject Part_ItemSpell;
        public Text TitleOrigin, TitleActive, TitlePassive, TitleTalent;
        public Transform RootOrigin, RootActive, RootPassive, RootTalent;
       
        public ViewObj(UIViewBase view)
		{
            Part_ItemSpell = view.GetCommon<GameObject>("Part_ItemSpell");
            TitleOrigin = view.GetCommon<Text>("TitleOrigin");
            TitleActive = view.GetCommon<Text>("TitleActive");
            TitlePassive = view.GetCommon<Text>("TitlePassive");
            TitleTalent = view.GetCommon<Text>("TitleTalent");
            RootOrigin = view.GetCommon<Transform>("RootOrigin");
            RootActive = view.GetCommon<Transform>("RootActive");
            RootPassive = view.GetCommon<Transform>("RootPassive");
            RootTalent = view.GetCommon<Transform>("RootTalent");
        }
    }

    /// <summary>
    /// Each list holds the slot views for one row; the lists are kept between refreshes and passed
    /// back to AddViewInstantiate every time.
    /// </summary>
    private List<SpellObj> mOriginSpellList;
    private List<SpellObj> mActiveSpellList;
    private List<SpellObj> mPassiveSpellList;
    private List<SpellObj> mPassiveTalentList;
    /// <summary>
    /// One spell slot with three states that exclude each other: filled (BtnSpell), empty but
    /// learnable (BtnLearn) and locked (Lock). InitSpell, InitNull and InitLock each turn on
    /// exactly one of the three.
    /// </summary>
    public class SpellObj : SmallViewObj
    {
        public Image Bg, Icon;
        public Button BtnSpell, BtnLearn, Lock;

        public override void Init(UIViewBase view)
        {
            // Once base.Init has set View, later calls return early and keep the components
            // already cached.
            if (View != null) return;
            base.Init(view);
            Bg = view.GetCommon<Image>("Bg");
            Icon = view.GetCommon<Image>("Icon");
            BtnSpell = view.GetCommon<Button>("BtnSpell");
            BtnLearn = view.GetCommon<Button>("BtnLearn");
            Lock = view.GetCommon<Button>("Lock");
        }

        /// <summary>
        /// isAttSpell picks the lookup table: true reads CAttSpell, which the talent row uses, and
        /// false reads CSpell. Both tables give an icon name for the spell atlas and a quality that
        /// CSpell.GetSpellFrameByQuality turns into a frame sprite in the common atlas.
        /// </summary>
        public void InitSpell(int spellIdx, bool isAttSpell)
        {
            if(isAttSpell)
            {
                CAttSpell attSpell = CAttSpell.Fetcher.GetCAttSpellNoCopy(spellIdx);
                Icon.sprite = UIRootMgr.Instance.SpellAtlas.GetSprite(attSpell.Icon);
                Bg.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(attSpell.Quality));
            }
            else
            {
                CSpell spell = CSpell.Fetcher.GetCSpellNoCopy(spellIdx);
                Icon.sprite = UIRootMgr.Instance.SpellAtlas.GetSprite(spell.Icon);
                Bg.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(spell.Quality));
            }
            
            BtnLearn.gameObject.SetActive(false);
            BtnSpell.gameObject.SetActive(true);
            Lock.gameObject.SetActive(false);
        }

        /// <summary>
        /// InitNull and InitLock only change which button is visible; Icon and Bg keep their
        /// current sprites.
        /// </summary>
        public void InitNull()
        {
            BtnSpell.gameObject.SetActive(false);
            BtnLearn.gameObject.SetActive(true);
            Lock.gameObject.SetActive(false);
        }

        public void InitLock()
        {
            BtnSpell.gameObject.SetActive(false);
            BtnLearn.gameObject.SetActive(false);
            Lock.gameObject.SetActive(true);
        }
    }
#endregion

#region 数据
    private Window_HeroInfo mFatherWin;
    /// <summary>
    /// Inventory position of the hero on display; every lookup and server request in this panel
    /// uses it.
    /// </summary>
    private int mCurHeroPos;
#endregion

    /// <summary>
    /// Order matters here. The base OpenPanel runs first, the view lookup is created only if it is
    /// missing, and the StudySpell handler is registered before Init, so any later reply refreshes
    /// the rows.
    /// </summary>
    public void OpenPanel(int heroPos, Window_HeroInfo fatherWin)
    {
        OpenPanel();
        if(mViewObj == null)
        {
            mViewObj = new ViewObj(this.gameObject.GetComponent<UIViewBase>());
        }

        RegisterNetCodeHandlerSym(SymmetricEnum.StudySpell, new ServPacketHander(S2C_StudySpell));

        mFatherWin = fatherWin;
        Init(heroPos);
    }

    /// <summary>
    /// The titles go through LangMgr, with the source strings as keys.
    /// </summary>
    void Init(int heroPos)
    {
        mViewObj.TitleOrigin.text = LangMgr.GetText("初始技能");
        mViewObj.TitleActive.text = LangMgr.GetText("主动技能");
        mViewObj.TitlePassive.text = LangMgr.GetText("被动技能");
        mViewObj.TitleTalent.text = LangMgr.GetText("被动天赋");

        mCurHeroPos = heroPos;
        InitSpell();
	}

    /// <summary>
    /// Reply to the request sent by BtnEvt_ActiveSpellStudy. It clears the loading flag and
    /// rebuilds all four rows from the updated hero data; the packet body is not read.
    /// </summary>
    private void S2C_StudySpell(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        InitSpell();
    }

    /// <summary>
    /// Rebuilds the four rows in order; each row first sizes its view list, then sets each slot's
    /// state by its index.
    /// </summary>
    private void InitSpell()
    {
        HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(mCurHeroPos);
        
        // Origin spells always show as filled, with one slot for each entry in AtkSpell.
        int[] originSpells = heroItem.MyHero.AtkSpell;
        if (mOriginSpellList == null)
        {
            mOriginSpellList = new List<SpellObj>();
        }
        // The returned list replaces the field and is indexed up to originSpells.Length, so it
        // must hold at least that many views.
        mOriginSpellList = TAppUtility.Instance.AddViewInstantiate<SpellObj>(mOriginSpellList, mViewObj.Part_ItemSpell, mViewObj.RootOrigin, originSpells.Length, true);
        for(int i = 0; i < originSpells.Length; ++i)
        {
            // Copying gives each closure its own value; if the closure captured the for variable
            // i, every button would see its final value.
            int tempIdx = originSpells[i];
            mOriginSpellList[i].InitSpell(tempIdx, false);
            mOriginSpellList[i].BtnSpell.SetOnClick(()=>{
                BtnEvt_OriginSpellItemClick(tempIdx);
            });
        }

        List<int> activeSpellList = heroItem.AtkSpellList;
        if (mActiveSpellList == null)
        {
            mActiveSpellList = new List<SpellObj>();
        }

        // Slots below the learned count are filled. One extra slot shows a learn button if the
        // hero's study allowance permits it, and the rest, up to the configured maximum, are
        // locked. Example: 2 learned, allowance 4 and maximum 6 give min(3,4)=3, so slots 0–1 are
        // filled, slot 2 is learnable and slots 3–5 are locked. With 4 learned and an allowance of
        // 4, min(5,4)=4 leaves no learnable slot.
        int activeStudyTotalNum = heroItem.GetAtkSpellStudyNum();
        int activeStudyFilledNum = Mathf.Min(activeSpellList.Count + 1, activeStudyTotalNum);
        
        // The row length comes from the last entry of the study-number table, so the locked slots
        // show how many slots can ever be unlocked.
        int attSpellMaxNum = GameConstUtils.array_attack_spell_study_num.LastValue();
        mActiveSpellList = TAppUtility.Instance.AddViewInstantiate<SpellObj>(mActiveSpellList, mViewObj.Part_ItemSpell, mViewObj.RootActive, attSpellMaxNum, true);
        for (int i = 0; i < attSpellMaxNum; ++i)
        {
            if (i < activeSpellList.Count)
            {
                mActiveSpellList[i].InitSpell(activeSpellList[i], false);

                int tempPlotPos = i;
                // Filled active slots open the spell info window by slot position, whereas origin
                // slots pass the spell id.
                mActiveSpellList[i].BtnSpell.SetOnClick(()=>{
                    BtnEvt_SpellItemClick(tempPlotPos);
                });
            }
            else if(i < activeStudyFilledNum)
            {
                mActiveSpellList[i].InitNull();
                // Every learnable active slot shares one handler, because the study request
                // carries only the hero position.
                mActiveSpellList[i].BtnLearn.SetOnClick(BtnEvt_ActiveSpellStudy);
            }
	        else
	        {
                mActiveSpellList[i].InitLock();
	        }
        }

        // The passive row follows the same filled, learnable and locked rule, but its entries are
        // spell-book ids that CSpellBook resolves to spells.
        List<int> passiveSpellList = heroItem.SpellBooks;
        CSpellBook spellBook = null;
        if (mPassiveSpellList == null)
        {
            mPassiveSpellList = new List<SpellObj>();
        }

        int passiveStudyTotalNum = heroItem.GetPassiveSpellStudyNum();
        int passiveStudyFilledNum = Mathf.Min(passiveSpellList.Count + 1, passiveStudyTotalNum);
        int passiveSpellMaxNum = GameConstUtils.array_passive_spell_study_num.LastValue();
        mPassiveSpellList = TAppUtility.Instance.AddViewInstantiate<SpellObj>(mPassiveSpellList, mViewObj.Part_ItemSpell, mViewObj.RootPassive, passiveSpellMaxNum, true);
        for (int i = 0; i < passiveSpellMaxNum; ++i)
        {
            if (i < passiveSpellList.Count)
            {
                spellBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(passiveSpellList[i]);
                // If a book id is not found in CSpellBook, the icon update is skipped, but the
                // slot still gets its click handler.
                if (spellBook != null)
                {
                    mPassiveSpellList[i].InitSpell(spellBook.Spell, false);
                }

                int tempIndex = i;
                // Filled and learnable passive slots both lead into the same study flow;
                // PassiveSpellStudy later uses the slot's stored id to decide between a paid first
                // study and the book inventory.
                mPassiveSpellList[i].BtnSpell.SetOnClick(()=> {
                    BtnEvt_OpenPassiveSpellStudy(tempIndex, CSpellBook.SpellBookEnum.Passive);
                });
            }
            else if(i < passiveStudyFilledNum)
            {
                mPassiveSpellList[i].InitNull();

                int tempIndex = i;
                mPassiveSpellList[i].BtnLearn.SetOnClick(()=> {
                    BtnEvt_OpenPassiveSpellStudy(tempIndex, CSpellBook.SpellBookEnum.Passive);
                });
            }
            else
            {
                mPassiveSpellList[i].InitLock();
            }
        }

        // The talent row mirrors the passive row with Talent as the book kind, but it looks up the
        // book's spell in CAttSpell instead of CSpell.
        List<int> passiveTalentList = heroItem.TalentBooks;
        if (mPassiveTalentList == null)
        {
            mPassiveTalentList = new List<SpellObj>();
        }

        int passiveTalentTotalNum = heroItem.GetPassiveTalentStudyNum();
        int passiveTalentFilledNum = Mathf.Min(passiveTalentList.Count + 1, passiveTalentTotalNum);
        int passiveTalentSpellMaxNum = GameConstUtils.array_passive_talent_study_num.LastValue();
        mPassiveTalentList = TAppUtility.Instance.AddViewInstantiate<SpellObj>(mPassiveTalentList, mViewObj.Part_ItemSpell, mViewObj.RootTalent, passiveTalentSpellMaxNum, true);
        for (int i = 0; i < passiveTalentSpellMaxNum; ++i)
        {
            if (i < passiveTalentList.Count)
            {
                spellBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(passiveTalentList[i]);
                if (spellBook != null)
                {
                    mPassiveTalentList[i].InitSpell(spellBook.Spell, true);
                }

                int tempIndex = i;
                mPassiveTalentList[i].BtnSpell.SetOnClick(() => {
                    BtnEvt_OpenPassiveSpellStudy(tempIndex, CSpellBook.SpellBookEnum.Talent);
                });
            }
            else if(i < passiveTalentFilledNum)
            {
                mPassiveTalentList[i].InitNull();

                int tempIndex = i;
                mPassiveTalentList[i].BtnLearn.SetOnClick(()=> {
                    BtnEvt_OpenPassiveSpellStudy(tempIndex, CSpellBook.SpellBookEnum.Talent);
                });
            }
            else
            {
                mPassiveTalentList[i].InitLock();
            }
        }
    }

    void BtnEvt_ShowSpellUnlock(int unlockLv)
    {

    }

    /// <summary>
    /// Shows the gold cost from GameConstUtils and sends the study request only on confirmation;
    /// the reply arrives in S2C_StudySpell.
    /// </summary>
    void BtnEvt_ActiveSpellStudy()
    {
        UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("是否花费{0}金币领悟技能?",GameConstUtils.cost_gold_study_spell), 
            () =>
            {
                GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_StudySpell(mCurHeroPos), true);
            });
    }

    /// <summary>
    /// Checks first whether any hero already has a spell book under recovery. If the recovery data
    /// has not been pulled yet, it registers a one-shot PullInfo handler and sends the pull. Both
    /// branches then follow the same rule: an active recovery (SpellBookIdx &gt; 0) offers a jump
    /// to that hero's study, and otherwise PassiveSpellStudy runs for the clicked slot.
    /// </summary>
    void BtnEvt_OpenPassiveSpellStudy(int plotPos, CSpellBook.SpellBookEnum bookEnum)
    {
        TrainAccessor trainAccessor = PlayerPrefsBridge.Instance.TrainAccessor;
        if(!trainAccessor.isSpellBookRecoverInit)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, (BinaryReader ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                // The PullInfo handler is replaced with null on the first reply, so this callback
                // runs only once.
                RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);
                SpellBookRecover spellBookRecover = PlayerPrefsBridge.Instance.TrainAccessor.SpellBookRecover;
                if(spellBookRecover.SpellBookIdx > 0)
                {
                    HeroItem recoverHero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(spellBookRecover.HeroPos);
                    UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("{0}正在领悟技能，是否前往？", recoverHero != null ? recoverHero.GetHeroName(mCurHeroPos) : string.Empty), ()=>{
                        OpenPassiveSpellInventory(spellBookRecover.HeroPos, plotPos, spellBookRecover.GetRecoverBookEnum());
                    });
                }
                else
                {
                    PassiveSpellStudy(plotPos, bookEnum);
                }
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.SpellBookRecover, 0), true);
        }
        else
        {
            SpellBookRecover spellBookRecover = PlayerPrefsBridge.Instance.TrainAccessor.SpellBookRecover;
            if (spellBookRecover.SpellBookIdx > 0)
            {
                HeroItem recoverHero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(spellBookRecover.HeroPos);
                UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("{0}正在领悟技能，是否前往？", recoverHero != null ? recoverHero.GetHeroName(mCurHeroPos) : string.Empty), ()=>{
                    // Like the pulled-data branch, this opens the study with the kind of book
                    // being recovered, not the kind of the clicked slot.
                    OpenPassiveSpellInventory(spellBookRecover.HeroPos, plotPos, spellBookRecover.GetRecoverBookEnum());
                });
            }
            else
            {
                PassiveSpellStudy(plotPos, bookEnum);
            }
        }
    }

    /// <summary>
    /// A stored id of zero or below means the slot has never been studied. The player then confirms
    /// a first study paid in the potential currency, and a one-shot handler clears the loading flag
    /// when the reply arrives. Any positive id opens the book inventory instead.
    /// </summary>
    void PassiveSpellStudy(int plotPos, CSpellBook.SpellBookEnum bookEnum)
    {
        HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(mCurHeroPos);
        bool isTalent = bookEnum == CSpellBook.SpellBookEnum.Talent;
        int spellId = heroItem.GetPassiveId(isTalent, plotPos);
        if(spellId <= 0)
        {
            // The handler is registered before the confirmation appears; if the player cancels, it
            // stays registered until a StudyPassiveSpell reply arrives.
            RegisterNetCodeHandlerSym(SymmetricEnum.StudyPassiveSpell, (BinaryReader ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                RegisterNetCodeHandlerSym(SymmetricEnum.StudyPassiveSpell, null);
            });

            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("当前拥有{0}玉石,是否花费{1}玉石领悟被动{2}?", PlayerPrefsBridge.Instance.PlayerData.Potential
                , GameConstUtils.num_passive_first_study_cost_potential, bookEnum == CSpellBook.SpellBookEnum.Talent ? "天赋" : "技能"), ()=>{
                    GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_StudyPassiveSpell(mCurHeroPos, plotPos, isTalent), true);
                });
        }
        else
        {
            OpenPassiveSpellInventory(mCurHeroPos, plotPos, bookEnum);
        }
    }

    /// <summary>
    /// The study window needs the spell-book inventory. If the inventory has not been pulled, the
    /// window opens only from the one-shot PullInfo reply; otherwise it opens at once.
    /// </summary>
    void OpenPassiveSpellInventory(int heroPos, int plotPos, CSpellBook.SpellBookEnum bookEnum)
    {
        if (!PlayerPrefsBridge.Instance.IsSpellBookInvenInit)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, (BinaryReader ios)=>{
                UIRootMgr.Instance.IsLoading = false;
                RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);
                UIRootMgr.Instance.OpenWindow<Window_PassiveSpellStudy>(WinName.Window_PassiveSpellStudy, CloseUIEvent.None).OpenWindow(heroPos, plotPos, bookEnum);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.SpellBook, 0), true);
            return;
        }

        UIRootMgr.Instance.OpenWindow<Window_PassiveSpellStudy>(WinName.Window_PassiveSpellStudy, CloseUIEvent.None).OpenWindow(heroPos, plotPos, bookEnum);
    }

    /// <summary>
    /// Origin slots pass the spell id itself, because they have no learnable position.
    /// </summary>
    void BtnEvt_OriginSpellItemClick(int spellIdx)
    {
        UIRootMgr.Instance.OpenWindow<Window_SpellInfo>(WinName.Window_SpellInfo, CloseUIEvent.None).OpenWindow(spellIdx);
    }

    /// <summary>
    /// isOrigin defaults to false, and no caller in this panel sets it.
    /// </summary>
    void BtnEvt_SpellItemClick(int spellPlotPos, bool isOrigin = false)
    {
        UIRootMgr.Instance.OpenWindow<Window_SpellInfo>(WinName.Window_SpellInfo, CloseUIEvent.None).OpenWindow(mCurHeroPos, spellPlotPos, isOrigin);
    }

    public override void ClosePanel()
    {
        base.ClosePanel();
    }
}
