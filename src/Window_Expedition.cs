/*
 * Shows one expedition stage: the player's battle lineup, the enemy lineup, the stage rewards and
 * a bottom roster of expedition heroes. Heroes move from the roster into battle slots by dragging
 * or double-clicking, and leave a slot when it is clicked. Each move sends a request to the
 * server; the handler registered just before the send rebuilds the slots from ExpeditionAccessor
 * when the reply arrives. OpenWindow builds the view references once, then Init wires the buttons
 * and calls FreshExpedition, which fills rewards and enemies and then runs InitBattleHeros,
 * InitHerosPanel and SelectHeroItem in that order. SelectHeroItem must come after InitHerosPanel,
 * because it removes the double-click and drag handlers that InitHerosPanel has just set on heroes
 * already in the lineup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;


///<summary>
///name:远征
///</summary>

public class Window_Expedition : WindowBase
{
    #region View Field

    /// <summary>
    /// Holds references to the window's named children, each looked up by name through GetCommon on
    /// the given view.
    /// </summary>
    public class ViewObj
    {
        public GameObject Part_ItemExpeditionHero;
        public Text TextLevel;
        public Text TextTitle_Challenger;
        public Text TextTitle_ShouFaL;
        public Transform RootHeroL;
        public Transform HighLight;
        public Text TextTitle_RewardDecorate;
        public Text TextTitle_Defier;
        public Text TextTitle_YuanJunR;
        public Text TextTitle_ShouFaR;
        public Transform RootHeroR;
        public TextButton BtnChallenge;
        public Text TextTitle_Reward;
        public Text TextTitle_ZhenRong;
        public Transform RootHeroBottom;
        public GameObject DragItem;
        public Button BtnBack;
        public Transform RootReward;
        public Transform RootRewardDecorate;
        public GameObject Part_ItemIconWithNum;
        public Button BtnQA;

        public ViewObj(UIViewBase view)
        {
            if (Part_ItemExpeditionHero != null)
            {
                return;
            }

            Part_ItemExpeditionHero = view.GetCommon<GameObject>("Part_ItemExpeditionHero");
            TextLevel = view.GetCommon<Text>("TextLevel");
            TextTitle_Challenger = view.GetCommon<Text>("TextTitle_Challenger");
            TextTitle_ShouFaL = view.GetCommon<Text>("TextTitle_ShouFaL");
            RootHeroL = view.GetCommon<Transform>("RootHeroL");
            HighLight = view.GetCommon<Transform>("HighLight");
            TextTitle_RewardDecorate = view.GetCommon<Text>("TextTitle_RewardDecorate");
            TextTitle_Defier = view.GetCommon<Text>("TextTitle_Defier");
            TextTitle_YuanJunR = view.GetCommon<Text>("TextTitle_YuanJunR");
            TextTitle_ShouFaR = view.GetCommon<Text>("TextTitle_ShouFaR");
            RootHeroR = view.GetCommon<Transform>("RootHeroR");
            BtnChallenge = view.GetCommon<TextButton>("BtnChallenge");
            TextTitle_Reward = view.GetCommon<Text>("TextTitle_Reward");
            TextTitle_ZhenRong = view.GetCommon<Text>("TextTitle_ZhenRong");
            RootHeroBottom = view.GetCommon<Transform>("RootHeroBottom");
            DragItem = view.GetCommon<GameObject>("DragItem");
            BtnBack = view.GetCommon<Button>("BtnBack");
            RootReward = view.GetCommon<Transform>("RootReward");
            RootRewardDecorate = view.GetCommon<Transform>("RootRewardDecorate");
            Part_ItemIconWithNum = view.GetCommon<GameObject>("Part_ItemIconWithNum");
            BtnQA = view.GetCommon<Button>("BtnQA");
        }


    }


    /// <summary>
    /// One hero slot widget, used for all three rows: player battle slots, enemy slots and the
    /// roster.
    /// </summary>
    public class HeroObj : SmallViewObj
    {
        public TriggerButton BtnHero;
        public Image Frame;
        public Image BgHead;
        public Image IconHead;
        public NumProgressBar Hp;
        public Text TextLevel;
        public Transform Trans;

        public Image Add;
        public GameObject Selected;

        public Material GreyImageMat;

        /// <summary>
        /// If View is already set, the lookups are skipped, so a reused slot does not search its
        /// children again.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);

            BtnHero = view.GetCommon<TriggerButton>("BtnHero");
            BgHead = view.GetCommon<Image>("BgHead");
            Frame = view.GetCommon<Image>("Frame");
            IconHead = view.GetCommon<Image>("IconHead");
            Hp = view.GetCommon<NumProgressBar>("Hp");
            TextLevel = view.GetCommon<Text>("TextLevel");
            Add = view.GetCommon<Image>("Add");
            Selected = view.GetCommon<GameObject>("Selected");
            GreyImageMat = view.GetCommon<Material>("GreyImageMat");

            // Trans is the source that the floating drag copy starts from when a roster hero is
            // dragged.
            Trans = view.transform;
        }

        /// <summary>
        /// Fills the slot for an owned hero. hp goes through ToFloat_10000 before it reaches the
        /// bar, and GetNextFrameIndex later reads that bar value to decide whether the slot is
        /// free.
        /// </summary>
        public void InitItem(HeroItem hero, CBookCareer book, int hp)
        {
            Frame.gameObject.SetActive(true);
            Add.gameObject.SetActive(false);
            Hp.gameObject.SetActive(true);
            Hp.Fresh(hp.ToFloat_10000(), string.Empty, string.Empty);
            TextLevel.text = LangMgr.GetTextFormat("{0}级", hero.CurLevel);

            // Without a career entry, the head colour, frame and icon keep whatever this reused
            // slot showed last.
            if (book != null)
            {
                BgHead.color = TUtility.Switch16ToColor(book.SpeciesColor);
                Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);

                IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }

        /// <summary>
        /// Empties the slot. The bar is reset to 0, which GetNextFrameIndex treats as a free battle
        /// slot. isLock chooses the lock sprite: battle slots pass false and get the add sprite,
        /// while enemy and roster slots use the default.
        /// </summary>
        public void InitNull(bool isLock = true)
        {
            Frame.gameObject.SetActive(false);
            Add.gameObject.SetActive(true);
            Hp.gameObject.SetActive(false);
            Hp.Fresh(0, string.Empty, string.Empty);
            Add.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(isLock ? "btn_touxiangkuang_lock" : "btn_touxiangkuang_add");
        }

        /// <summary>
        /// Same as InitItem, but the level is given directly because NPCs have no HeroItem.
        /// </summary>
        public void InitNpcItem(int level, CBookCareer book, int hp)
        {
            Frame.gameObject.SetActive(true);
            Add.gameObject.SetActive(false);
            Hp.gameObject.SetActive(true);
            Hp.Fresh(hp.ToFloat_10000(), string.Empty, string.Empty);
            TextLevel.text = LangMgr.GetTextFormat("{0}级", level);

            if (book != null)
            {
                BgHead.color = TUtility.Switch16ToColor(book.SpeciesColor);
                Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);

                IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }

    }

    #endregion

    /// <summary>
    /// Created once in OpenWindow and reused on every later open.
    /// </summary>
    private ViewObj mViewObj = null;
    /// <summary>
    /// Floating copy of a hero that follows the pointer while dragging and flies between slots
    /// after a double-click.
    /// </summary>
    private DragHeroWithHpItem mDragItem = null;

    /// <summary>
    /// Battle slots on the left, enemy slots on the right, and the bottom roster, in that order.
    /// </summary>
    private List<HeroObj> mChallengerHeroObjList = new List<HeroObj>();
    private List<HeroObj> mEnemyHeroObjList = new List<HeroObj>();
    private List<HeroObj> mHeroObjList = new List<HeroObj>();

    /// <summary>
    /// Roster index of the hero being dragged, or -1 when no drag is active; OnDrop acts only when
    /// it is 0 or more.
    /// </summary>
    int mCurDragHeroIndex = -1;

    /// <summary>
    /// Number of enemy slots shown. NPCs past this count are not displayed.
    /// </summary>
    private int mMaxEnemyNum = 4;


    /// <summary>
    /// Reward icons for the stage loot and for the decoration bonus. Both lists are passed back
    /// into AddItemInstantiate on each refresh.
    /// </summary>
    private List<Part_ItemIconWithNum> mRewardList = new List<Part_ItemIconWithNum>();
    private List<Part_ItemIconWithNum> mRewardDecorateList = new List<Part_ItemIconWithNum>();

    /// <summary>
    /// 临时远征副本 格子数量
    /// </summary>
    int mMaxHeroPos = 8;



    public Window_Expedition()
    {

    }

    /// <summary>
    /// The view lookup and the drag component are set up only on the first open. Init runs on every
    /// open, so button listeners and the challenge reply handler are set again each time.
    /// </summary>
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);

            if (mDragItem == null)
            {
                mDragItem = mViewObj.DragItem.CheckAddComponent<DragHeroWithHpItem>();
                mDragItem.Init();
            }
        }

        OpenWin();
        Init();
    }

    /// <summary>
    /// Fills the static captions through LangMgr. Both starter captions share one looked-up string.
    /// </summary>
    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.TextTitle_Challenger.text = LangMgr.GetText("我方阵容");
        mViewObj.TextTitle_Defier.text = LangMgr.GetText("敌方阵容");
        string shouFa = LangMgr.GetText("首发");
        mViewObj.TextTitle_ShouFaL.text = shouFa;
        mViewObj.TextTitle_ShouFaR.text = shouFa;
        mViewObj.TextTitle_YuanJunR.text = LangMgr.GetText("援军");
        mViewObj.TextTitle_Reward.text = LangMgr.GetText("关卡奖励：");
        mViewObj.TextTitle_RewardDecorate.text = LangMgr.GetText("饰品加成：");
    }

    /// <summary>
    /// Wires the help, back and challenge buttons, registers the challenge reply handler, then
    /// draws the whole window.
    /// </summary>
    void Init()
    {
        mViewObj.BtnQA.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.Introduce.ShowIntroduce("desc_expedition");
        });

        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            // Going back closes all windows and opens the daily activity window.
            UIRootMgr.Instance.OpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity, CloseUIEvent.CloseAll).OpenWindow();
        });

        mViewObj.BtnChallenge.SetOnAduioClick(BtnEvt_Challenge);

        RegisterNetCodeHandlerSym(SymmetricEnum.ExpeditionChallenge, S2C_Challenge);

        FreshExpedition();
    }

    /// <summary>
    /// Before challenging, checks whether the expedition has passed its refresh time. If the
    /// current millisecond timestamp is beyond NextFreshTime, it pulls the new expedition instead,
    /// and the reply only shows a notice and closes this window.
    /// </summary>
    void BtnEvt_Challenge()
    {
        ExpeditionAccessor accessor = PlayerPrefsBridge.Instance.ExpeditionAccessor;
        if (AppTimer.CurTimeStampMsSecond > accessor.NextFreshTime)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullExpedition, (BinaryReader ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(() =>
                {
                    this.CloseWindow(CloseActionType.None);
                }, ServerStatusCode.LOBBY_WARN_EXPEDITION_IS_FRESH);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullExpedition(), true);
            return;
        }

        // A challenge needs at least one equipped hero with hp above 0. For example, two equipped
        // heroes at 0 and 3500 pass; two at 0 do not.
        List<HeroPosItemWithHp> heros = accessor.GetEquipHeros();
        bool hasHero = false;
        for (int i = 0; i < heros.Count; i++)
        {
            if (heros[i].Hp > 0)
            {
                hasHero = true;
                break;
            }
        }

        // The early return happens only when ShowStatus returns true; otherwise the challenge
        // request is still sent.
        if (!hasHero && UIRootMgr.Instance.MessageBox.ShowStatus(LangMgr.GetText("无可参赛英雄"), null))
        {
            return;
        }

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_ExpeditionChallenge(), true);

        // Runs when the PVE battle ends. An empty HeroDic is taken to mean the expedition is over,
        // so the window closes after the notice.
        BattleMgr.Instance.SetPveEndCallback((int result) =>
        {
            if (PlayerPrefsBridge.Instance.ExpeditionAccessor.HeroDic.Count <= 0)
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(() =>
                {
                    this.CloseWindow(CloseActionType.None);
                }, LangMgr.GetText("远征已结束"));
            }
        });
    }

    /// <summary>
    /// Handles the challenge reply. It updates the achievement expedition level and redraws only
    /// while HeroDic still has heroes; the empty case is left to the battle-end callback set in
    /// BtnEvt_Challenge.
    /// </summary>
    void S2C_Challenge(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_ExpeditionChallenge>(SymmetricEnum.ExpeditionChallenge, ios);
        PlayerPrefsBridge.Instance.AchieveAccessor.FreshExpeditionLevel(msg.AchieveExpeditionLevel);
        if (PlayerPrefsBridge.Instance.ExpeditionAccessor.HeroDic.Count > 0)
        {
            FreshExpedition();
        }
    }

    /// <summary>
    /// itemIndex is the battle slot index bound in InitBattleHeros. A drop counts only while a
    /// roster drag is active, and the drag state and highlight are cleared right after the request
    /// is sent.
    /// </summary>
    void OnDrop(GameObject go, int itemIndex)
    {
        if (itemIndex >= 0 && mCurDragHeroIndex >= 0)
        {
            BtnEvt_ChangeHero(mCurDragHeroIndex, itemIndex);

            mCurDragHeroIndex = -1;
            mDragItem.EndDrag();
            mViewObj.HighLight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A non-null target moves the highlight onto the battle slot under the pointer; null hides it.
    /// </summary>
    void OnAttach(GameObject go)
    {
        if (go == null)
        {
            mViewObj.HighLight.gameObject.SetActive(false);
        }
        else
        {
            // Converts the slot's position into the highlight's local space so the highlight lines
            // up with the slot.
            mViewObj.HighLight.localPosition = go.transform.GetRelativeLocalPos(mViewObj.HighLight);
            mViewObj.HighLight.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Sends a move from roster index dragHeroIndex to battle slot itemIndex. The reply rebuilds
    /// the battle slots, then the roster, then the selection marks, in the order FreshExpedition
    /// uses.
    /// </summary>
    public void BtnEvt_ChangeHero(int dragHeroIndex, int itemIndex)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.ChangeExpeditionHero, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;

            InitBattleHeros();
            InitHerosPanel();
            SelectHeroItem();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_ChangeExpeditionHero(dragHeroIndex, itemIndex), true);
    }

    /// <summary>
    /// Ignored while the drag copy is still animating, so a second double-click cannot start an
    /// overlapping move.
    /// </summary>
    public void BtnEvt_DoubleClickItem(int clickIndex, HeroItem heroItem, CBookCareer book, int hp)
    {
        if (mDragItem.IsMoving)
        {
            return;
        }

        // Picks the first free battle slot. With slots 0 and 1 filled and slot 2 empty, the target
        // is 2; with every slot filled it is -1 and nothing is sent.
        var targetIndex = GetNextFrameIndex();
        if (targetIndex < 0 || targetIndex >= mChallengerHeroObjList.Count)
        {
            return;
        }

        RegisterNetCodeHandlerSym(SymmetricEnum.ChangeExpeditionHero, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;

            // The fly animation starts only after the server accepts the move. It runs from the
            // roster slot to the target slot over 0.4 seconds, then redraws the battle slots and
            // selection marks; the roster itself is not rebuilt on this path.
            mDragItem.Init(heroItem, book, hp);

            var target = mChallengerHeroObjList[targetIndex];
            var cur = mHeroObjList[clickIndex];

            mDragItem.SetMoveAni(cur.View.transform, target.View.transform, 0.4f, () =>
            {
                InitBattleHeros();
                SelectHeroItem();
            });

        });

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_ChangeExpeditionHero(clickIndex, targetIndex), true);
    }

    /// <summary>
    /// Stage text shows progress plus one, so progress 0 reads as stage 1.
    /// </summary>
    void FreshExpedition()
    {
        ExpeditionAccessor accessor = PlayerPrefsBridge.Instance.ExpeditionAccessor;
        mViewObj.TextLevel.text = LangMgr.GetTextFormat("第{0}关", accessor.ExpeditionProgress + 1);

        CExpedition cExp = CExpedition.Fetcher.GetCExpeditionNoCopy(GameConstUtils.id_expedition);
        // A progress value past the end of the Reward array falls back to loot index 0.
        int rewardIdx = accessor.ExpeditionProgress < cExp.Reward.Length ? cExp.Reward[accessor.ExpeditionProgress] : 0;
        var rewardList = CLoot.GetGoodsDropList(rewardIdx);


        // The amount of the Money entry with goods index 3 is saved before scaling, so potential
        // holds the unscaled base. Every amount is then multiplied by the expedition addition and
        // truncated. If that factor comes out as 1.5, 100 becomes 150 and 101 becomes 151.
        int potential = 0;
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (rewardList[i].MyType == CLoot.LootType.Money && rewardList[i].GoodsIdx == 3)
            {
                potential = rewardList[i].Amount;
            }

            rewardList[i].Amount = (int)(rewardList[i].Amount * accessor.ExpeditionAddition.ToFloat_10000());
        }

        mRewardList = TAppUtility.Instance.AddItemInstantiate(mRewardList, mViewObj.Part_ItemIconWithNum, mViewObj.RootReward, rewardList, true);

        List<GoodsDrop> decorateReward = new List<GoodsDrop>();
        // GetDecorateEffect returns the boosted total, and subtracting the base leaves only the
        // extra. If it turns 100 into 120, the decoration row shows 20. With no such money entry,
        // an empty list is passed.
        if (potential > 0)
        {
            int decoPotential = CDecorate.GetDecorateEffect(PlayerPrefsBridge.Instance.PlayerData.DecorateBinary,
                CDecorate.DecorateEnum.ExpeditionPotentailAdd, potential) - potential;
            decorateReward.Add(new GoodsDrop() { MyType = CLoot.LootType.Money, Amount = decoPotential, GoodsIdx = 3 });
        }
        mRewardDecorateList = TAppUtility.Instance.AddItemInstantiate(mRewardDecorateList, mViewObj.Part_ItemIconWithNum, mViewObj.RootRewardDecorate, decorateReward, true);

        // The enemy lineup comes from the accessor's NPC list at MaxHeroLevel, and every NPC shows
        // that same level.
        List<CBookCareer> npcBookCareers = CBattleSetting.GetNpcBookCareers(accessor.MaxHeroLevel, accessor.NpcList);

        if (mEnemyHeroObjList == null)
        {
            mEnemyHeroObjList = new List<HeroObj>();
        }
        mEnemyHeroObjList = TAppUtility.Instance.AddViewInstantiate<HeroObj>(mEnemyHeroObjList, mViewObj.Part_ItemExpeditionHero, mViewObj.RootHeroR, mMaxEnemyNum, true);

        // Enemy slots without an NPC are shown as locked empty slots.
        for (int i = 0; i < mMaxEnemyNum; i++)
        {
            if (i < npcBookCareers.Count)
            {
                mEnemyHeroObjList[i].InitNpcItem(accessor.MaxHeroLevel, npcBookCareers[i], accessor.GetNpcHp(i));
            }
            else
            {
                mEnemyHeroObjList[i].InitNull();
            }
        }

        InitBattleHeros();

        InitHerosPanel();

        SelectHeroItem();
    }

    /// <summary>
    /// Redraws the battle slots. A slot shows as empty when it has no entry, its Index is negative,
    /// or the inventory has no hero at that position. Drop and click handlers are bound again on
    /// every pass.
    /// </summary>
    void InitBattleHeros()
    {
        ExpeditionAccessor accessor = PlayerPrefsBridge.Instance.ExpeditionAccessor;

        List<HeroPosItemWithHp> listHeros = accessor.GetEquipHeros();

        if (mChallengerHeroObjList == null)
        {
            mChallengerHeroObjList = new List<HeroObj>();
        }
        // The number of battle slots comes from GameConstUtils and is independent of how many
        // heroes are equipped.
        int maxBattleNum = GameConstUtils.max_expedition_battle_num;
        mChallengerHeroObjList = TAppUtility.Instance.AddViewInstantiate<HeroObj>(mChallengerHeroObjList, mViewObj.Part_ItemExpeditionHero, mViewObj.RootHeroL, maxBattleNum, true);
        for (int i = 0; i < maxBattleNum; i++)
        {
            var cur = mChallengerHeroObjList[i];

            if (i < listHeros.Count && listHeros[i].Index >= 0)
            {
                HeroPosItemWithHp item = listHeros[i];
                HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(item.Index);
                if (hero == null)
                {
                    cur.InitNull(false);
                }
                else
                {
                    CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species, hero.GetCurCareer());
                    cur.InitItem(hero, book, item.Hp);
                }
            }
            else
            {
                cur.InitNull(false);
            }

            // The copy gives each lambda its own index; capturing the loop variable itself would
            // make every handler see the value after the loop ends.
            int tempIndex = i;
            UIExtend.SetOnDropItem(cur.BtnHero, (go, itemIndex) => { OnDrop(go, itemIndex); }, tempIndex, (go, itemIndex) => { OnAttach(go); });

            // Clicking a battle slot asks the server to unload whatever is in that position.
            cur.BtnHero.SetOnClick(() => { BtnEvt_UnloadHero(tempIndex); });
        }
    }

    /// <summary>
    /// Unloads the hero at battle position pos and, on reply, rebuilds slots, roster and marks,
    /// like a move does.
    /// </summary>
    void BtnEvt_UnloadHero(int pos)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.UnloadExpeditionHero, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            InitBattleHeros();
            InitHerosPanel();
            SelectHeroItem();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_UnloadExpeditionHero(pos), true);
    }

    /// <summary>
    /// Roster index i counts as in the lineup when some value in EquipHeros equals i and the
    /// inventory still has that hero. Such entries are marked selected, greyed, and lose their
    /// double-click and drag handlers, so the same hero cannot be placed twice.
    /// </summary>
    void  SelectHeroItem()
    {
        var accessor = PlayerPrefsBridge.Instance.ExpeditionAccessor;
        var dict = accessor.HeroDic;
        int[] equips = accessor.EquipHeros;

        for (int i = 0; i < mHeroObjList.Count; i++)
        {
            HeroObj obj = mHeroObjList[i];
            bool isContain = false;
            for (int k = 0; k < equips.Length; k++)
            {
                if (equips[k] == i)
                {
                    var item = dict[i];
                    var hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(item.Index);
                    if (hero != null)
                    {
                        isContain = true;
                        break;
                    }
                }
            }

            obj.Selected.SetActive(isContain);
            obj.IconHead.material = isContain ? obj.GreyImageMat : null;

            if (isContain)
            {
                // These handlers are set again only by InitHerosPanel, which assigns them to every
                // roster hero it fills.
                obj.BtnHero.SetOnDoubleClick(null);
                obj.BtnHero.SetOnDragItem(null, null);
            }
        }
    }

    /// <summary>
    /// 获取下一个空格子序列
    /// </summary>
    /// <returns></returns>
    int GetNextFrameIndex()
    {
        // Returns the first battle slot whose bar value is 0 or less. Slots emptied by InitNull
        // qualify, and so does a slot holding a hero with no hp left.
        for (int i = 0; i < mChallengerHeroObjList.Count; i++)
        {
            if (i < mChallengerHeroObjList.Count && mChallengerHeroObjList[i].Hp.Value <= 0f)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Fills mMaxHeroPos roster slots, where slot i shows the HeroDic entry with key i. Missing
    /// keys and heroes gone from the inventory show as locked empty slots.
    /// </summary>
    void InitHerosPanel()
    {
        var accessor = PlayerPrefsBridge.Instance.ExpeditionAccessor;
        var dict = accessor.HeroDic;

        if (mHeroObjList == null)
        {
            mHeroObjList = new List<HeroObj>();
        }
        mHeroObjList = TAppUtility.Instance.AddViewInstantiate<HeroObj>(mHeroObjList, mViewObj.Part_ItemExpeditionHero, mViewObj.RootHeroBottom, mMaxHeroPos, true);
        for (int i = 0; i < mMaxHeroPos; i++)
        {
            HeroObj obj = mHeroObjList[i];

            if (dict.ContainsKey(i))
            {
                var item = dict[i];
                var tempItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(item.Index);
                if (tempItem != null)
                {
                    CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)tempItem.MyHero.Species, tempItem.GetCurCareer());
                    obj.InitItem(tempItem, book, item.Hp);

                    // Copied per iteration so each slot's handlers keep their own roster index.
                    var tempIndex = i;
                    Sprite sp = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
                    // Double-click moves this hero into the next free battle slot through
                    // BtnEvt_DoubleClickItem.
                    obj.BtnHero.SetOnDoubleClick(() => { BtnEvt_DoubleClickItem(tempIndex, tempItem, book, item.Hp); });
                    obj.BtnHero.SetOnLongPress(() =>
                    {
                        UIRootMgr.Instance.OpenWindow<Window_HeroIntro>(WinName.Window_HeroIntro, CloseUIEvent.None).OpenWindow(tempItem);
                    }, null);

                    // Starting a drag records the roster index and shows the drag copy. Ending it
                    // without a valid drop clears that state and the highlight.
                    obj.BtnHero.SetOnDragItem(() =>
                    {
                        mCurDragHeroIndex = tempIndex;
                        mDragItem.BeginDrag(obj.Trans, WinName.Window_Expedition);
                        mDragItem.Init(tempItem, book, item.Hp);
                        // The dragged slot stops accepting drops until the drag ends, when CanDrop
                        // is set back to true.
                        obj.BtnHero.CanDrop = false;

                    }, () =>
                    {
                        mDragItem.EndDrag();
                        mCurDragHeroIndex = -1;
                        obj.BtnHero.CanDrop = true;
                        mViewObj.HighLight.gameObject.SetActive(false);
                    });

                    // The button component is disabled for heroes whose hp is 0.
                    obj.BtnHero.enabled = item.Hp > 0;
                }
                else
                {
                    obj.InitNull();
                }
            }
            else
            {
                obj.InitNull();
            }
        }
    }

}
