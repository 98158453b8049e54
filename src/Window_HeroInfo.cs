/*
 * Drives a hero detail window with three tabs (base info, spells, promotion attributes), fed by
 * the hero stored at an inventory position. OpenWindow builds the view bindings once, then
 * InitHero reads the hero, points every button at that position, fills the header and switches to
 * a tab. Each tab's sub-panel is created on first visit and cached per TabEnum, and switching tabs
 * closes the others. Badges and tutorial guide prompts are recomputed from the hero's state on
 * each InitHero. Snapshot events for hero data or name redraw the window for the stored
 * mCurHeroPos, and the train, career transfer and info pulls wait on server replies before opening
 * follow-up windows.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LitJson;
using System.IO;
using System.Linq;

/// <summary>
/// Window_HeroInfo生成器
/// </summary>
public partial class Window_HeroInfo
{
    // Generate Code Start
    public class ViewObj
    {
        public RawImage HeroTex;
        public Text TextHeroName;
        public Button BtnChangeName;
        public Button BtnDiscard;
        public TextButton BtnFeed;
        public TextButton BtnTransfer;
        public TextButton BtnTrain;
        public TextureButton BtnBase;
        public TextureButton BtnSpell;
        public TextureButton BtnProm;
        public Transform RootPanel;
        public GameObject Panel_HeroBaseInfo;
        public GameObject Panel_HeroPromInfo;
        public GameObject Panel_HeroSpellInfo;
        public NumPointProgress ExpProgressBar;

        /// <summary>
        /// Tab buttons in TabEnum order, so a TabEnum value cast to int is its index here; the Add
        /// calls below must stay in the order Base, Spell, Prom.
        /// </summary>
        public List<TextureButton> BtnList;
        // Generate Code End
        public ViewObj(UIViewBase view)
        {
            // Generate Code Start
            HeroTex = view.GetCommon<RawImage>("HeroTex");
            TextHeroName = view.GetCommon<Text>("TextHeroName");
            BtnChangeName = view.GetCommon<Button>("BtnChangeName");
            BtnDiscard = view.GetCommon<Button>("BtnDiscard");
            BtnFeed = view.GetCommon<TextButton>("BtnFeed");
            BtnTransfer = view.GetCommon<TextButton>("BtnTransfer");
            BtnTrain = view.GetCommon<TextButton>("BtnTrain");
            BtnBase = view.GetCommon<TextureButton>("BtnBase");
            BtnSpell = view.GetCommon<TextureButton>("BtnSpell");
            BtnProm = view.GetCommon<TextureButton>("BtnProm");
            RootPanel = view.GetCommon<Transform>("RootPanel");
            Panel_HeroBaseInfo = view.GetCommon<GameObject>("Panel_HeroBaseInfo");
            Panel_HeroPromInfo = view.GetCommon<GameObject>("Panel_HeroPromInfo");
            Panel_HeroSpellInfo = view.GetCommon<GameObject>("Panel_HeroSpellInfo");
            ExpProgressBar = view.GetCommon<NumPointProgress>("ExpProgressBar");
            BtnList = new List<TextureButton>();
            BtnList.Add(BtnBase);
            BtnList.Add(BtnSpell);
            BtnList.Add(BtnProm);
            // Generate Code End
        }

        /// <summary>
        /// Marks the chosen tab by disabling its button and turning on its label outline, while
        /// every other button is enabled with no outline; for example Spell (1) disables only
        /// BtnSpell. Relies on the BtnList index matching the enum value.
        /// </summary>
        public void TurnToChildTab(TabEnum child)
        {
            for (int i = 0; i < BtnList.Count; i++)
            {
                bool isopen = (int)child == i;
                BtnList[i].SetEnable(!isopen);
                BtnList[i].Text.GetComponent<Outline>().enabled = isopen;
            }
        }
    }

    /// <summary>
    /// Values serve both as BtnList indexes and as keys of the cached sub-panels, so reordering or
    /// adding members must be matched in BtnList.
    /// </summary>
    public enum TabEnum
    {
        Base,
        Spell,
        Prom,
    }
}

/// <summary>
/// Window_HeroInfo面板
/// </summary>
public partial class Window_HeroInfo : WindowBase
{
    private ViewObj mViewObj;
    /// <summary>
    /// Sub-panels created so far, one per tab; each is built on first visit by GetSubPanel and kept
    /// for the life of the window.
    /// </summary>
    private Dictionary<TabEnum, SubPanel> mSubPanel;
    /// <summary>
    /// Last tab shown, reused when the hero is refreshed or changed from the inventory so the user
    /// stays on the same tab.
    /// </summary>
    private TabEnum mCurTab;
    /// <summary>
    /// Inventory position of the hero on display; badge, guide and name refreshes read the hero
    /// again from this position rather than keeping a HeroItem.
    /// </summary>
    private int mCurHeroPos;
    /// <summary>
    /// Sent with the discard request; it is set on every OpenWindow call.
    /// </summary>
    private bool mIsDevelop;

    public void OpenWindow(int heroPos, bool isDevelop)
    {
        // View bindings and the panel cache survive between openings; only the first call creates
        // them.
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        if (mSubPanel == null)
        {
            mSubPanel = new Dictionary<TabEnum, SubPanel>();
        }
        OpenWin();
        // Must be set before InitHero, because the discard handler that InitHero binds sends this
        // flag.
        mIsDevelop = isDevelop;
        InitHero(heroPos);

        // Any hero data change redraws the whole window and keeps the current tab; a name change
        // only updates the title text.
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotHeroItem, FreshCurHero);
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotHeroName, FreshHeroName);
    }

    private void FreshHeroName()
    {
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(mCurHeroPos);
        if (hero == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_PEI_ZHI_CUO_WU);
            return;
        }
        mViewObj.TextHeroName.text = LangMgr.GetText(hero.GetHeroName(mCurHeroPos));
    }

    public void FreshCurHero()
    {
        InitHero(mCurHeroPos, mCurTab);
    }

    public void InitHeroCurTab(int heroPos)
    {
        InitHero(heroPos, mCurTab);
    }

    /// <summary>
    /// Entry point for showing a hero. The position is stored first because SwitchToChildTab and
    /// FreshBadge read mCurHeroPos. Click handlers are bound before the hero lookup, so when no
    /// hero is found the buttons already point at the new position but the header, tabs and badges
    /// keep their old content.
    /// </summary>
    public void InitHero(int heroPos, TabEnum tab = TabEnum.Base)
    {
        mCurHeroPos = heroPos;
        for (int i = 0; i < mViewObj.BtnList.Count; i++)
        {
            // Copied into a local on each iteration so each lambda captures its own tab; capturing
            // i instead would make every button use the final loop value.
            var tempEnum = (TabEnum)i;
            mViewObj.BtnList[i].SetOnAduioClick(() =>
            {
                SwitchToChildTab(tempEnum);
            });
        }
        mViewObj.BtnDiscard.SetOnAduioClick(() =>
        {
            BtnEvt_Discard(heroPos);
        });
        mViewObj.BtnTrain.SetOnAduioClick(() =>
        {
            BtnEvt_TrainHero(heroPos);
        });
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
        if (hero == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_PEI_ZHI_CUO_WU);
            return;
        }
        // The bar shows current experience against the Number of the level-up row for the hero's
        // current level; a level 5 hero with 120 exp shows 120 against the level 5 row's Number.
        CHeroLevelUp cHeroLvUp = CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(hero.CurLevel);
        mViewObj.ExpProgressBar.Fresh(hero.CurExp, cHeroLvUp.Number, LangMgr.GetText("经验："));

        int career = hero.GetCurCareer();
        // Portrait is looked up by species and current career; when no row matches, the previous
        // texture stays.
        CBookCareer cBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species, career);
        if (cBookCareer != null)
        {
            mViewObj.HeroTex.texture = GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(cBookCareer.Pic));
        }
        mViewObj.TextHeroName.text = LangMgr.GetText(hero.GetHeroName(heroPos));

        // Feed and transfer share one slot. A hero that needs a transfer gets the transfer button
        // with its handler and guide, and any other hero gets the feed button. The feed handler is
        // bound in both cases.
        if (hero.IsNeedTransfer())
        {
            mViewObj.BtnFeed.gameObject.SetActive(false);
            mViewObj.BtnTransfer.gameObject.SetActive(true);
            mViewObj.BtnTransfer.SetOnAduioClick(() =>
            {
                BtnEvt_CareerTransfer(heroPos);
            });
            FreshGuide(true);
        }
        else
        {
            mViewObj.BtnFeed.gameObject.SetActive(true);
            mViewObj.BtnTransfer.gameObject.SetActive(false);
            FreshGuide(false);
        }
        mViewObj.BtnFeed.SetOnAduioClick(() =>
        {
            BtnEvt_FeedHero(heroPos);
        });
        mViewObj.BtnChangeName.SetOnAduioClick(() =>
        {
            BtnEvt_OpenChangeHeroName(heroPos);
        });
        // Tab defaults to Base unless the caller passes the remembered tab.
        SwitchToChildTab(tab);
        FreshBadge();
    }

    /// <summary>
    /// Clears all four badges first so marks left by a previous hero disappear, then adds them back
    /// from this hero; when no hero is at the position every badge stays off.
    /// </summary>
    public override void FreshBadge()
    {
        base.FreshBadge();
        BadgeTips.SetBadgeViewFalse(mViewObj.BtnFeed.transform);
        BadgeTips.SetBadgeViewFalse(mViewObj.BtnTransfer.transform);
        BadgeTips.SetBadgeViewFalse(mViewObj.BtnTrain.transform);
        BadgeTips.SetBadgeViewFalse(mViewObj.BtnSpell.transform);
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(mCurHeroPos);
        if (hero == null)
        {
            return;
        }
        // Transfer takes precedence: the feed badge is considered only when no transfer is needed,
        // which matches the button InitHero shows.
        if (hero.IsNeedTransfer())
        {
            BadgeTips.SetBadgeView(mViewObj.BtnTransfer.transform, 85);
        }
        else if (hero.IsCanFeed())
        {
            BadgeTips.SetBadgeView(mViewObj.BtnFeed.transform, 85);
        }

        if (hero.GetRemainTrainNum() > 0)
        {
            BadgeTips.SetBadgeView(mViewObj.BtnTrain.transform, 85);
        }
        // Spell tab gets a badge when the hero may study more attack spells than it has learned,
        // for example 3 allowed and 2 learned.
        if (hero.GetAtkSpellStudyNum() > hero.AtkSpellList.Count)
        {
            BadgeTips.SetBadgeView(mViewObj.BtnSpell.transform, 55);
        }
    }

    /// <summary>
    /// Starts at most one tutorial step, and none while the training window is open. With a pending
    /// transfer only step 25 is checked; otherwise step 12 is tried before step 24. Guide callbacks
    /// act on mCurHeroPos as it stands when they run.
    /// </summary>
    public void FreshGuide(bool heroCanTransfer)
    {
        if (UIRootMgr.Instance.GetOpenListWindow(WinName.Window_Train) != null)
        {
            return;
        }
        if (heroCanTransfer)
        {
            if (Window_Guide.IsNeedGuide(GuideStepNum._25))
            {
                Window_Guide.CheckGuide(GuideStepNum._25, mViewObj.BtnTransfer.transform, mViewObj.BtnTransfer, () =>
                {
                    BtnEvt_CareerTransfer(mCurHeroPos);
                });
            }
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._12))
        {
            Window_Guide.CheckGuide(GuideStepNum._12, mViewObj.BtnFeed.transform, mViewObj.BtnFeed, () =>
            {
                BtnEvt_FeedHero(mCurHeroPos);
            });
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._24))
        {
            Window_Guide.CheckGuide(GuideStepNum._24, mViewObj.BtnFeed.transform, mViewObj.BtnFeed, () =>
            {
                BtnEvt_FeedHero(mCurHeroPos);
            });
        }
    }

    private void BtnEvt_OpenChangeHeroName(int heroPos)
    {
        Window_ChangeName window = UIRootMgr.Instance.OpenWindow<Window_ChangeName>(WinName.Window_ChangeName);
        window.OpenWindow(Window_ChangeName.Type.ChangeHeroName, heroPos);
    }

    /// <summary>
    /// Opens training only if the hero has training points left. When training data has not been
    /// loaded yet, a pull request is sent and the window opens from the reply handler, which then
    /// registers null in its place so later replies do nothing here.
    /// </summary>
    public void BtnEvt_TrainHero(int heroPos)
    {
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
        if (hero == null)
        {
            UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_HUO_QU_SHI_BAI);
            return;
        }
        if (hero.GetRemainTrainNum() <= 0)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("训练点不足");
            return;
        }

        TrainAccessor trainAccessor = PlayerPrefsBridge.Instance.TrainAccessor;
        if (!trainAccessor.IsTrainInit)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullTrainLevel, (BinaryReader ios) =>
            {
                // Clears the loading state before the window opens.
                UIRootMgr.Instance.IsLoading = false;
                UIRootMgr.Instance.OpenWindow<Window_Train>(WinName.Window_Train).OpenWindow(heroPos);
                RegisterNetCodeHandlerSym(SymmetricEnum.PullTrainLevel, null);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullTrainLevel());
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<Window_Train>(WinName.Window_Train).OpenWindow(heroPos);
        }
    }

    /// <summary>
    /// Checks run in order: transfer needed, max level, then team level cap for heroes in
    /// development. Each check stops only when its ShowStatus call returns true, and because of
    /// &amp;&amp; the message appears only when the condition before it holds. A hero that passes
    /// all checks opens the feed window.
    /// </summary>
    public void BtnEvt_FeedHero(int heroPos)
    {
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
        if (hero == null)
        {
            UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_HUO_QU_SHI_BAI);
            return;
        }
        CHeroLevelUp cHeroLvUp = CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(hero.CurLevel);
        DevelopAccessor developAccessor = PlayerPrefsBridge.Instance.DevelopAccessor;
        if (hero.IsNeedTransfer() && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_XIAN_ZHUAN_ZHI))
        {
            //先转职并提示
            return;
        }
        if (hero.IsMaxLevel() && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_YING_XIONG_DENG_JI_SHANG_XIAN))
        {
            return;
        }
        if (developAccessor.IsHeroInDevelop(heroPos) && hero.CurLevel >= developAccessor.MaxTeamLevel && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_YI_DAO_TUAN_DUI_DENG_JI))
        {
            return;
        }
        UIRootMgr.Instance.OpenWindow<Window_FeedHero>(WinName.Window_FeedHero).OpenWindow(heroPos);
    }

    /// <summary>
    /// Only one career transfer can be in progress. If one is active for another hero, the user is
    /// told to finish that one and confirming opens the transfer window. If it belongs to this
    /// hero, the window opens at once. With none active, a start request is sent and
    /// S2C_CareerTransferStart opens the window on reply.
    /// </summary>
    private void BtnEvt_CareerTransfer(int heroPos)
    {
        HeroItem quiryhero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);

        CareerTransfer careerTransferEvent = PlayerPrefsBridge.Instance.DevelopAccessor.CareerTransfer;
        if (careerTransferEvent.CurEvent > 0 && careerTransferEvent.HeroPos != heroPos)
        {
            HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(careerTransferEvent.HeroPos);
            if (hero == null)
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_HUO_QU_SHI_BAI);
                return;
            }
            string heroName = LangMgr.GetText(hero.GetHeroName(careerTransferEvent.HeroPos));
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("请先完成<color=#E11414FF>{0}</color>转职，点击确认前往转职", heroName), OpenCareerTransfer);
        }
        else if (careerTransferEvent.CurEvent > 0)
        {
            OpenCareerTransfer();
        }
        else
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.CareerTransferStart, S2C_CareerTransferStart);
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CareerTransferStart(heroPos));
        }
    }

    /// <summary>
    /// Book career data must be loaded before the transfer window opens. When it is not, a PullInfo
    /// request is sent and the window opens from the reply, whose handler unregisters itself first.
    /// </summary>
    private void OpenCareerTransfer()
    {
        if (!PlayerPrefsBridge.Instance.PlayerData.IsBookCareerInit)
        {
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, (BinaryReader ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);
                UIRootMgr.Instance.OpenWindow<Window_CareerTransfer>(WinName.Window_CareerTransfer).OpenWindow();
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.BookCareer, 0));
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<Window_CareerTransfer>(WinName.Window_CareerTransfer).OpenWindow();
        }
    }

    /// <summary>
    /// Reply to the transfer start: ends loading, removes this handler, then opens the window
    /// through the same data check.
    /// </summary>
    private void S2C_CareerTransferStart(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        RegisterNetCodeHandlerSym(SymmetricEnum.CareerTransferStart, null);
        OpenCareerTransfer();
    }

    /// <summary>
    /// Asks for confirmation, with a different text for heroes in development; only confirming
    /// sends the discard request. The reply handler only ends loading and unregisters itself.
    /// </summary>
    private void BtnEvt_Discard(int heroPos)
    {
        System.Action btnDelegate = () =>
        {
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.DiscardHero, S2C_DiscardHero);
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DiscardHero(heroPos, false, mIsDevelop));
        };

        DevelopAccessor developAccessor = PlayerPrefsBridge.Instance.DevelopAccessor;
        if (developAccessor.IsHeroInDevelop(heroPos))
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(CLobbyDialogue.GetDescStr("desc_discard_one_hero"), btnDelegate);
        }
        else
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel("是否丢弃学员？", btnDelegate);
        }
    }

    private void S2C_DiscardHero(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.DiscardHero, null);
    }

    /// <summary>
    /// Order matters: the tab is recorded, the buttons are restyled and the other panels are closed
    /// before the chosen panel is fetched or created and opened for mCurHeroPos. The Prom tab uses
    /// Panel_HeroAttr, whose OpenPanel takes no window reference.
    /// </summary>
    private void SwitchToChildTab(TabEnum child)
    {
        mCurTab = child;
        mViewObj.TurnToChildTab(child);
        CloseSubPanel(child);
        switch (child)
        {
            case TabEnum.Base:
                Panel_HeroBaseInfo panelBaseHero = GetSubPanel<Panel_HeroBaseInfo>(child, mViewObj.Panel_HeroBaseInfo);
                if (panelBaseHero != null)
                {
                    panelBaseHero.OpenPanel(mCurHeroPos, this);
                }
                break;
            case TabEnum.Spell:
                Panel_HeroSpellInfo panelSpellHero = GetSubPanel<Panel_HeroSpellInfo>(child, mViewObj.Panel_HeroSpellInfo);
                if (panelSpellHero != null)
                {
                    panelSpellHero.OpenPanel(mCurHeroPos, this);
                }
                break;
            case TabEnum.Prom:
                Panel_HeroAttr panelPromHero = GetSubPanel<Panel_HeroAttr>(child, mViewObj.Panel_HeroPromInfo);
                if (panelPromHero != null)
                {
                    panelPromHero.OpenPanel(mCurHeroPos);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The chosen tab's panel is skipped so it is not closed just before it is reopened; panels
    /// never created are not in the dictionary and need no closing.
    /// </summary>
    private void CloseSubPanel(TabEnum child)
    {
        foreach (var panel in mSubPanel)
        {
            if (panel.Key != child)
            {
                panel.Value.ClosePanel();
            }
        }
    }

    /// <summary>
    /// Returns the cached panel for a tab, or instantiates one from the given template under
    /// RootPanel and caches it. The cast assumes each tab is always requested with the same panel
    /// type.
    /// </summary>
    private T GetSubPanel<T>(TabEnum child, GameObject panelPrefab) where T : SubPanel
    {
        if (mSubPanel.ContainsKey(child))
        {
            return (T)mSubPanel[child];
        }
        else
        {
            T panel = this.AddSubPanel<T>(panelPrefab, mViewObj.RootPanel);
            mSubPanel.Add(child, panel);
            return panel;
        }
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
    }
}
