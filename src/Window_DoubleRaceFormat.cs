/*
 * Builds the lineup screen for one double-race entry, where heroes from the inventory go into a
 * starting group and a reserve group. OpenWindow creates the two Panel_HeroGroup sub-panels and
 * links them once, then Init loads the saved lineup and the race config and binds the buttons.
 * Heroes can be dragged onto a slot or double-clicked to fill the first empty one. After any equip
 * or unload, the inventory greys out every hero already placed. Saving checks the lineup against
 * the race config, asks the player to confirm, then sends the lineup to the server and waits for
 * its reply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Window_DoubleRaceFormat : WindowBase
{
    /// <summary>
    /// Holds the named UI parts of this window, looked up once from the view when the window first
    /// opens.
    /// </summary>
    public class ViewObj
    {
        public Transform PanelInventory;
        public GameObject Panel_HeroInventory;
        public Text TextTitle_CanSaiZhenRong;
        public GameObject EquipHeros;
        public GameObject ReserveHeros;
        public TextButton BtnSaveGroup;
        public Text TextTitle_YuanJun;
        public Text TextTitle_ShouFa;
        public Text TextTitle_BeiXuan;
        public Button BtnBack;
        public TextureButton BtnTitle;
        public Button BtnQA;

        public ViewObj(UIViewBase view)
        {
            if (PanelInventory != null) { return; }
            PanelInventory = view.GetCommon<Transform>("PanelInventory");
            Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");
            TextTitle_CanSaiZhenRong = view.GetCommon<Text>("TextTitle_CanSaiZhenRong");
            EquipHeros = view.GetCommon<GameObject>("EquipHeros");
            ReserveHeros = view.GetCommon<GameObject>("ReserveHeros");
            BtnSaveGroup = view.GetCommon<TextButton>("BtnSaveGroup");
            TextTitle_YuanJun = view.GetCommon<Text>("TextTitle_YuanJun");
            TextTitle_ShouFa = view.GetCommon<Text>("TextTitle_ShouFa");
            TextTitle_BeiXuan = view.GetCommon<Text>("TextTitle_BeiXuan");
            BtnBack = view.GetCommon<Button>("BtnBack");
            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            BtnQA = view.GetCommon<Button>("BtnQA");
        }
    }

    /// <summary>
    /// Created lazily on the first OpenWindow and kept for later openings.
    /// </summary>
    ViewObj mViewObj;

    Panel_HeroGroup mEquipHeroGroup;
    Panel_HeroGroup mReserveHeroGroup;
    Panel_HeroInventory mHeroInventory;

    /// <summary>
    /// The sort key of the race being edited; Init sets it, and the config lookup and save request
    /// both use it.
    /// </summary>
    int mCurRaceSort;

    public Window_DoubleRaceFormat()
    {

    }

    #region Open

    /// <summary>
    /// Call order matters: the view lookups must exist before the sub-panels are attached, and both
    /// groups must be open and linked before Init fills them. The groups are created and
    /// initialised only once, so reopening the window just reopens and refills them.
    /// </summary>
    public void OpenWindow(int raceSort)
    {
        if (mViewObj == null) { mViewObj = new ViewObj(mViewBase); }
        OpenWin();
        if (mEquipHeroGroup == null)
        {
            mEquipHeroGroup = AddSubPanel<Panel_HeroGroup>(mViewObj.EquipHeros);
            mEquipHeroGroup.InitPanel(GameConstUtils.max_grade_race_format_hero, WinName.Window_DoubleRaceFormat);
        }
        mEquipHeroGroup.OpenPanel();
        if (mReserveHeroGroup == null)
        {
            mReserveHeroGroup = AddSubPanel<Panel_HeroGroup>(mViewObj.ReserveHeros);
            mReserveHeroGroup.InitPanel(GameConstUtils.max_grade_race_format_hero, WinName.Window_DoubleRaceFormat);
        }
        mReserveHeroGroup.OpenPanel();
        // Links the two groups so heroes can move between them as well as in from the inventory.
        Panel_HeroGroup.SetAttachHeroGroup(mEquipHeroGroup, mReserveHeroGroup);

        Init(raceSort);
    }

    public override void FreshConstText()
    {
        mViewObj.BtnTitle.TextDisable.text = "参赛准备";
        mViewObj.TextTitle_CanSaiZhenRong.text = LangMgr.GetText("参赛阵容");
        mViewObj.TextTitle_ShouFa.text = LangMgr.GetText("首发");
        mViewObj.TextTitle_YuanJun.text = LangMgr.GetText("援军");
        mViewObj.TextTitle_BeiXuan.text = LangMgr.GetText("备选");
        base.FreshConstText();
    }

    /// <summary>
    /// The four callbacks all recompute the disabled list, so a hero placed in or removed from
    /// either group is greyed or restored in the inventory at once.
    /// </summary>
    void Init(int raceSort)
    {
        mCurRaceSort = raceSort;
        mEquipHeroGroup.CanUnLoadHero = true;
        mEquipHeroGroup.CanDrop = true;
        mReserveHeroGroup.CanUnLoadHero = true;
        mReserveHeroGroup.CanDrop = true;

        mReserveHeroGroup.OnEquipHero = (frameIndex, dragHeroPos) => { SetHeroInventoryDisable(); };
        mReserveHeroGroup.OnUnLoadHeroDel = heroPos => { SetHeroInventoryDisable(); };
        mEquipHeroGroup.OnEquipHero = (frameIndex, dragHeroPos) => { SetHeroInventoryDisable(); };
        mEquipHeroGroup.OnUnLoadHeroDel = heroPos => { SetHeroInventoryDisable(); };

        mViewObj.BtnQA.SetOnAduioClick(() => { UIRootMgr.Instance.Introduce.ShowIntroduce("desc_champion_race"); });
        mViewObj.BtnSaveGroup.SetOnAduioClick(BtnEvt_SaveHeroGroup);
        mViewObj.BtnBack.SetOnAduioClick(() => { CloseWindow(CloseActionType.OpenHide); });

        // The inventory opens before the config check, so it still shows even when the config
        // lookup fails and the groups are left unfilled.
        DoubleRaceItem raceDataItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        OpenHeroInventory(raceDataItem);

        CDoubleRace cDoubleRace = CDoubleRace.Fetcher.GetCDoubleRaceBySortNoCopy(mCurRaceSort);
        if (cDoubleRace == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_PEI_ZHI_CUO_WU);
            return;
        }
        // Slot counts come from the race config, while the hero assignments come from the saved
        // race data.
        FreshHeroGroup(cDoubleRace.MaxBattleMember, cDoubleRace.MaxBackup, raceDataItem.EquipHeroPosDic, raceDataItem.ReserveHeroPosDic);
    }

    /// <summary>
    /// Greys out every hero already saved in either group, so the same hero cannot be picked twice.
    /// </summary>
    void OpenHeroInventory(DoubleRaceItem raceItem)
    {
        InitHeroGroup();
        List<int> diableHeroList = new List<int>(raceItem.EquipHeroPosDic.Values);
        diableHeroList.AddRange(raceItem.ReserveHeroPosDic.Values);
        mHeroInventory.DisableHeroList = diableHeroList;

        List<HeroItem> heroCopyList = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
        mHeroInventory.OpenPanel(heroCopyList);
    }

    /// <summary>
    /// The inventory panel is created only once, but the item handlers below are set again on every
    /// call.
    /// </summary>
    void InitHeroGroup()
    {
        if (mHeroInventory == null)
        {
            mHeroInventory = AddSubPanel<Panel_HeroInventory>(mViewObj.Panel_HeroInventory, mViewObj.PanelInventory);
        }

        // A long press opens the hero's detail window, but only when the inventory position still
        // resolves to a hero.
        mHeroInventory.SetItemLongPressDel(heroPos =>
        {
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                UIRootMgr.Instance.OpenWindow<Window_HeroIntro>(WinName.Window_HeroIntro).OpenWindow(heroItem);
            }
        });
        // A double-click places the hero in the first free slot without any dragging. It is
        // ignored while a drag is in progress, so the two input paths never run at the same time.
        mHeroInventory.SetItemDoubleClickDel((itemIndex, heroPos) =>
        {
            if (mHeroInventory.DragHeroItem.IsDrag) { return; }
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                CBookCareer cBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(heroItem, cBookCareer);
                EquipHero(heroPos, itemIndex);
            }
        });
        mHeroInventory.SetItemDragBeginDel((itemIndex, heroPos) =>
        {
            // A new drag is refused while the drag item is still animating from an earlier
            // placement.
            if (mHeroInventory.DragHeroItem.IsMoving) { return; }
            if (itemIndex < mHeroInventory.HeroItemList.Count)
            {
                mHeroInventory.DragHeroItem.BeginDrag(mHeroInventory.HeroItemList[itemIndex].View.transform, WinName.Window_DoubleRaceFormat);
            }
            // Both groups are told which hero is being dragged, so whichever group receives the
            // drop knows which hero to place.
            mReserveHeroGroup.CurDragHeroPos = heroPos;
            mEquipHeroGroup.CurDragHeroPos = heroPos;
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                CBookCareer cBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(heroItem, cBookCareer);
            }
        });
        // Ends the drag and resets both groups to -1, meaning no hero is being dragged.
        mHeroInventory.SetItemDragEndDel(() =>
        {
            mHeroInventory.DragHeroItem.EndDrag();
            mReserveHeroGroup.OnAttach(null);
            mEquipHeroGroup.OnAttach(null);
            mReserveHeroGroup.CurDragHeroPos = -1;
            mEquipHeroGroup.CurDragHeroPos = -1;
        });
    }

    /// <summary>
    /// Rebuilds the disabled list from the live slot arrays of both groups, not from saved data, so
    /// it reflects unsaved changes.
    /// </summary>
    void SetHeroInventoryDisable()
    {
        List<int> heroPosList = new List<int>(mEquipHeroGroup.HeroPosArray);
        heroPosList.AddRange(mReserveHeroGroup.HeroPosArray);
        mHeroInventory.DisableHeroList = heroPosList;
        mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
    }

    /// <summary>
    /// The hero is animated from its inventory cell to the target slot for 0.4 seconds, and is only
    /// added to the group when the animation ends. If no slot is free, nothing happens.
    /// </summary>
    void EquipHero(int heroPos, int itemIndex)
    {
        if (mHeroInventory.DragHeroItem.IsMoving) { return; }
        int targetIndex = 0;
        Transform nextFrameTans = GetNextFrameTrans(out targetIndex);
        if (nextFrameTans == null) { return; }
        Panel_HeroInventory.HeroItemObj heroItemObj = mHeroInventory.HeroItemList[itemIndex];
        Transform fromTrans = heroItemObj.View.transform;
        mHeroInventory.DragHeroItem.SetMoveAni(fromTrans, nextFrameTans, 0.4f, () =>
        {
            // Combined indices 0 to 3 belong to the starting group, and higher indices belong to
            // the reserve group. For example, combined index 5 becomes reserve slot 5 % 4 = 1.
            if (targetIndex >= 4)
            {
                mReserveHeroGroup.AddHeroOnPos(targetIndex % 4, heroPos);
            }
            else
            {
                mEquipHeroGroup.AddHeroOnPos(targetIndex, heroPos);
            }
            SetHeroInventoryDisable();
        });
    }

    /// <summary>
    /// Searches the starting slots first, then the reserve slots, and returns the first slot whose
    /// HeroPos is -1, meaning empty and open. Slots marked -2 are locked, so they are skipped. The
    /// method returns null with targetIndex -1 when every slot is full or locked.
    /// </summary>
    Transform GetNextFrameTrans(out int targetIndex)
    {
        targetIndex = -1;

        List<Panel_HeroGroup.HeroObj> heroObjList = new List<Panel_HeroGroup.HeroObj>(mEquipHeroGroup.HeroObjList);
        heroObjList.AddRange(mReserveHeroGroup.HeroObjList);

        for (int i = 0; i < heroObjList.Count; i++)
        {
            if (heroObjList[i].HeroPos == -1)
            {
                targetIndex = i;
                break;
            }
        }

        if (targetIndex == -1) { return null; }

        return heroObjList[targetIndex].View.transform;
    }

    /// <summary>
    /// Each group gets a four-entry array. Slots below the configured count hold the saved hero
    /// position, or -1 if the slot is empty. Slots at or above the count get -2, which marks them
    /// locked. For example, equipNum 3 with a saved dictionary of {0:12, 2:7} gives [12, -1, 7,
    /// -2].
    /// </summary>
    void FreshHeroGroup(int equipNum, int reserveNum, Dictionary<int, int> equipHeroPosDic, Dictionary<int, int> reserveHeroPosDic)
    {
        int[] equipHeroPosArray = new int[4];
        for (int i = 0, length = equipHeroPosArray.Length; i < length; i++)
        {
            if (i < equipNum)
            {
                if (equipHeroPosDic.ContainsKey(i))
                {
                    equipHeroPosArray[i] = equipHeroPosDic[i];
                }
                else
                {
                    equipHeroPosArray[i] = -1;
                }
            }
            else
            {
                equipHeroPosArray[i] = -2;
            }
        }
        mEquipHeroGroup.InitGroup(equipHeroPosArray);

        int[] reserveHeroPosArray = new int[4];
        for (int i = 0, length = reserveHeroPosArray.Length; i < length; i++)
        {
            if (i < reserveNum)
            {
                if (reserveHeroPosDic.ContainsKey(i))
                {
                    reserveHeroPosArray[i] = reserveHeroPosDic[i];
                }
                else
                {
                    reserveHeroPosArray[i] = -1;
                }
            }
            else
            {
                reserveHeroPosArray[i] = -2;
            }
        }
        mReserveHeroGroup.InitGroup(reserveHeroPosArray);
    }

    #endregion

    #region BtnEvt

    /// <summary>
    /// Only slots holding a real hero (value &gt;= 0) are collected, keyed by slot index, so both
    /// empty and locked slots are dropped from the save.
    /// </summary>
    void BtnEvt_SaveHeroGroup()
    {
        Dictionary<int, int> equipHeroPosDic = new Dictionary<int, int>();
        Dictionary<int, int> reserveHeroPosDic = new Dictionary<int, int>();
        for (int i = 0, length = mReserveHeroGroup.HeroPosArray.Length; i < length; i++)
        {
            if (mReserveHeroGroup.HeroPosArray[i] >= 0)
            {
                reserveHeroPosDic.Add(i, mReserveHeroGroup.HeroPosArray[i]);
            }
        }
        for (int i = 0, length = mEquipHeroGroup.HeroPosArray.Length; i < length; i++)
        {
            if (mEquipHeroGroup.HeroPosArray[i] >= 0)
            {
                equipHeroPosDic.Add(i, mEquipHeroGroup.HeroPosArray[i]);
            }
        }
        CDoubleRace cDoubleRace = CDoubleRace.Fetcher.GetCDoubleRaceBySortNoCopy(mCurRaceSort);
        if (cDoubleRace == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_PEI_ZHI_CUO_WU);
            return;
        }
        // The minimum applies only to the starting group; the reserve group has no lower bound
        // here.
        if (equipHeroPosDic.Count < cDoubleRace.MinBattleMember)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetTextFormat("参赛学员不能少于{0}个", cDoubleRace.MinBattleMember));
            return;
        }
        // Both branches save on confirm. They differ only in the prompt: one for a lineup filled
        // to the configured maximum, and one warning that the lineup is not full.
        if (equipHeroPosDic.Count == cDoubleRace.MaxBattleMember && reserveHeroPosDic.Count == cDoubleRace.MaxBackup)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetText("进入比赛后不能再更换出战学员，确认进入比赛吗?"), () => SaveFormat(equipHeroPosDic, reserveHeroPosDic));
        }
        else
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetText("您当前阵容未满，进入比赛后不可再上阵学员，确认进入比赛吗?"), () => SaveFormat(equipHeroPosDic, reserveHeroPosDic));
        }
    }

    /// <summary>
    /// The reply handler is registered before the request is sent, so the reply cannot arrive
    /// before there is a handler for it.
    /// </summary>
    void SaveFormat(Dictionary<int, int> equipHeroPosDic, Dictionary<int, int> reserveHeroPosDic)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.DoubleRaceChangeFormat, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            // The race data is read again after the reply, and the race window opens only if that
            // data now reports IsAssemHero.
            if (PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort).IsAssemHero)
            {
                UIRootMgr.Instance.OpenWindow<WindowBig_DoubleRace>(WinName.WindowBig_DoubleRace, CloseUIEvent.CloseAll).OpenWindow(mCurRaceSort);
            }
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DoubleRaceChangeFormat(mCurRaceSort, equipHeroPosDic, reserveHeroPosDic), isShowLoad: true);
    }
    #endregion

    /// <summary>
    /// Closes with OpenHide unless the caller passes another action type.
    /// </summary>
    public override void CloseWindow(CloseActionType actionType = CloseActionType.OpenHide)
    {
        base.CloseWindow(actionType);
    }
}
