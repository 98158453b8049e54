/*
 * Lets the player fill the travel formation slots from the hero inventory, then starts a travel
 * run on the server. OpenWindow builds the view bindings and the Panel_HeroGroup once, and Init
 * then loads the current travel heroes into slots and wires the inventory callbacks and buttons. A
 * double-click or a drag puts a hero into a slot, and after each slot change the slot array is
 * copied into the inventory's equipped list so the items show their state. Starting needs enough
 * filled slots, and the server reply opens the travel map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Events;

public class Window_TravelAssemHero : WindowBase
{
	ViewObj mViewObj;
    Panel_HeroGroup mHeroGroup;
    Panel_HeroInventory mHeroInventory;
    /// <summary>
    /// Travel index passed to OpenWindow; it is sent with the start request and not used for
    /// anything else here.
    /// </summary>
    int mCurTravelIdx = 0;

    public class ViewObj
    {
        public TextureButton BtnTitle;
        public Text TextTitle_ShouFa;
        public Text TextTitle_YuanJun;
        public Button BtnBack;
        public GameObject Part_HeroInvenItem;
        public Transform RootItem;
        public Transform PanelInventory;
        public GameObject Panel_HeroInventory;
        public GameObject Heros;
        public TextButton BtnSaveGroup;
        public Text TextTitleBattle;
        public Text TextRule;

        public ViewObj(UIViewBase view)
        {
            if (BtnTitle != null)
            {
                return;
            }

            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            TextTitle_ShouFa = view.GetCommon<Text>("TextTitle_ShouFa");
            TextTitle_YuanJun = view.GetCommon<Text>("TextTitle_YuanJun");
            BtnBack = view.GetCommon<Button>("BtnBack");
            Part_HeroInvenItem = view.GetCommon<GameObject>("Part_HeroInvenItem");
            RootItem = view.GetCommon<Transform>("RootItem");
            PanelInventory = view.GetCommon<Transform>("PanelInventory");
            Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");
            Heros = view.GetCommon<GameObject>("Heros");
            BtnSaveGroup = view.GetCommon<TextButton>("BtnSaveGroup");
            TextTitleBattle = view.GetCommon<Text>("TextTitleBattle");
            TextRule = view.GetCommon<Text>("TextRule");
        }
    }

    /// <summary>
    /// The view bindings and the group panel are created only on the first open and reused after
    /// that, while Init runs on every open, so slots and inventory are rebuilt each time.
    /// </summary>
    public void OpenWindow(int travelIdx)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();

        if (mHeroGroup == null)
        {
            mHeroGroup = AddSubPanel<Panel_HeroGroup>(mViewObj.Heros);
            mHeroGroup.InitPanel(GameConstUtils.max_develop_hero_num, WinName.Window_TravelAssemHero);
        }
        mHeroGroup.OpenPanel();

        this.Init(travelIdx);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText("游历");
        mViewObj.BtnTitle.TextEnable.text = LangMgr.GetText("游历");
        mViewObj.TextTitle_ShouFa.text = LangMgr.GetText("首发");
        mViewObj.TextTitle_YuanJun.text = LangMgr.GetText("援军");
        mViewObj.BtnSaveGroup.TextBtn.text = LangMgr.GetText("开始游历");
        mViewObj.TextTitleBattle.text = LangMgr.GetText("游历规则");
        mViewObj.TextRule.text = CLobbyDialogue.GetDescStr("desc_travel_rule");
    }

    private void Init(int travelIdx)
    {
        mCurTravelIdx = travelIdx;

        //初始化Inventory
        InitHeroGroup();
        // Slot i gets the DevelopHeroList entry at the index stored in the i-th travel hero, so
        // slots fill in travel-list order starting from slot 0.
        DevelopAccessor da = PlayerPrefsBridge.Instance.DevelopAccessor;
        Dictionary<int, int> equipHeroPosDic = new Dictionary<int, int>();
        for (int i = 0; i < da.TravelProgressInfo.HeroList.Count; i++)
        {
            equipHeroPosDic[i] = da.DevelopHeroList[da.TravelProgressInfo.HeroList[i].Index];
        }
        FreshHeroGroup(equipHeroPosDic);
        OpenHeroInventory();

        //START Btn
        UIExtend.SetOnAduioClick(mViewObj.BtnSaveGroup, BtnEvt_SaveHeroGroup);

        //返回按钮
        UIExtend.SetOnAduioClick(mViewObj.BtnBack, () =>
        {
            LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        });

        // Removing a hero from a slot only refreshes the inventory markers here; the slot array
        // itself has already been changed by the group panel.
        mHeroGroup.OnUnLoadHeroDel = (heroPos) =>
        {
            //从首发阵容上脱下英雄
            mHeroInventory.EquipedHeroList = new List<int>(mHeroGroup.HeroPosArray);
            mHeroInventory.SetItemStatus(mHeroInventory.EquipedHeroList);
        };
    }

    /// <summary>
    /// Expands slot-to-hero pairs into a full slot array, with -1 for empty slots. With four slots
    /// and {0: 12, 2: 3}, the array becomes [12, -1, 3, -1]. Keys at or beyond the slot count are
    /// ignored.
    /// </summary>
    private void FreshHeroGroup(Dictionary<int, int> equipHeroPosDic)
    {
        int[] heroPosArray = new int[GameConstUtils.max_develop_hero_num];
        for (int i = 0; i < heroPosArray.Length; i++)
        {
            if (equipHeroPosDic.ContainsKey(i))
            {
                heroPosArray[i] = equipHeroPosDic[i];
            }
            else
            {
                heroPosArray[i] = -1;
            }
        }
        mHeroGroup.InitGroup(heroPosArray);
    }

    //初始化HeroInventory
    private void InitHeroGroup()
    {
        if (mHeroInventory == null)
        {
            mHeroInventory = AddSubPanel<Panel_HeroInventory>(mViewObj.Panel_HeroInventory, mViewObj.PanelInventory);
        }
        // A long press opens the hero detail window for the pressed item, but only if the
        // inventory still returns a hero for that position.
        mHeroInventory.SetItemLongPressDel((heroPos) =>
        {
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                int resId = heroItem.HeroPos;
                UIRootMgr.Instance.OpenWindow<Window_HeroIntro>(WinName.Window_HeroIntro).OpenWindow(heroItem);
            }
        });

        // A double click prepares the floating drag item with the hero's career data, then
        // EquipHero animates it into the first free slot.
        mHeroInventory.SetItemDoubleClickDel((itemIndex, heroPos) =>
        {
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                CBookCareer cCareerInfo = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(heroItem, cCareerInfo);

                this.EquipHero(heroPos, itemIndex);
                return;
            }
        });

        // The bounds check keeps a stale item index from starting a drag. CurDragHeroPos tells the
        // group panel which hero is being dragged, and OnEquipHero is replaced on every drag
        // start.
        mHeroInventory.SetItemDragBeginDel((itemIndex, heroPos) =>
        {
            if (itemIndex < mHeroInventory.HeroItemList.Count)
            {
                mHeroInventory.DragHeroItem.BeginDrag(mHeroInventory.HeroItemList[itemIndex].View.transform, WinName.Window_TravelAssemHero);
            }
            mHeroGroup.CurDragHeroPos = heroPos;
            mHeroGroup.OnEquipHero = (frameIndex, dragHeroPos) =>
            {
                //拖拽英雄上阵到首发阵容上
                mHeroInventory.EquipedHeroList = new List<int>(mHeroGroup.HeroPosArray);
                mHeroInventory.SetItemStatus(mHeroInventory.EquipedHeroList);
            };

            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                CBookCareer cCareerInfo = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(heroItem, cCareerInfo);
            }
        });

        // Ending a drag, whether or not a slot took the hero, clears the attach target and resets
        // CurDragHeroPos to -1.
        mHeroInventory.SetItemDragEndDel(() =>
        {
            mHeroInventory.DragHeroItem.EndDrag();
            mHeroGroup.OnAttach(null);
            mHeroGroup.CurDragHeroPos = -1;
        });
    }

    /// <summary>
    /// 交换两个英雄的位置
    /// </summary>
    /// <param name="originIndex"></param>
    /// <param name="targetIndex"></param>
    private void SwitchEqupHeroPos(int originIndex, int targetIndex)
    {
        // Swaps the two slots in a copy and sends the result as slot-to-hero pairs. On reply, the
        // slots are rebuilt from the server's RaceFormat rather than from the local swap. The
        // handler is registered before the request is sent.
        List<int> equipHeroPosList = new List<int>(mHeroGroup.HeroPosArray);

        int temp = equipHeroPosList[targetIndex];
        equipHeroPosList[targetIndex] = equipHeroPosList[originIndex];
        equipHeroPosList[originIndex] = temp;
        Dictionary<int, int> equipHeroPosDic = this.GetHeroPosDic(equipHeroPosList.ToArray());

        RegisterNetCodeHandlerSym(SymmetricEnum.DevelopRaceChangeFormat, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            //刷新英雄阵型
            FreshHeroGroup(PlayerPrefsBridge.Instance.DevelopRaceAccessor.RaceFormat);

            OpenHeroInventory();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DevelopRaceChangeFormat(equipHeroPosDic), true);
    }

    /// <summary>
    /// Does nothing while the floating item is still animating, so a second double click cannot
    /// start another move. The hero enters the slot only when the 0.4-second move finishes.
    /// </summary>
    private void EquipHero(int heroPos, int itemIndex)
    {
        if (mHeroInventory.DragHeroItem.IsMoving)
        {
            return;
        }
        int targetIndex = 0;
        Transform targetTrans = GetNextFrameTrans(out targetIndex, heroPos);
        if (targetTrans == null)
        {
            return;
        }
        Panel_HeroInventory.HeroItemObj itemObj = mHeroInventory.HeroItemList[itemIndex];
        Transform originTrans = itemObj.View.transform;

        mHeroInventory.DragHeroItem.SetMoveAni(originTrans, targetTrans, 0.4f, () =>
        {
            mHeroGroup.AddHeroOnPos(targetIndex, heroPos);
            mHeroInventory.EquipedHeroList = new List<int>(mHeroGroup.HeroPosArray);
            mHeroInventory.SetItemStatus(mHeroInventory.EquipedHeroList);
        });
    }

    /// <summary>
    /// Returns the first empty slot (HeroPos below 0), or null if the hero already sits in any slot
    /// or no slot is free. With slots [5, -1, -1], hero 7 gives index 1, and hero 5 gives null even
    /// though slots are free.
    /// </summary>
    private Transform GetNextFrameTrans(out int targetIndex, int heroPos)
    {
        targetIndex = -1;

        List<Panel_HeroGroup.HeroObj> heroObjList = new List<Panel_HeroGroup.HeroObj>();
        heroObjList = mHeroGroup.HeroObjList;
        // The scan goes on past the first free slot, so a later slot that holds the same hero
        // still blocks the equip.
        for (int i = 0; i < heroObjList.Count; i++)
        {
            if (heroObjList[i].HeroPos == heroPos)
            {
                return null;
            }
            if (heroObjList[i].HeroPos >= 0)
            {
                continue;
            }
            if (targetIndex == -1)
            {
                targetIndex = i;
            }
        }

        if (targetIndex == -1)
        {
            return null;
        }

        return heroObjList[targetIndex].View.transform;
    }

    /// <summary>
    /// Re-enables unloading, clears the position-change callback, reloads the inventory from fresh
    /// hero copies and marks the heroes that are already in slots.
    /// </summary>
    private void OpenHeroInventory()
    {
        mHeroGroup.CanUnLoadHero = true;
        mViewObj.PanelInventory.gameObject.SetActive(true);
        mHeroGroup.OnChangeHeroPosDel = null;

        List<HeroItem> heroItemList = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
        mHeroInventory.OpenPanel(heroItemList);
        // A new list is made so later changes to the slot array do not alter the inventory's
        // equipped list.
        mHeroInventory.EquipedHeroList = new List<int>(mHeroGroup.HeroPosArray);
        mHeroInventory.SetItemStatus(mHeroInventory.EquipedHeroList);
    }

    /// <summary>
    /// Counts the occupied slots. If three are required and the slots are [4, -1, 9], the count is
    /// 2, so a warning is shown and nothing is sent.
    /// </summary>
    private void BtnEvt_SaveHeroGroup()
    {
        int needDevelopHeroCount = 0;
        for (int i = 0; i < mHeroGroup.HeroPosArray.Length; i++)
        {
            if (mHeroGroup.HeroPosArray[i] >= 0)
            {
                needDevelopHeroCount += 1;
            }
        }
        if (needDevelopHeroCount < GameConstUtils.max_develop_hero_num)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_ZHEN_RONG_REN_SHU_BU_ZU);
            return;
        }

        // On the start reply, the per-player travel record key is reset to an empty string and the
        // travel map opens, closing all other windows.
        RegisterNetCodeHandlerSym(SymmetricEnum.TravelStart, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            PlayerPrefs.SetString(string.Format("travelRecord_{0}", PlayerPrefsBridge.Instance.PlayerData.PlayerIdx), string.Empty);
            UIRootMgr.Instance.OpenWindow<Window_TravelMap>(WinName.Window_TravelMap, CloseUIEvent.CloseAll).OpenWindow(true);
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TravelStart(mCurTravelIdx, mHeroGroup.HeroPosArray), true);
    }

    /// <summary>
    /// Inverse of FreshHeroGroup: keeps only the occupied slots, so [12, -1, 3] becomes {0: 12, 2:
    /// 3}.
    /// </summary>
    private Dictionary<int, int> GetHeroPosDic(int[] heroPosArray)
    {
        Dictionary<int, int> equipHeroPosDic = new Dictionary<int, int>();
        for (var i = 0; i < heroPosArray.Length; i++)
        {
            if (heroPosArray[i] >= 0)
            {
                equipHeroPosDic.Add(i, heroPosArray[i]);
            }
        }
        return equipHeroPosDic;
    }
}
