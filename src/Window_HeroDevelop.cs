/*
 * Shows the hero development screen: the team level with its next level-up condition, four hero
 * slots filled from DevelopAccessor.DevelopHeroList, and a child Window_HeroInfo for the selected
 * slot. OpenWindow calls Init, which fills the condition text, shows the develop race or travel
 * shortcut that the condition calls for, builds the slots and runs the guide checks. Hero item and
 * add-hero snapshot events re-run InitHeroList and keep the current selection. Clicking a slot
 * moves the Selected frame onto it and opens or retargets the child window. The finish button is
 * hidden once any listed hero is found below max_team_level_up, and its server reply opens
 * Window_HeroDevelopFinish with the drops.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Window_HeroDevelop : WindowBase
{
    ViewObj mViewObj;
    public class ViewObj
    {
        public GameObject Part_ItemHeroDevelop; //培养草预制体

        public Transform RootHero;

        public Text TextTeamLevel;

        public TextureButton BtnTitle;

        public TextButton BtnDevelopFinish;

        public Transform Selected; //当前预览英雄的框

        public Text TextCondition;     //下一等级的要求规格文字

        public GameObject TeamLevel;

        public Button BtnBack;

        public TextButton BtnDevelopRace;

        public TextButton BtnTravel;

        public ViewObj(UIViewBase view)
        {

            Part_ItemHeroDevelop = view.GetCommon<GameObject>("Part_ItemHeroDevelop");
            RootHero = view.GetCommon<Transform>("RootHero");
            TextTeamLevel = view.GetCommon<Text>("TextTeamLevel");
            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            BtnDevelopFinish = view.GetCommon<TextButton>("BtnDevelopFinish");
            Selected = view.GetCommon<Transform>("Selected");
            TextCondition = view.GetCommon<Text>("TextCondition");
            TeamLevel = view.GetCommon<GameObject>("TeamLevel");
            BtnBack = view.GetCommon<Button>("BtnBack");
            BtnDevelopRace = view.GetCommon<TextButton>("BtnDevelopRace");
            BtnTravel = view.GetCommon<TextButton>("BtnTravel");
        }
    }
    /// <summary>
    /// Per-slot view. Init returns early when View is already set, so a reused instance is not
    /// bound twice.
    /// </summary>
    public class HeroObj : SmallViewObj
    {
        public Button BtnPanel;

        public ClipImage HeroTex; //头像

        public Text TextLevel;  //英雄等级

        public Image BgColor;

        public override void Init(UIViewBase view)
        {
            if (View != null) return;
            base.Init(view);
            BtnPanel = view.GetCommon<Button>("BtnPanel");
            HeroTex = view.GetCommon<ClipImage>("HeroTex");
            TextLevel = view.GetCommon<Text>("TextLevel");
            BgColor = view.GetCommon<Image>("BgColor");
        }
    }

    /// <summary>
    /// Child info window, created on the first slot click and dropped in CloseWindow.
    /// </summary>
    Window_HeroInfo mHeroInfo;

    /// <summary>
    /// Slot views, passed to AddViewInstantiate and replaced by its result on every rebuild.
    /// </summary>
    List<HeroObj> mHeroObjList = new List<HeroObj>();

    public Window_HeroDevelop()
    {

    }

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init();

        // Both snapshot events call the parameterless InitHeroList, which keeps
        // mCurSelectItemIndex.
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotHeroItem, InitHeroList);
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotAddHero, InitHeroList);
    }

    public override void FreshConstText()
    {
        mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText("新生院");

        base.FreshConstText();
    }

    /// <summary>
    /// -1 means no slot is selected. Init resets it before building the list.
    /// </summary>
    int mCurSelectItemIndex = -1;

    /// <summary>
    /// Builds the condition line and shortcuts, then the slots. InitHeroList is called with its
    /// default selectIndex of 0, so the first hero is selected when one exists.
    /// </summary>
    void Init()
    {
        mCurSelectItemIndex = -1;
        UIExtend.SetOnAduioClick(mViewObj.BtnBack, () => CloseWindow());

        DevelopAccessor develop = PlayerPrefsBridge.Instance.DevelopAccessor;
        bool canFinishDevelop = true;
        mViewObj.TextTeamLevel.text = LangMgr.GetTextFormat("队伍等级：{0}级", develop.MaxTeamLevel);
        mViewObj.BtnDevelopRace.gameObject.SetActive(false);
        mViewObj.BtnTravel.gameObject.SetActive(false);
        // Kept as the condition text when the team level is 0, no config row is found, or there is
        // no next level.
        string tips = "无";
        if (develop.MaxTeamLevel > 0)
        {
            CTeamLevelUp cur = CTeamLevelUp.Fetcher.GetCTeamLevelUpByNoCopy(develop.MaxTeamLevel);
            if (cur != null && cur.NextLevel > 0)
            {
                // The condition reads as description, then progress/required. For example,
                // progress 2 against Number 5 ends in "2/5".
                tips = string.Format("{0}{1}/{2}", cur.Desc, develop.GetTeamLevelUpCondition(cur.Condition), cur.Number);
                if (cur.IsNeedEnterRace())
                {
                    CDevelopRace.DevelopEnum developRaceType = CDevelopRace.GetDevelopType(cur.Condition);
                    mViewObj.BtnDevelopRace.gameObject.SetActive(true);
                    // The race type is captured so the button opens the matching race.
                    UIExtend.SetOnAduioClick(mViewObj.BtnDevelopRace, () => BtnEvt_OpenDevelopRace(developRaceType));
                }
                else if (cur.Condition == CTeamLevelUp.TeamLevelConditionEnum.Travel)
                {
                    mViewObj.BtnTravel.gameObject.SetActive(true);
                    UIExtend.SetOnAduioClick(mViewObj.BtnTravel, BtnEvt_OpenTravel);
                }
            }
        }
        // canFinishDevelop is still true here; only the slot loop can clear it.
        InitHeroList(canFinishDevelop);

        mViewObj.TextCondition.text = LangMgr.GetTextFormat("提升条件：{0}", tips);

        // Runs after the slots and buttons are set up, since the guide targets these widgets.
        FreshGuide();
    }

    /// <summary>
    /// Guide step 6 highlights the condition row's parent. Step 30 runs only when the team level is
    /// above 0 and the condition needs a race, and it wires the guide tap to the same handler as
    /// the race button.
    /// </summary>
    void FreshGuide()
    {
        if (Window_Guide.IsNeedGuide(GuideStepNum._6))
        {
            Window_Guide.CheckGuide(GuideStepNum._6, mViewObj.TextCondition.transform.parent);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._30) && PlayerPrefsBridge.Instance.DevelopAccessor.MaxTeamLevel > 0)
        {
            CTeamLevelUp cur = CTeamLevelUp.Fetcher.GetCTeamLevelUpByNoCopy(PlayerPrefsBridge.Instance.DevelopAccessor.MaxTeamLevel);
            if (cur != null && cur.IsNeedEnterRace())
            {
                CDevelopRace.DevelopEnum developRaceType = CDevelopRace.GetDevelopType(cur.Condition);
                Window_Guide.CheckGuide(GuideStepNum._30, mViewObj.BtnDevelopRace.transform, mViewObj.BtnDevelopRace, () => BtnEvt_OpenDevelopRace(developRaceType));
            }
        }
    }

    /// <summary>
    /// If the develop race data is not loaded yet, it is pulled first and the choice is made in the
    /// reply. A positive RaceIdx opens Window_DevelopRace and closes other windows; otherwise the
    /// choose window opens with the given race type.
    /// </summary>
    public void BtnEvt_OpenDevelopRace(CDevelopRace.DevelopEnum developRaceType)
    {
        DevelopRaceAccessor developRace = PlayerPrefsBridge.Instance.DevelopRaceAccessor;
        if (!developRace.IsInit)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDevelopRace, (ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                if (PlayerPrefsBridge.Instance.DevelopRaceAccessor.RaceIdx > 0)
                {
                    UIRootMgr.Instance.OpenWindow<Window_DevelopRace>(WinName.Window_DevelopRace, CloseUIEvent.CloseAll).OpenWindow();
                }
                else
                {
                    UIRootMgr.Instance.OpenWindow<Window_DevelopRaceChoose>(WinName.Window_DevelopRaceChoose, CloseUIEvent.None).OpenWindow(developRaceType);
                }
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDevelopRace(), true);
        }
        else if (PlayerPrefsBridge.Instance.DevelopRaceAccessor.RaceIdx > 0)
        {
            UIRootMgr.Instance.OpenWindow<Window_DevelopRace>(WinName.Window_DevelopRace, CloseUIEvent.CloseAll).OpenWindow();
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<Window_DevelopRaceChoose>(WinName.Window_DevelopRaceChoose, CloseUIEvent.None).OpenWindow(developRaceType);
        }
    }

    public void BtnEvt_OpenTravel()
    {
        LobbySceneMainUIMgr.Instance.OpenTravel();
    }

    /// <summary>
    /// 通过高级选拔抛弃英雄后界面同步
    /// </summary>
    public void FreshHeroAfterDiscard()
    {
        // The child window is refreshed before the list, because the list rebuild re-clicks the
        // current slot.
        if (mHeroInfo != null)
        {
            mHeroInfo.FreshCurHero();
        }
        InitHeroList();
    }

    /// <summary>
    /// 界面上改变新生院中英雄的状态
    /// </summary>
    public void InitHeroList()
    {
        // Passes true, so the finish button depends only on the heroes' levels, and keeps the
        // current selection.
        InitHeroList(true, mCurSelectItemIndex);
    }

    /// <summary>
    /// 初始化已装配列表
    /// </summary>
    void InitHeroList(bool canFinishDevelop, int selectIndex = 0)
    {
        DevelopAccessor develop = PlayerPrefsBridge.Instance.DevelopAccessor;
        List<int> list = develop.DevelopHeroList;
        if (mHeroObjList == null)
        {
            mHeroObjList = new List<HeroObj>();
        }

        // Exactly 4 slots are shown; any list entries past the fourth get no slot.
        int count = 4;
        mHeroObjList = TAppUtility.Instance.AddViewInstantiate(mHeroObjList, mViewObj.Part_ItemHeroDevelop, mViewObj.RootHero, count, true);
        HeroItem hero = null;
        SpritePrefab shareAtlas = UIRootMgr.Instance.CommonAtlas;
        for (int i = 0; i < count; i++)
        {
            HeroObj obj = mHeroObjList[i];
            if (i < list.Count)
            {
                obj.HeroTex.gameObject.SetActive(true);
                // Each list entry is an inventory position, resolved to a hero.
                hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(list[i]);
                if (hero != null)
                {
                    obj.TextLevel.text = LangMgr.GetTextFormat("等级 {0}级", hero.CurLevel);
                    CBookCareer cBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species, hero.GetCurCareer());
                    if (cBookCareer != null)
                    {
                        Texture2D icon = GetAsset<Texture2D>(SharedAsset.Instance.LoadSpritePart<Texture2D>(cBookCareer.Pic));
                        obj.HeroTex.sprite = Sprite.Create(icon, new Rect(0, 0, icon.width, icon.height), new Vector2(0.5f, 0.5f));
                    }
                    // The index and position are copied so each click closure keeps its own slot's
                    // values rather than reading the shared loop variable.
                    int tempIndex = i;
                    int tempPos = list[i];
                    obj.BtnPanel.enabled = true;
                    UIExtend.SetOnClick(obj.BtnPanel, () => BtnEvt_HeroItemClick(tempIndex, tempPos));

                    // A single hero under max_team_level_up is enough to hide the finish button.
                    if (hero.CurLevel < GameConstUtils.max_team_level_up)
                    {
                        canFinishDevelop = false;
                    }

                    // The background colour is set only when cBookCareer was found.
                    if (cBookCareer != null)
                    {
                        obj.BgColor.color = TUtility.Switch16ToColor(cBookCareer.SpeciesColor);
                    }
                    // The frame sprite follows the transfer count; for example, 2 transfers
                    // selects "btn_peiyangcao_kuang_2".
                    obj.BtnPanel.image.overrideSprite = shareAtlas.GetSprite(string.Format("btn_peiyangcao_kuang_{0}", hero.GetTransferCount()));
                    // The badge is cleared first so a reused slot drops a badge left from an
                    // earlier hero, then added back if the hero can be fed, transferred or
                    // trained.
                    BadgeTips.SetBadgeViewFalse(obj.BtnPanel.transform);
                    if (hero.IsCanFeedOrTransferOrTrain(true))
                    {
                        BadgeTips.SetBadgeView(obj.BtnPanel.transform, BadgeTipType.Up, BadgeTipType.Right);
                    }
                }
            }
            else
            {
                // Empty slot: no portrait, not clickable, placeholder text and the plain frame.
                obj.HeroTex.gameObject.SetActive(false);
                obj.BtnPanel.image.overrideSprite = null;
                obj.BtnPanel.enabled = false;
                obj.TextLevel.text = LangMgr.GetText("虚位以待");
                obj.BtnPanel.image.overrideSprite = shareAtlas.GetSprite("btn_peiyangcao_kuang");
            }
        }
        //初始状态为确认当前出战的英雄，背景框位置 
        //当小于列表上英雄数量时显示并设置位置
        if (selectIndex >= 0 && list.Count > selectIndex)
        {
            // The Selected frame appears only for an index inside the list. With two heroes, 0 or
            // 1 reselects that slot, while -1 or 2 hides the frame.
            mViewObj.Selected.gameObject.SetActive(true);
            BtnEvt_HeroItemClick(selectIndex, list[selectIndex]);
        }
        else
        {
            mViewObj.Selected.gameObject.SetActive(false);
        }

        // The listener is attached only when the button is shown.
        if (canFinishDevelop)
        {
            mViewObj.BtnDevelopFinish.gameObject.SetActive(true);
            UIExtend.SetOnAduioClick(mViewObj.BtnDevelopFinish, BtnEvt_FinishDevelop);
        }
        else
        {
            mViewObj.BtnDevelopFinish.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Registers the reply handler, then sends the finish request.
    /// </summary>
    void BtnEvt_FinishDevelop()
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.FinishDevelop, S2C_FinishDevelop);
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FinishDevelop(), true);
    }

    /// <summary>
    /// Parses the finish packet. DevelopEnd is set inside the achievement check's callback, then
    /// the species map is refreshed and the finish window opens with msg.Drops.
    /// </summary>
    void S2C_FinishDevelop(System.IO.BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        SymmetricPacket.S2C_FinishDevelop msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_FinishDevelop>(SymmetricEnum.FinishDevelop, ios);
        AchieveAccessor achieveAccessor = PlayerPrefsBridge.Instance.AchieveAccessor;
        achieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.DevelopEnd, 0, ()=>
        {
            achieveAccessor.DevelopEnd = msg.AchieveDevelopEnd;
        });

        achieveAccessor.FreshSpeceisMap(msg.AchieveSpeciesMap);
        UIRootMgr.Instance.OpenWindow<Window_HeroDevelopFinish>(WinName.Window_HeroDevelopFinish, CloseUIEvent.None).OpenWindow(msg.Drops);
    }

    /// <summary>
    /// The selected panel is disabled so it cannot be clicked again, and every other panel is
    /// enabled.
    /// </summary>
    void BtnEvt_HeroItemClick(int itemIndex, int posInInventory)
    {
        for (int i = 0; i < mHeroObjList.Count; i++)
        {
            mHeroObjList[i].BtnPanel.enabled = itemIndex != i;
        }
        mCurSelectItemIndex = itemIndex;
        if (itemIndex < mHeroObjList.Count)
        {
            // The frame is reparented onto the slot and its anchored position zeroed, so it sits
            // centred on that slot.
            mViewObj.Selected.transform.SetParent(mHeroObjList[itemIndex].View.transform);
            mViewObj.Selected.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
        // The child window is opened once and later only switched to the new hero.
        if (mHeroInfo == null)
        {
            mHeroInfo = OpenChildTabWindow<Window_HeroInfo>(WinName.Window_HeroInfo, CloseUIEvent.None);
            mHeroInfo.OpenWindow(posInInventory, true);
        }
        else
        {
            mHeroInfo.InitHeroCurTab(posInInventory);
        }
    }

    /// <summary>
    /// Drops the child reference so the next open creates a fresh Window_HeroInfo.
    /// </summary>
    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        if (mHeroInfo != null)
        {
            mHeroInfo = null;
        }
        base.CloseWindow(actionType);
    }
}
