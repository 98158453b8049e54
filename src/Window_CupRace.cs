/*
 * Shows one cup race, chosen by its sort number, and lets the player set up a lineup of starter
 * and reserve heroes in two linked slot groups fed from a hero inventory. OpenWindow creates the
 * two Panel_HeroGroup sub-panels once, links them, and calls Init, which reads the stored
 * CupRaceItem and the CCupRace config and picks a layout by stage. Before the point stage starts,
 * heroes move in by drag, by double-click (EquipHero) or by unloading, with each change refreshing
 * the inventory's disabled list. EnterPointRace sends the lineup. Once the race is running, slot
 * swaps go to the server through SwitchEqupHeroPos. Each server reply runs either Init or
 * FreshHeroGroup to redraw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Window_CupRace : WindowBase
{
    public class ViewObj
    {
        public TextureButton BtnTitle;
        public TextButton BtnChangeGroup;
        public Transform PanelInventory;
        public GameObject Panel_HeroInventory;
        public UIViewBase PanelMyRaceInfo;
        public GameObject PanelKnockout;
        public Button BtnBack;
        public Transform PanelRaceInfo;
        public GameObject Part_HeroInvenItem;

        public Text TextTitle_CanSaiZhenRong;
        public Text TextTitle_BeiXuan;
        public Text TextTitle_YuanJun;
        public Text TextTitle_ShouFa;

        public TextButton BtnChampionList;
        public GameObject EquipHeros;
        public GameObject ReserveHeros;

        public GameObject Heros;
        public GameObject Status;
        public Text TextStatus;
        public GameObject RaceRule;
        public Text TextRaceRule;
        public Button BtnQA;

        public ViewObj(UIViewBase view)
        {
            this.BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            this.BtnChangeGroup = view.GetCommon<TextButton>("BtnChangeGroup");
            this.PanelInventory = view.GetCommon<Transform>("PanelInventory");
            this.Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");
            this.PanelMyRaceInfo = view.GetCommon<UIViewBase>("PanelMyRaceInfo");
            this.PanelKnockout = view.GetCommon<GameObject>("PanelKnockout");
            this.BtnBack = view.GetCommon<Button>("BtnBack");

            this.PanelRaceInfo = view.GetCommon<Transform>("PanelRaceInfo");
            this.Part_HeroInvenItem = view.GetCommon<GameObject>("Part_HeroInvenItem");
            this.TextTitle_CanSaiZhenRong = view.GetCommon<Text>("TextTitle_CanSaiZhenRong");
            this.TextTitle_BeiXuan = view.GetCommon<Text>("TextTitle_BeiXuan");
            this.TextTitle_YuanJun = view.GetCommon<Text>("TextTitle_YuanJun");
            this.TextTitle_ShouFa = view.GetCommon<Text>("TextTitle_ShouFa");

            this.BtnChampionList = view.GetCommon<TextButton>("BtnChampionList");
            this.EquipHeros = view.GetCommon<GameObject>("EquipHeros");
            this.ReserveHeros = view.GetCommon<GameObject>("ReserveHeros");

            this.Heros = view.GetCommon<GameObject>("Heros");
            this.Status = view.GetCommon<GameObject>("Status");
            this.TextStatus = view.GetCommon<Text>("TextStatus");
            this.RaceRule = view.GetCommon<GameObject>("RaceRule");
            this.TextRaceRule = view.GetCommon<Text>("TextRaceRule");
            this.BtnQA = view.GetCommon<Button>("BtnQA");
        }
    }

    private ViewObj mViewObj;
    /// <summary>
    /// Starter slots; each slot holds a hero position, -1 for an empty slot or -2 for a locked
    /// slot, as set by FreshHeroGroup.
    /// </summary>
    private Panel_HeroGroup mEquipHeroGroup;
    /// <summary>
    /// Reserve slots, using the same slot values as the starter group.
    /// </summary>
    private Panel_HeroGroup mReserveHeroGroup;
    private Panel_HeroInventory mHeroInventory;
    private Panel_CupRaceKnockout mKnockoutPanel;
    private Panel_CupRacePointStage mPointStagePanel;
    /// <summary>
    /// Stage read from the stored race item in Init; only PointStage and Knockout get their own
    /// layout.
    /// </summary>
    private CupRaceStage mCurStage;
    /// <summary>
    /// Sort number of the shown race, used as the key for both the config lookup and the stored
    /// race item.
    /// </summary>
    private int mCurCupRaceSort = 0;
    /// <summary>
    /// Stored race item fetched in Init; the knockout branch reads its elimination state.
    /// </summary>
    private CupRaceItem mCupRaceItem;

    public void OpenWindow(int sort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(this.mViewBase);
        }

        this.OpenWin();
        if (mEquipHeroGroup == null)
        {
            // Both groups are created and initialised only once; later opens just reopen them.
            mEquipHeroGroup = this.AddSubPanel<Panel_HeroGroup>(this.mViewObj.EquipHeros);
            this.mEquipHeroGroup.InitPanel(GameConstUtils.max_grade_race_format_hero, WinName.Window_CupRace);
        }

        this.mEquipHeroGroup.OpenPanel();
        if (mReserveHeroGroup == null)
        {
            mReserveHeroGroup = this.AddSubPanel<Panel_HeroGroup>(this.mViewObj.ReserveHeros);
            this.mReserveHeroGroup.InitPanel(GameConstUtils.max_grade_race_format_hero, WinName.Window_CupRace);
        }

        this.mReserveHeroGroup.OpenPanel();

        // Links the two groups; the between-group callbacks set in SetGroupChangeHeroDel serve
        // moves from one group to the other.
        Panel_HeroGroup.SetAttachHeroGroup(this.mEquipHeroGroup, this.mReserveHeroGroup);

        this.Init(sort);
        
    }

    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.TextTitle_BeiXuan.text = LangMgr.GetText("备选");
        mViewObj.TextTitle_CanSaiZhenRong.text = LangMgr.GetText("参赛阵容");
        mViewObj.TextTitle_ShouFa.text = LangMgr.GetText("首发");
        mViewObj.TextTitle_YuanJun.text = LangMgr.GetText("援军");
        mViewObj.BtnChampionList.TextBtn.text = LangMgr.GetText("名人堂");
        mViewObj.BtnChangeGroup.TextBtn.text = LangMgr.GetText("进入比赛");
    }

    /// <summary>
    /// Builds four slots per group from the stored slot-to-hero maps. Slots below the allowed count
    /// take the stored hero or -1 when empty, and the rest get -2 for locked. For example, equipNum
    /// 3 with {0:12, 2:7} gives [12, -1, 7, -2]. Keys of 4 or more are never read.
    /// </summary>
    private void FreshHeroGroup(int equipNum, int reserveNum, Dictionary<int, int> equipHeroPosDic, Dictionary<int, int> reserveHeroPosDic)
    {
        // 刷新
        var equipHeroPosList = new int[4];
        for (int i = 0, iMax = equipHeroPosList.Length; i < iMax; i++)
        {
            if (i < equipNum)
            {
                if (equipHeroPosDic.ContainsKey(i))
                {
                    equipHeroPosList[i] = equipHeroPosDic[i];
                }
                else
                {
                    equipHeroPosList[i] = -1;
                }
            }
            else
            {
                // 锁了
                equipHeroPosList[i] = -2;
            }
        }

        this.mEquipHeroGroup.InitGroup(equipHeroPosList);

        var reserveHeroPosList = new int[4];
        for (int i = 0, iMax = reserveHeroPosList.Length; i < iMax; i++)
        {
            if (i < reserveNum)
            {
                if (reserveHeroPosDic.ContainsKey(i))
                {
                    reserveHeroPosList[i] = reserveHeroPosDic[i];
                }
                else
                {
                    reserveHeroPosList[i] = -1;
                }
            }
            else
            {
                // 锁了
                reserveHeroPosList[i] = -2;
            }
        }

        this.mReserveHeroGroup.InitGroup(reserveHeroPosList);
    }

    /// <summary>
    /// Rebinds every button and redraws from the stored race item, so it runs on each open and
    /// again after the race-start reply.
    /// </summary>
    public void Init(int sort)
    {
        mCurCupRaceSort = sort;
        this.mViewObj.BtnQA.SetOnAduioClick(() =>
        {
            // The help key is built from the sort, so sort 3 reads "desc_cup_race_3".
            UIRootMgr.Instance.Introduce.ShowIntroduce($"desc_cup_race_{sort}");
        });

        mCupRaceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(mCurCupRaceSort);
        this.mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_RaceList>(
                WinName.Window_RaceList, CloseUIEvent.CloseAll).OpenWindow();
        });
        mViewObj.BtnChampionList.SetOnAduioClick(BtnEvt_OpenChampionList);
        
        // Resets the hero, rule and status sections to their default visibility before the stage
        // branches change them.
        this.mViewObj.RaceRule.SetActive(false);
        this.mViewObj.Heros.SetActive(true);
        this.mViewObj.Status.SetActive(false);

        CupRaceItem item =
            PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(sort);
        // Without a stored race item the method stops here, so the slot groups keep whatever they
        // last showed.
        if (item == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("获取杯赛信息失败");
            return;
        }

        CCupRace cupRace = CCupRace.Fetcher.GetCCupRaceBySortNoCopy(sort);
        mViewObj.BtnTitle.TextDisable.text = cupRace.Name;
        mViewObj.BtnTitle.TextEnable.text = cupRace.Name;

        // The number of starter slots depends on the race's current loop, and FreshHeroGroup locks
        // every slot past it.
        int maxMemberNum = cupRace.GainMaxMember(item.CurLoopId);
        mCurStage = item.CurStage;
        if (mCurStage == CupRaceStage.PointStage)
        {
            CupRacePointStageInfo pointStage = item.PointStageInfo;
            // Before the start the lineup is edited locally: the inventory is shown, both groups
            // accept drops and unloading, and unloading refreshes which inventory heroes are
            // disabled.
            if (!pointStage.IsStart)
            {
                this.OpenHeroInventory();
                this.mViewObj.BtnChangeGroup.gameObject.SetActive(true);
                this.mViewObj.BtnChangeGroup.TextBtn.text = LangMgr.GetText("进入比赛");
                this.mViewObj.BtnChangeGroup.SetOnAduioClick(BtnEvt_EnterPointRace);
                this.mEquipHeroGroup.OnUnLoadHeroDel = (int heroPos) =>
                {
                    this.SetHeroInventoryDisable();
                };
                this.mReserveHeroGroup.OnUnLoadHeroDel = (int heroPos) =>
                {
                    this.SetHeroInventoryDisable();
                };
                // Passing true clears the slot-swap callbacks, so swaps at this stage are not sent
                // to the server.
                this.SetGroupChangeHeroDel(true);
                this.mEquipHeroGroup.CanUnLoadHero = true;
                this.mReserveHeroGroup.CanUnLoadHero = true;
                this.mEquipHeroGroup.CanDrop = true;
                this.mReserveHeroGroup.CanDrop = true;

            }
            else
            {
                this.mViewObj.PanelRaceInfo.gameObject.SetActive(true);
                this.mViewObj.PanelInventory.gameObject.SetActive(false);
                this.mViewObj.PanelMyRaceInfo.gameObject.SetActive(true);
                this.mViewObj.PanelKnockout.SetActive(false);
                this.mViewObj.BtnChangeGroup.gameObject.SetActive(false);
                this.mViewObj.Status.SetActive(true);
                this.mViewObj.TextStatus.text = LangMgr.GetText("比赛进行中");
                this.mViewObj.TextStatus.color = Color.green;
                // Once started, swaps within and between groups are sent to the server, and
                // unloading heroes and dropping onto reserves are turned off.
                this.SetGroupChangeHeroDel(false);
                mEquipHeroGroup.CanDrop = true;
                mReserveHeroGroup.CanDrop = false;
                mReserveHeroGroup.CanUnLoadHero = false;
                mEquipHeroGroup.CanUnLoadHero = false;

                if (mPointStagePanel == null)
                {
                    mPointStagePanel = this.AddSubPanel<Panel_CupRacePointStage>(
                        this.mViewObj.PanelMyRaceInfo.gameObject);
                }
                mPointStagePanel.InitMyRaceInfo(this, this.mCurCupRaceSort);
            }
        }
        else if (mCurStage == CupRaceStage.Knockout)
        {
            this.mViewObj.PanelKnockout.SetActive(true);
            this.mViewObj.PanelRaceInfo.gameObject.SetActive(true);
            this.mViewObj.PanelInventory.gameObject.SetActive(false);
            this.mViewObj.PanelMyRaceInfo.gameObject.SetActive(false);
            this.mViewObj.BtnChangeGroup.gameObject.SetActive(false);

            if (mKnockoutPanel == null)
            {
                mKnockoutPanel = this.AddSubPanel<Panel_CupRaceKnockout>(this.mViewObj.PanelKnockout);
            }
            
            mKnockoutPanel.InitKnockoutInfo(sort);
            this.SetGroupChangeHeroDel(false);
            mEquipHeroGroup.CanDrop = true;
            mReserveHeroGroup.CanDrop = false;
            mReserveHeroGroup.CanUnLoadHero = false;
            mEquipHeroGroup.CanUnLoadHero = false;

            this.mViewObj.Status.SetActive(true);
            // An empty starter map means the player has no lineup in this race, so the rule text
            // replaces the hero section.
            if (item.EquipHeroPosDic.Count <= 0)
            {
                this.mViewObj.RaceRule.SetActive(true);
                this.mViewObj.Heros.SetActive(false);
                this.mViewObj.TextStatus.text = LangMgr.GetText("您未参加本届比赛");
                this.mViewObj.TextStatus.color = Color.red;
                this.mViewObj.TextRaceRule.text = CLobbyDialogue.GetDescStr("desc_cuprace_rule");
            }
            else
            {
                bool isKnockout = mCupRaceItem.KnockoutInfo.IsKnockOut();
                if (isKnockout)
                {
                    this.mViewObj.TextStatus.text = LangMgr.GetText("您已被淘汰");
                    this.mViewObj.TextStatus.color = Color.red;
                }
                else
                {
                    this.mViewObj.TextStatus.text = LangMgr.GetText("比赛进行中");
                    this.mViewObj.TextStatus.color = Color.green;
                }
            }
        }

        // Runs for every stage, including stages without their own branch, with the reserve slot
        // count taken from the config.
        FreshHeroGroup(maxMemberNum, cupRace.Reserve, item.EquipHeroPosDic, item.ReserveHeroPosDic);
    }

    /// <summary>
    /// True clears all four swap callbacks. False sets them, and each callback's target group is
    /// the group it is attached to: within the starters (true, true), reserve to starters (false,
    /// true), within the reserves (false, false) and starters to reserve (true, false).
    /// </summary>
    private void SetGroupChangeHeroDel(bool isNull)
    {
        if (isNull)
        {
            this.mEquipHeroGroup.OnChangeHeroPosDel = null;
            this.mEquipHeroGroup.OnChangeHeroPosBetweenGroup = null;
            this.mReserveHeroGroup.OnChangeHeroPosDel = null;
            this.mReserveHeroGroup.OnChangeHeroPosBetweenGroup = null;
        }
        else
        {
            this.mEquipHeroGroup.OnChangeHeroPosDel = (originIndex, targetIndex) =>
            {
                this.SwitchEqupHeroPos(true, true, originIndex, targetIndex);
            };
            this.mEquipHeroGroup.OnChangeHeroPosBetweenGroup = (originIndex, targetIndex) =>
            {
                this.SwitchEqupHeroPos(false, true, originIndex, targetIndex);
            };
            this.mReserveHeroGroup.OnChangeHeroPosDel = (originIndex, targetIndex) =>
            {
                this.SwitchEqupHeroPos(false, false, originIndex, targetIndex);
            };
            this.mReserveHeroGroup.OnChangeHeroPosBetweenGroup = (originIndex, targetIndex) =>
            {
                this.SwitchEqupHeroPos(true, false, originIndex, targetIndex);
            };
        }
    }

    /// <summary>
    /// Disables inventory heroes already placed in either group; the -1 and -2 slot markers are
    /// copied into the list as well.
    /// </summary>
    private void SetHeroInventoryDisable()
    {
        var disableHeroPosList = new List<int>(mEquipHeroGroup.HeroPosArray);
        disableHeroPosList.AddRange(mReserveHeroGroup.HeroPosArray);
        this.mHeroInventory.DisableHeroList = disableHeroPosList;
        this.mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
    }

    private void BtnEvt_OpenChampionList()
    {
        UIRootMgr.Instance.OpenWindow<Window_CupRaceChampionList>(
            WinName.Window_CupRaceChampionList,
            CloseUIEvent.None).OpenWindow(this.mCurCupRaceSort);
    }

    /// <summary>
    /// The config and stored item are read before sending, and the reply handler redraws the groups
    /// from that item's maps. The handler is registered before the request goes out, so it is in
    /// place when the reply arrives.
    /// </summary>
    private void SwitchEqupHeroPos(bool originIsEquip, bool targetIsEquip, int originIndex, int targetIndex)
    {
        var cupRace = CCupRace.Fetcher.GetCCupRaceBySortNoCopy(this.mCurCupRaceSort);
        var curRaceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(mCurCupRaceSort);
        int maxMemberNum = cupRace.GainMaxMember(curRaceItem.CurLoopId);

        TDebug.LogFormat("SwitchEqupHeroPos:{0}=>{1},originIsEquip:{2} targetIsEquip:{3}", originIndex, targetIndex,
            originIsEquip, targetIsEquip);
        this.RegisterNetCodeHandlerSym(SymmetricEnum.CupRaceChange, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            FreshHeroGroup(maxMemberNum, cupRace.Reserve, curRaceItem.EquipHeroPosDic, curRaceItem.ReserveHeroPosDic);
        });

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CupRaceChange(
            this.mCurCupRaceSort, originIndex, targetIndex, originIsEquip, targetIsEquip), true);
    }

    /// <summary>
    /// Collects only filled slots (value 0 or more) into slot-to-hero maps, so empty (-1) and
    /// locked (-2) slots are left out.
    /// </summary>
    private void BtnEvt_EnterPointRace()
    {
        var equipHeroPosDic = new Dictionary<int, int>();
        var reserveHeroPosDic = new Dictionary<int, int>();
        for (int i = 0, iMax = this.mReserveHeroGroup.HeroPosArray.Length; i < iMax; i++)
        {
            if (this.mReserveHeroGroup.HeroPosArray[i] >= 0)
            {
                reserveHeroPosDic.Add(i, this.mReserveHeroGroup.HeroPosArray[i]);
            }
        }
        for (int i = 0, iMax = this.mEquipHeroGroup.HeroPosArray.Length; i < iMax; i++)
        {
            if (this.mEquipHeroGroup.HeroPosArray[i] >= 0)
            {
                equipHeroPosDic.Add(i, this.mEquipHeroGroup.HeroPosArray[i]);
            }
        }

        var cupRace = CCupRace.Fetcher.GetCCupRaceBySortNoCopy(this.mCurCupRaceSort);
        var cupRaceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(this.mCurCupRaceSort);
        int maxMemberNum = cupRace.GainMaxMember(cupRaceItem.CurLoopId);
        // Too few starters shows a status message, and the method returns when ShowStatus returns
        // true.
        if (equipHeroPosDic.Count < maxMemberNum)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus("参赛人数不足"))
            {
                return;
            }
        }

        // A partly filled reserve asks for confirmation first, because the lineup can't be changed
        // after entering; for example, a Reserve of 2 with 1 reserve filled shows the dialog, and
        // entry happens only from its confirm callback.
        if (reserveHeroPosDic.Count < cupRace.Reserve)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel("未上阵满备选学员，进入比赛后不可再上阵或更换，确认继续进入比赛吗？", () =>
            {
                EnterPointRace(equipHeroPosDic, reserveHeroPosDic);
            });
            return;
        }

        EnterPointRace(equipHeroPosDic, reserveHeroPosDic);
    }

    private void EnterPointRace(Dictionary<int, int> equipHeroPosDic, Dictionary<int, int> reserveHeroPosDic)
    {
        // The start reply reruns Init, which builds the layout again from the stored race item.
        this.RegisterNetCodeHandlerSym(SymmetricEnum.CupRaceStart, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            this.Init(this.mCurCupRaceSort);
        });

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CupRaceStart(this.mCurCupRaceSort, equipHeroPosDic, reserveHeroPosDic), true);
    }

    /// <summary>
    /// Double-click placement: does nothing while the drag item is still animating or when no empty
    /// slot is left, and otherwise animates the hero for 0.4 seconds into the first empty slot.
    /// </summary>
    private void EquipHero(int heroPos, int itemIndex)
    {
        if (mHeroInventory.DragHeroItem.IsMoving)
        {
            return;
        }

        int targetIndex = 0;
        var targetTrans = this.GetNextFrameTrans(out targetIndex);
        if (targetTrans == null)
        {
            return;
        }

        var originHeroItem = mHeroInventory.HeroItemList[itemIndex];
        var originTrans = originHeroItem.View.transform;
        mHeroInventory.DragHeroItem.SetMoveAni(originTrans, targetTrans, 0.4f, () =>
        {
            // Indexes run over the starter slots first, then the reserves, so with four starter
            // slots an index of 5 becomes reserve slot 1.
            if (targetIndex >= 4)
            {
                this.mReserveHeroGroup.AddHeroOnPos(targetIndex % 4, heroPos);
            }
            else
            {
                this.mEquipHeroGroup.AddHeroOnPos(targetIndex, heroPos);
            }
            this.SetHeroInventoryDisable();
        });
    }

    /// <summary>
    /// Searches the starter slots, then the reserve slots, for the first one marked -1; locked
    /// slots (-2) are skipped. Returns null with targetIndex -1 when none is empty.
    /// </summary>
    private Transform GetNextFrameTrans(out int targetIndex)
    {
        targetIndex = -1;
        var heroObjlist = new List<Panel_HeroGroup.HeroObj>(mEquipHeroGroup.HeroObjList);
        heroObjlist.AddRange(mReserveHeroGroup.HeroObjList);
        for (int i = 0; i < heroObjlist.Count; i++)
        {
            if (heroObjlist[i].HeroPos == -1) // 空位
            {
                targetIndex = i;
                break;
            }
        }

        if (targetIndex == -1)
        {
            return null;
        }

        return heroObjlist[targetIndex].View.transform;
    }

    /// <summary>
    /// The disabled list comes from the stored maps, not the on-screen groups, so heroes saved in
    /// the lineup can't be picked again.
    /// </summary>
    private void OpenHeroInventory()
    {
        this.InitHeroGroup();
        CupRaceItem raceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(mCurCupRaceSort);
        var disableHeroPosList = new List<int>(raceItem.EquipHeroPosDic.Values);
        disableHeroPosList.AddRange(raceItem.ReserveHeroPosDic.Values);
        mHeroInventory.DisableHeroList = disableHeroPosList;

        this.mViewObj.PanelRaceInfo.gameObject.SetActive(false);
        this.mViewObj.PanelInventory.gameObject.SetActive(true);
        var heroList = CupRaceAccessor.GetCupRaceHeros(this.mCurCupRaceSort);
        this.mHeroInventory.OpenPanel(heroList);
    }

    /// <summary>
    /// Creates the inventory panel once, but the item callbacks are set again on every call.
    /// </summary>
    private void InitHeroGroup()
    {
        if (this.mHeroInventory == null)
        {
            mHeroInventory = this.AddSubPanel<Panel_HeroInventory>(
              this.mViewObj.Panel_HeroInventory, this.mViewObj.PanelInventory);
        }

        // A long press opens the hero's intro window when the inventory has a hero at that
        // position.
        this.mHeroInventory.SetItemLongPressDel((heroPos) =>
        {
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                UIRootMgr.Instance.OpenWindow<Window_HeroIntro>(
                    WinName.Window_HeroIntro, CloseUIEvent.None).OpenWindow(heroItem);
            }
        }, null);
        // A double-click prepares the drag item's look from the hero's species and current career,
        // then places it through EquipHero.
        this.mHeroInventory.SetItemDoubleClickDel((itemIndex, heroPos) =>
        {
            var heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                CBookCareer bookInfo = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(heroItem, bookInfo);
                this.EquipHero(heroPos, itemIndex);
            }
        });
        // Starting a drag tells both groups which hero is being dragged, and a drop into either
        // group refreshes the disabled inventory list.
        this.mHeroInventory.SetItemDragBeginDel((itemIndex, heroPos) =>
        {
            if (itemIndex < mHeroInventory.HeroItemList.Count)
            {
                mHeroInventory.DragHeroItem.BeginDrag(mHeroInventory.HeroItemList[itemIndex].View.transform, WinName.Window_CupRace);
            }
            mReserveHeroGroup.CurDragHeroPos = heroPos;
            mEquipHeroGroup.CurDragHeroPos = heroPos;
            Action<int, int> setHeroItemerCallback = (frameIndex, dragHeroPos) =>
            {
                SetHeroInventoryDisable();
            };
            mEquipHeroGroup.OnEquipHero = setHeroItemerCallback;
            mReserveHeroGroup.OnEquipHero = setHeroItemerCallback;
            var heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                CBookCareer bookInfo = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(heroItem, bookInfo);
            }
        });
        // Ending a drag clears the attach target on both groups and resets the dragged hero to -1,
        // so a later drop can't reuse the old hero.
        this.mHeroInventory.SetItemDragEndDel(() =>
        {
            mHeroInventory.DragHeroItem.EndDrag();
            this.mReserveHeroGroup.OnAttach(null);
            this.mEquipHeroGroup.OnAttach(null);
            this.mReserveHeroGroup.CurDragHeroPos = -1;
            this.mEquipHeroGroup.CurDragHeroPos = -1;
        });
    }
}
