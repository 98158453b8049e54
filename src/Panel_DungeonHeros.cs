/*
 * Shows up to four hero slots for the current dungeon map, plus detail sub-panels for the selected
 * hero. OpenPanel builds the view wrappers once, opens the panel and subscribes FreshHeroList to
 * the hero snapshot event. FreshHeroList reads the map's slot-to-inventory dictionary, fills each
 * slot and rewires its buttons and drag handlers. It then reselects the stored slot and refreshes
 * the red dots and the guide. Selecting a slot stores that hero's inventory position and reopens
 * the current tab, whose sub-panel is created lazily and cached in mSubPanel. Dropping one slot
 * onto another sends a position-change request, and its reply rebuilds the slots.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using System.IO;

public class Panel_DungeonHeros : SubPanel {
    /// <summary>
    /// One entry per slot view, in the order HeroPos0 to HeroPos3; the list index is the slot index
    /// used as key in the map's HeroPosInventoryMap.
    /// </summary>
    public List<HeroObj> HeroObjList;
    /// <summary>
    /// Each tab's numeric value matches a position in ViewObj.BtnList, which Init and
    /// TurnToChildTab rely on when they cast a list index to TabEnum.
    /// </summary>
    public enum TabEnum {
        Base,
        Spell,
        Prom,
    }

    private DragCursorItem mDragItem;

    private TabEnum mCurTab;
    private Dictionary<TabEnum, SubPanel> mSubPanel;
    /// <summary>
    /// Inventory position of the selected hero, not its slot index; it is passed to the sub-panels
    /// and used by the step 52 guide check.
    /// </summary>
    private int mCurHeroPos = 0;
    /// <summary>
    /// Slot index of the selected hero; Init resets it to 0 and FreshHeroList reselects it after
    /// every rebuild.
    /// </summary>
    private int mCurSelectItemIndex = 0;
    /// <summary>
    /// Slot index being dragged, or -1 when no drag is active; OnDrop only acts while it is
    /// non-negative.
    /// </summary>
    private int mCurDragHeroIndex = -1;
    private ViewObj mViewObj;
    /// <summary>
    /// Map whose slot dictionary and level cap are used; set by FreshHeroList and reused by the
    /// snapshot handler, the feed check and the refresh callbacks.
    /// </summary>
    private int mCurMapIdx;
    public class HeroObj {
        public HeroObj(UIViewBase view) {
            BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
            Bg = view.GetCommon<Image>("Bg");
            IconItem = view.GetCommon<Image>("IconItem");
            TextLevel = view.GetCommon<Text>("TextLevel");
            BtnDevelop = view.GetCommon<TextButton>("BtnDevelop");
            MarkSelect = view.GetCommon<GameObject>("MarkSelect");
            Empty = view.GetCommon<GameObject>("Empty");
            Trans = view.transform;
        }
        public TriggerButton BtnFrame;
        public Image Bg;
        public Image IconItem;
        public Text TextLevel;
        public TextButton BtnDevelop;
        public GameObject MarkSelect;
        public Transform Trans;
        public GameObject Empty;

        /// <summary>
        /// The level text is always set, but the background colour, frame and head icon change only
        /// when a career book is found, so a null book leaves whatever the slot showed before.
        /// </summary>
        public void InitItem(HeroItem hero, CBookCareer book) {
            TextLevel.text = LangMgr.GetTextFormat("{0}级", hero.CurLevel);
            if (book != null) {
                Bg.color = TUtility.Switch16ToColor(book.SpeciesColor);
                BtnFrame.BtnImage.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
                IconItem.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }
    }
    public class ViewObj {
        public ViewObj(UIViewBase view) {
            HeroPos0 = view.GetCommon<UIViewBase>("HeroPos0");
            HeroPos1 = view.GetCommon<UIViewBase>("HeroPos1");
            HeroPos2 = view.GetCommon<UIViewBase>("HeroPos2");
            HeroPos3 = view.GetCommon<UIViewBase>("HeroPos3");
            HighLight = view.GetCommon<RectTransform>("HighLight");
            BtnBase = view.GetCommon<TextureButton>("BtnBase");
            BtnSpell = view.GetCommon<TextureButton>("BtnSpell");
            BtnProm = view.GetCommon<TextureButton>("BtnProm");
            RootPanel = view.GetCommon<Transform>("RootPanel");
            DragItem = view.GetCommon<GameObject>("DragItem");
            Panel_HeroBaseInfo = view.GetCommon<GameObject>("Panel_HeroBaseInfo");
            Panel_HeroSpellInfo = view.GetCommon<GameObject>("Panel_HeroSpellInfo");
            // BtnProm is looked up but not placed in this list, so only the Base and Spell buttons
            // get click handlers and highlight updates.
            BtnList = new List<TextureButton>() {
                BtnBase,
                BtnSpell,
            };
        }


        public UIViewBase HeroPos0;
        public UIViewBase HeroPos1;
        public UIViewBase HeroPos2;
        public UIViewBase HeroPos3;
        public RectTransform HighLight;

        public TextureButton BtnBase;
        public TextureButton BtnSpell;
        public TextureButton BtnProm;
        public Transform RootPanel;
        public GameObject DragItem;
        public GameObject Panel_HeroBaseInfo;
        public GameObject Panel_HeroSpellInfo;


        public List<TextureButton> BtnList; // 总体的按钮
        /// <summary>
        /// The button at the list position equal to the tab's value is disabled and gets its text
        /// outline, while every other button is enabled with the outline off; with Spell (1), Base
        /// stays clickable and Spell is disabled.
        /// </summary>
        public void TurnToChildTab(TabEnum child) {
            for (int i=0;i< BtnList.Count; i++) {
                bool isOn = (TabEnum)i == child;
                BtnList[i].SetEnable(!isOn);
                (BtnList[i].Text.GetComponent<Outline>()).enabled = isOn;
            }
        }
    }

    public Panel_DungeonHeros() {
    }
    /// <summary>
    /// The view wrapper, dictionary, drag cursor and slot list are each created only on the first
    /// call, so reopening reuses them. Init runs last and resets the selection to slot 0 and the
    /// tab to Base, but the slots themselves are only filled by FreshHeroList.
    /// </summary>
    public void OpenPanel() {
        if (mViewObj == null) {
            mViewObj = new ViewObj(GetComponent<UIViewBase>());
        }

        if (mSubPanel == null) {
            mSubPanel = new Dictionary<TabEnum, SubPanel>();
        }

        if (mDragItem == null) {
            // The drag cursor is attached to the DragItem object and initialised before any slot
            // can start a drag.
            mDragItem = mViewObj.DragItem.CheckAddComponent<DragCursorItem>();
            mDragItem.Init();
        }

        // 英雄
        if (HeroObjList == null) {
            HeroObjList = new List<HeroObj>() {
            new HeroObj(mViewObj.HeroPos0),
            new HeroObj(mViewObj.HeroPos1),
            new HeroObj(mViewObj.HeroPos2),
            new HeroObj(mViewObj.HeroPos3)
        };

        }

        Open();
        // Whenever the hero snapshot changes, the slots are rebuilt for the last map index given
        // to FreshHeroList.
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotHeroItem, () => {
            FreshHeroList(mCurMapIdx);
        });
        Init();
    }

    private void Init() {
        mCurSelectItemIndex = 0;
        mCurTab = TabEnum.Base;

        for (int i=0;i< mViewObj.BtnList.Count;i++) {
            // The index is copied into a local so each lambda captures its own tab value instead
            // of the loop variable shared by all iterations.
            var tempEnum = (TabEnum)i;
            mViewObj.BtnList[i].SetOnAduioClick(() => {
                SwitchToChildTab(tempEnum);
            });
        }
    }

    /// <summary> 刷新新手引导 </summary>
    public void FreshGuide() {
        // Only the first pending step among 11, 14 and 52 is handled per call. Step 52 is offered
        // only when the selected hero has exactly two careers and can study more attack spells
        // than it already has.
        if (Window_Guide.IsNeedGuide(GuideStepNum._11)) {// 打开技能界面
            Window_Guide.CheckGuide(GuideStepNum._11, mViewObj.BtnSpell.transform, mViewObj.BtnSpell, () => {
                SwitchToChildTab(TabEnum.Spell);
            });
        } else if (Window_Guide.IsNeedGuide(GuideStepNum._14)) {// 打开天赋界面
            Window_Guide.CheckGuide(GuideStepNum._14, mViewObj.BtnBase.transform, mViewObj.BtnBase, () => {
                SwitchToChildTab(TabEnum.Base);
            });
        } else if (Window_Guide.IsNeedGuide(GuideStepNum._52)) {// 打开法杖界面
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(mCurHeroPos);
            if (heroItem != null && heroItem.CareerList.Count == 2 && heroItem.GetAtkSpellStudyNum() > heroItem.AtkSpellList.Count) {
                Window_Guide.CheckGuide(GuideStepNum._52, mViewObj.BtnSpell.transform, mViewObj.BtnSpell, () => {
                    SwitchToChildTab(TabEnum.Spell);
                });
            }
        }
    }

    /// <summary>
    /// 英雄-喂养
    /// </summary>
    public void BtnEvt_FeedHero(int heroPos) {
        // heroPos is an inventory position, not a slot index. The checks run in order: missing
        // hero, pending transfer, maximum level, then the map's level cap. Each warning returns
        // only when ShowStatus returns true; otherwise the flow falls through to the next check
        // and finally opens the feed window.
        HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
        if (heroItem == null) {
            // "获取失败"
            UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_HUO_QU_SHI_BAI);
            return;
        }

        // 等级上限
        CHeroLevelUp cHeroLevelUp = CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(heroItem.CurLevel);

        DevelopAccessor developAccessor = PlayerPrefsBridge.Instance.DevelopAccessor;
        //正在转职中，请先完成该英雄转职
        if (heroItem.IsNeedTransfer()) {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_XIAN_ZHUAN_ZHI)) {
                return;
            }
        }

        // 英雄已达最大等级
        if (heroItem.IsMaxLevel()) {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_YING_XIONG_DENG_JI_SHANG_XIAN)) {
                // "英雄已达最大等级"
                return;
            }
        }

        // 检查地下城地图等级
        CMapData mapData = CMapData.Fetcher.GetCMapDataNoCopy(mCurMapIdx);
        if (mapData != null) {
            // A hero exactly at the cap counts as capped: with MaxLevel 30, a level 30 hero gets
            // the message, while a level 29 hero goes on to the feed window.
            if (heroItem.CurLevel >= mapData.MaxLevel) {
                if (UIRootMgr.Instance.MessageBox.ShowStatus(LangMgr.GetText("已达到当前地图等级上限"))) {
                    return;
                }
            }
        }

        UIRootMgr.Instance.OpenWindow<Window_FeedHero>(WinName.Window_FeedHero).OpenWindow(heroPos);
    }

    /// <summary>
    /// 英雄-转职
    /// </summary>
    void BtnEvt_CareerTransfer(int heroPos) {
        // A CareerTransfer.HeroPos greater than zero marks a transfer in progress. If it belongs
        // to another hero, the player is asked to finish that one first, and confirming opens the
        // transfer window. If it is this hero, the window opens directly. Otherwise a start
        // request is sent and the window opens from the reply.
        HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
        var careerTransfer = PlayerPrefsBridge.Instance.DevelopAccessor.CareerTransfer;
        // 正在转职提醒
        if (careerTransfer.HeroPos > 0 && careerTransfer.HeroPos != heroPos) {
            // 获取当前转职形象数据
            HeroItem item = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(careerTransfer.HeroPos);
            if (item == null) {
                //获取失败
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_HUO_QU_SHI_BAI);
                return;
            }

            // The name comes from the hero already in transfer, so the prompt names that hero
            // rather than the one whose button was pressed.
            string heroName = LangMgr.GetText(item.GetHeroName(careerTransfer.HeroPos));
            // 正在转职中，请先完成<color=#E11414FF>{0}</color>转职，点击确认前往转职
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("请先完成<color=#E11414FF>{0}</color>转职，点击确认前往转职", heroName), OpenCareerTransfer);
        } else {
            if (careerTransfer.HeroPos > 0) {// 当前英雄正在转职中
                OpenCareerTransfer();
            } else {
                // The handler is registered before the request is sent, and
                // S2C_CareerTransferStart unregisters it after the first reply.
                RegisterNetCodeHandlerSym(SymmetricEnum.CareerTransferStart, S2C_CareerTransferStart);
                GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CareerTransferStart(heroPos));
            }
        }
    }

    /// <summary>
    /// The transfer window needs career book data. When that data is not loaded yet, a PullInfo
    /// request is sent and the window is opened from its reply. In both branches the window gets a
    /// callback that rebuilds the slots for mCurMapIdx.
    /// </summary>
    void OpenCareerTransfer() {
        // 职业名称、图标需要服务器数据
        if (!PlayerPrefsBridge.Instance.PlayerData.IsBookCareerInit) {
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, (BinaryReader ios) => {
                UIRootMgr.Instance.IsLoading = false;
                // The handler removes itself on the first reply, so a later PullInfo response does
                // not reopen the window.
                GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);
                UIRootMgr.Instance.OpenWindow<Window_CareerTransfer>(WinName.Window_CareerTransfer)
                    .OpenWindow(() => {
                        FreshHeroList(mCurMapIdx);
                    });
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.BookCareer, 0));
        } else {
            UIRootMgr.Instance.OpenWindow<Window_CareerTransfer>(WinName.Window_CareerTransfer).OpenWindow(() => {
                FreshHeroList(mCurMapIdx);
            });
        }
    }

    void S2C_CareerTransferStart(BinaryReader ios) {
        // Loading is cleared and the handler removed before the window opens, so each start
        // request opens it once.
        UIRootMgr.Instance.IsLoading = false;
        RegisterNetCodeHandlerSym(SymmetricEnum.CareerTransferStart, null);
        OpenCareerTransfer();
    }

    /// <summary> 喂养和转职的红点 </summary>
    /// <param name="heroItems"></param>
    public void FreshBadge(List<HeroItem> heroItems) {
        // 检查地下城地图等级
        CMapData mapData = CMapData.Fetcher.GetCMapDataNoCopy(mCurMapIdx);
        // Without map data, the cap falls back to 100.
        int levelLimit = mapData != null ? mapData.MaxLevel : 100;

        // True when the food inventory is not empty; it is read once and used for every slot.
        bool foodInvenCount = !PlayerPrefsBridge.Instance.IsFoodInventoryEmpty();

        for (int i=0;i< HeroObjList.Count; i++) {
            // The badge is cleared first so a hero that no longer qualifies, or an emptied slot,
            // loses its red dot.
            BadgeTips.SetBadgeViewFalse(HeroObjList[i].BtnDevelop.transform);
            // heroItems holds one entry per slot, null for an empty one.
            if (i < heroItems.Count && heroItems[i] != null) {
                // 英雄可喂养状态且手动喂养有食物的前提下和转职的状态下有违背章节等级
                if ((heroItems[i].CurLevel < levelLimit && foodInvenCount) || heroItems[i].IsNeedTransfer()) {
                    // The dot shows when the hero is under the cap and food is available, or
                    // whenever a transfer is pending regardless of level or food. With cap 30, a
                    // level 30 hero with food gets no dot unless it needs a transfer.
                    BadgeTips.SetBadgeView(HeroObjList[i].BtnDevelop.transform, 57, 3);
                }
            }
        }
    }

    /// <summary>
    /// heroItems is built in slot order with null for empty slots, so FreshBadge can pair its
    /// entries with HeroObjList by index.
    /// </summary>
    public void FreshHeroList(int mapIdx) {
        mCurMapIdx = mapIdx;

        DungeonMapAccessor dungeonMapAccessor = PlayerPrefsBridge.Instance.DungeonMapAccessor;
        // The dictionary maps slot index to inventory position; a missing key or a negative value
        // marks the slot as empty.
        var inventoryMap = dungeonMapAccessor.GetDungeonMapItem(mCurMapIdx).HeroPosInventoryMap;

        List<HeroItem> heroItems = new List<HeroItem>();

        for (int i = 0; i < HeroObjList.Count; i++) {
            var heroObj = HeroObjList[i];
            if (!inventoryMap.ContainsKey(i) || inventoryMap[i] < 0) {
                heroObj.Empty.SetActive(true);
                heroObj.BtnDevelop.gameObject.SetActive(false);
                heroObj.BtnFrame.gameObject.SetActive(false);
                heroItems.Add(null);
                continue;
            } else {
                heroObj.Empty.SetActive(false);
                heroObj.BtnDevelop.gameObject.SetActive(true);
                heroObj.BtnFrame.gameObject.SetActive(true);
            }
            HeroItem tempItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(inventoryMap[i]);
            heroItems.Add(tempItem);

            CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)tempItem.MyHero.Species, tempItem.GetCurCareer());
            heroObj.InitItem(tempItem, book);
            // The inventory position is copied into a local so each button's callback keeps its
            // own slot's hero.
            int tempHeroPos = inventoryMap[i];
            // The develop button also serves as the transfer button: its label and click handler
            // follow IsNeedTransfer, so a hero needing a transfer cannot be fed from here.
            if (tempItem.IsNeedTransfer()) {
                heroObj.BtnDevelop.TextBtn.text = LangMgr.GetText("转职");
                heroObj.BtnDevelop.SetOnAduioClick(() => {
                    BtnEvt_CareerTransfer(tempHeroPos);
                });
            } else {
                heroObj.BtnDevelop.TextBtn.text = LangMgr.GetText("喂养");
                heroObj.BtnDevelop.SetOnAduioClick(() => {
                    BtnEvt_FeedHero(tempHeroPos);
                });
            }

            int tempIndex = i;
            Sprite headSprite = book != null ? UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head) : null;
            heroObj.BtnFrame.SetOnClick(() => {
                BtnEvt_SelectHero(tempIndex);
            });
            // Beginning a drag records the source slot, starts the cursor from that slot and turns
            // off CanDrop on it. Ending the drag clears the record, restores CanDrop and hides the
            // highlight.
            heroObj.BtnFrame.SetOnDragItem(() => {
                mCurDragHeroIndex = tempIndex;
                mDragItem.BeginDrag(heroObj.Trans, WinName.Window_DungeonMap);
                mDragItem.Init(tempItem, book);

                heroObj.BtnFrame.CanDrop = false;
            }, () => {
                mDragItem.EndDrag();
                mCurDragHeroIndex = -1;
                heroObj.BtnFrame.CanDrop = true;
                mViewObj.HighLight.gameObject.SetActive(false);
            });

            // Each slot is a drop target carrying its own index. OnDrop handles the release, and
            // the third callback passes the object under the drag to OnAttach, which highlights it
            // or, for null, hides the highlight.
            heroObj.BtnFrame.SetOnDropItem(OnDrop, tempIndex, (go, itemIndex) => {
                OnAttach(go);
            });
        }

        // Reselecting the stored slot re-reads its inventory position, which may have changed
        // after a swap, and reopens the current tab for it; if that slot is now empty, the
        // previous selection stays.
        BtnEvt_SelectHero(mCurSelectItemIndex);
        FreshBadge(heroItems);

        // 引导
        FreshGuide();
    }

    private void BtnEvt_SelectHero(int itemIndex) {
        var dict = PlayerPrefsBridge.Instance.DungeonMapAccessor.GetDungeonMapItem(mCurMapIdx).HeroPosInventoryMap;
        int heroPos;
        // An empty slot (no entry or a negative one) has no hero to show, so the selection stays.
        if (!dict.TryGetValue(itemIndex, out heroPos) || heroPos < 0) {
            return;
        }

        for (int i=0;i< HeroObjList.Count; i++) {
            HeroObjList[i].MarkSelect.SetActive(i == itemIndex);
        }
        mCurSelectItemIndex = itemIndex;
        mCurHeroPos = heroPos;
        // The current tab is reopened so its sub-panel shows the newly selected hero.
        SwitchToChildTab(mCurTab);
    }

    private void BtnEvt_ChangeHero(int itemIndex) {
        // The reply clears loading and rebuilds the slots, so the swapped heroes appear in their
        // new places.
        RegisterNetCodeHandlerSym(SymmetricEnum.ChangeDungeonMapHeroPos, (BinaryReader ios) => {
            UIRootMgr.Instance.IsLoading = false;
            FreshHeroList(mCurMapIdx);
        });
        // mCurDragHeroIndex is read here before OnDrop resets it to -1, which is why OnDrop calls
        // this method first.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_ChangeDevelopHeroPos(mCurDragHeroIndex, itemIndex, mCurMapIdx));
    }

    void OnDrop(GameObject go, int itemIndex) {
        // A drop counts only with a valid target index and an active drag; a release with no drag
        // in progress does nothing.
        if (itemIndex >= 0 && mCurDragHeroIndex >= 0) {
            BtnEvt_ChangeHero(itemIndex);
            mCurDragHeroIndex = -1;
            mDragItem.EndDrag();
            mViewObj.HighLight.gameObject.SetActive(false);
        }
    }

    void OnAttach(GameObject go) {
        if (go == null) {
            mViewObj.HighLight.gameObject.SetActive(false);
            return;
        }

        // The highlight is moved onto the hovered object's position, converted for the highlight's
        // local space, before it is shown.
        mViewObj.HighLight.localPosition = go.transform.GetRelativeLocalPos(mViewObj.HighLight);
        mViewObj.HighLight.gameObject.SetActive(true);
    }

    /// <summary>
    /// Every cached sub-panel except the chosen tab's is closed, then the chosen one is fetched or
    /// created and opened for mCurHeroPos. Prom has no case, so switching to it only updates the
    /// buttons and closes the other panels.
    /// </summary>
    private void SwitchToChildTab(TabEnum child) {
        mCurTab = child;
        mViewObj.TurnToChildTab(child);
        CloseSubPanel(child);

        switch (child) {
            case TabEnum.Base:
                Panel_HeroBaseInfo tabPanel = GetSubPanel<Panel_HeroBaseInfo>(child, mViewObj.Panel_HeroBaseInfo);
                if (tabPanel != null) {
                    tabPanel.OpenPanel(mCurHeroPos, null);
                }
                break;
            case TabEnum.Spell:
                Panel_HeroSpellInfo subPanel = GetSubPanel<Panel_HeroSpellInfo>(child, mViewObj.Panel_HeroSpellInfo);
                if (subPanel != null) {
                    subPanel.OpenPanel(mCurHeroPos, null);
                }
                break;
        }
    }

    private void CloseSubPanel(TabEnum child) {
        // Only panels that were already created are in mSubPanel, so tabs never opened are
        // skipped.
        foreach (var kv in mSubPanel) {
            if (kv.Key != child) {
                kv.Value.ClosePanel();
            }
        }
    }

    /// <summary>
    /// Returns the cached panel for the tab, or creates one from the given object under RootPanel
    /// and caches it, so each tab gets at most one instance. The cast assumes the same T is always
    /// requested for a given tab.
    /// </summary>
    private T GetSubPanel<T>(TabEnum child, GameObject panelPrefab) where T : SubPanel {
        if (mSubPanel.ContainsKey(child)) {
            return (T)mSubPanel[child];
        }

        T subPanel = AddSubPanel<T>(panelPrefab, mViewObj.RootPanel);
        mSubPanel.Add(child, subPanel);

        return subPanel;
    }
}
