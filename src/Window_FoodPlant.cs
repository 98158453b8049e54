/*
 * Runs the food planting screen. It shows four plant slots for the land type picked from three tab
 * buttons, next to a paged list of the player's seeds, and lets the player plant by dragging or
 * double-clicking a seed, harvest, pay diamonds to finish early, or remove a crop. OpenWindow
 * builds the ViewObj and the four PlantObj slots once. Init and InitSwitchLand then lead to
 * InitPlantInfo, which reads the stored plant data for the current land, paints every slot and
 * calls InitSeeds and FreshItem to sort and page the seeds. Each player action sends a request,
 * and each reply handler rebuilds the screen through InitPlantInfo. Between replies, Update calls
 * FreshTime every 30 frames to count down mFinishTime and move slots between grow, mature and
 * harvestable looks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;
using static SymmetricPacket;
using UnityEngine.Events;

public class Window_FoodPlant : WindowBase
{
    /// <summary>
    /// Built on the first OpenWindow and reused on later opens, so the slot and drop wiring is done
    /// only once.
    /// </summary>
    ViewObj mViewObj = null;
    /// <summary>
    /// Pooled seed cells for one page; FreshItem keeps exactly mItemNumOnePage of them and reuses
    /// them on every page.
    /// </summary>
    List<SeedObj> mSeedObjList = new List<SeedObj>();
    /// <summary>
    /// Seeds of the current land type, sorted by InitSeeds; indices into this list are absolute
    /// across all pages.
    /// </summary>
    List<FoodSeedInfo> mSeedList = new List<FoodSeedInfo>();
    DragIconItem mDragItem = null;
    List<PlantObj> mPlantList = new List<PlantObj>();
    /// <summary>
    /// Seeds shown per page; paging and every index conversion between cells and mSeedList use this
    /// value.
    /// </summary>
    int mItemNumOnePage = 15;
    /// <summary>
    /// Selected cell, relative to the current page (0..14), not an index into mSeedList.
    /// </summary>
    int mCurSelectIndex = 0;
    Dictionary<CFoodSeed.PlantEnum, FoodPlantItem> mFoodPlantDic = new Dictionary<CFoodSeed.PlantEnum, FoodPlantItem>();
    /// <summary>
    /// Cell and slot picked by a confirmed double-click, kept so S2C_FoodPlantClick can animate
    /// from that cell to that slot once the server replies.
    /// </summary>
    int mCurSeedObjIndex = 0;
    /// <summary>
    /// Slot chosen by clicking a planted field, or -1 when none is selected.
    /// </summary>
    int mCurPlantItem = -1;
    int mCurEmptyPlantPos = 0;
    long mOffsetTime = 0;
    /// <summary>
    /// Absolute mSeedList index of the seed being dragged, or -1 when no drag is in progress;
    /// OnDrop acts only while it is 0 or more.
    /// </summary>
    int mCurDragSeedIndex = -1;
    /// <summary>
    /// Per-slot growth end time, refilled by InitPlantInfo; 0 means FreshTime does not track that
    /// slot.
    /// </summary>
    long[] mFinishTime = new long[0];
    /// <summary>
    /// Per-slot harvest count from the grid data; FreshTime treats a slot with a count above zero
    /// as mature.
    /// </summary>
    int[] mHarvestCount = new int[0];
    public Window_FoodPlant()
        : base()
    {
    }

    CFoodSeed.PlantEnum mCurPlantType = CFoodSeed.PlantEnum.YingTu;
    //打开
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
            mPlantList = new List<PlantObj>();
            var item = new PlantObj(mViewObj.Part_ItemFoodPlant0);
            // Each slot's TriggerButton is given its own slot index (0 to 3). OnDrop receives that
            // index as the drop target, and OnAttach moves the highlight over whatever is being
            // hovered.
            item.TriggerButton.SetOnDropItem((_, itemIndex) => OnDrop(_, itemIndex), 0, (_, itemIndex) => OnAttach(_));
            var item2 = new PlantObj(mViewObj.Part_ItemFoodPlant1);
            item2.TriggerButton.SetOnDropItem((_, itemIndex) => OnDrop(_, itemIndex), 1, (_, itemIndex) => OnAttach(_));
            var item3 = new PlantObj(mViewObj.Part_ItemFoodPlant2);
            item3.TriggerButton.SetOnDropItem((_, itemIndex) => OnDrop(_, itemIndex), 2, (_, itemIndex) => OnAttach(_));
            var item4 = new PlantObj(mViewObj.Part_ItemFoodPlant3);
            item4.TriggerButton.SetOnDropItem((_, itemIndex) => OnDrop(_, itemIndex), 3, (_, itemIndex) => OnAttach(_));
            mPlantList.Add(item);
            mPlantList.Add(item2);
            mPlantList.Add(item3);
            mPlantList.Add(item4);
        }

        if (mDragItem == null)
        {
            // The drag icon component is added to the DragItem object once and keeps living with
            // the view.
            mDragItem = mViewObj.DragItem.CheckAddComponent<DragIconItem>();
            mDragItem.Init();
        }

        // OpenWin must run before Init, because Init and InitSwitchLand fill the visible widgets.
        OpenWin();

        Init();

        RegisterNetCodeHandlerSym(SymmetricEnum.FoodPlantUnlock, S2C_FoodPlantUnlock);
        RegisterNetCodeHandlerSym(SymmetricEnum.FoodPlantHarvest, S2C_FoodPlantHarvest);
        RegisterNetCodeHandlerSym(SymmetricEnum.FoodPlantDelete, S2C_FoodPlantDelete);

    }

    int curPage = 1;
    int maxPage = 1;
    private void Init()
    {
        curPage = 1;
        CancelSelectPlant();
        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        });
        InitSwitchLand();
        FreshGuide();
    }

    private void FreshGuide()
    {
        if (Window_Guide.IsNeedGuide(GuideStepNum._20))
        {
            Window_Guide.CheckGuide(GuideStepNum._20, mViewObj.BtnPlant0.transform.parent, null, FreshGuide);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._21))
        {
            Window_Guide.CheckGuide(GuideStepNum._21, mViewObj.PlantExpScroll.transform, null, FreshGuide);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._22))
        {
            Window_Guide.CheckGuide(GuideStepNum._22, mViewObj.RootItem, null, FreshGuide);
        }
    }

    //加载选中水池/水地/湿地的数据
    private void InitPlantInfo(CFoodSeed.PlantEnum plantType, bool needReset = true)
    {
        var binary = PlayerPrefsBridge.Instance.PlayerData.EquipedDecorateBinary;
        List<CDecorate> decorateList = CDecorate.GetOwnDecorateByType(binary, CDecorate.DecorateEnum.FoodPlantDouble);
        // Only the first owned decoration of this type is used; with none, the override is cleared
        // and the image's own sprite shows.
        if (decorateList.Count > 0)
        {
            mViewObj.BgGround.overrideSprite = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(decorateList[0].Pic);
        }
        else
        {
            mViewObj.BgGround.overrideSprite = null;
        }

        var fencePicName = CFoodSeed.GetPlantFenceName(binary, plantType);
        if (fencePicName != string.Empty)
        {
            mViewObj.BgFenceHor.overrideSprite = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(fencePicName);
        }
        else
        {
            mViewObj.BgFenceHor.overrideSprite = null;
        }

        // Reads the shared dictionary again each time, so server replies that changed the stored
        // data are reflected here.
        mFoodPlantDic = PlayerPrefsBridge.Instance.FoodProduceAccessor.FoodPlantDic;
        FoodPlantItem item = mFoodPlantDic[plantType];
        mViewObj.TextPlantLevel.text = LangMgr.GetTextFormat("{0}{1}级", CFoodSeed.GetPlantTypeName(plantType), item.Level);
        CFoodPlantLevel levelCfg = CFoodPlantLevel.Fetcher.GetCFoodPlantLevelNoCopy(plantType, item.Level);
        var exp = item.GetCurLevelExp(out var uplevelExp);
        // The bar fill is exp/uplevelExp, while its text shows the level's LevelExp as the target.
        mViewObj.PlantExpScroll.Fresh((float)exp / (float)uplevelExp, $"{exp}/{levelCfg.LevelExp}", string.Empty);
        var gridDic = item.GridDic;
        // The timer arrays are rebuilt at slot count, so a slot that was emptied or became
        // harvestable stops being tracked.
        mFinishTime = new long[mPlantList.Count];
        mHarvestCount = new int[mPlantList.Count];
        for (int i = 0; i < mPlantList.Count; ++i)
        {
            // The level's Number is how many slots are open. For example, with Number 2, slots 0
            // and 1 are usable and slots 2 and 3 show as locked, each with the level at which it
            // unlocks.
            if (i > levelCfg.Number - 1)
            {
                mPlantList[i].InitLock(i);
                CFoodPlantLevel nextLevelCfg = CFoodPlantLevel.Fetcher.GetNextUnLockLevelNoCopy(plantType, i);
                mPlantList[i].BtnAdd.TextBtn.text = LangMgr.GetTextFormat("{0}级解锁", nextLevelCfg.Level);
                mPlantList[i].BtnAdd.gameObject.SetActive(true);
                continue;
            }
            // An open slot with no grid entry is empty; InitEmpty enables its drop target so seeds
            // can be dragged onto it.
            if (!gridDic.ContainsKey(i))
            {
                mPlantList[i].InitEmpty(plantType);
                continue;
            }
            FoodPlantGrid gridItem = gridDic[i];
            CFoodSeed seedItem = CFoodSeed.Fetcher.GetCFoodSeedNoCopy(gridItem.SeedIdx);
            var plant = mPlantList[i];
            mHarvestCount[i] = gridItem.HarvestNum;
            mPlantList[i].InitItem(gridItem, seedItem, plantType);
            // Growing slots get a finish time for FreshTime to count down. Harvestable slots are
            // painted directly here with the reap images, because FreshTime skips slots whose
            // finish time is 0.
            if (!gridItem.CanHarvest())
            {
                mFinishTime[i] = gridItem.GetNextHarvestTime();
                plant.BtnHarvest.gameObject.SetActive(false);
                plant.IconHarvest0.gameObject.SetActive(false);
            }
            else
            {
                plant.IconHarvest0.gameObject.SetActive(true);
                var aniSprite = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(seedItem.ReapEffect);
                plant.IconHarvest0.overrideSprite = aniSprite;
                plant.IconHarvest1.overrideSprite = aniSprite;
                var imageSprite = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(seedItem.ReapImage);
                plant.IconPlant0.overrideSprite = imageSprite;
                plant.IconPlant1.overrideSprite = imageSprite;
                plant.IconPlant0.gameObject.SetActive(true);
                plant.BtnHarvest.gameObject.SetActive(true);
                plant.TextTime.text = LangMgr.GetText("可收获");
            }

            // Copies the loop variable so each click and harvest callback keeps its own slot
            // index.
            int tempIndex = i;
            mPlantList[i].Land.SetOnClick(() => BtnEvt_ClickPlantItem(tempIndex));

            plant.BtnHarvest.SetOnAduioClick(() => BtnEvt_HarvestPlant(mCurPlantType, tempIndex));
        }

        FreshTime();
        InitSeeds(plantType, needReset);
    }

    private void BtnEvt_ClickPlantItem(int index)
    {
        if (mCurPlantItem == index)
        {
            CancelSelectPlant();
            return;
        }
        mCurPlantItem = index;

        //按钮状态
        mViewObj.BtnDelete.image.color = Color.white;
        mViewObj.BtnUpSpeed.image.color = Color.white;
        mViewObj.BtnDelete.enabled = true;
        mViewObj.BtnUpSpeed.enabled = true;

        //高亮
        mViewObj.HighLight.gameObject.SetActive(true);
        mViewObj.HighLight.localPosition = mPlantList[index].Trans.GetRelativeLocalPos(mViewObj.HighLight);

        // While a field is selected, a click that the area-click helper reports as false (outside
        // the AreaClick children) cancels the selection.
        AreaClick.RegistAreaClick(this, isClick =>
        {
            if (!isClick)
            {
                CancelSelectPlant();
            }
        }, mViewObj.AreaClick.GetComponentsInChildren<RectTransform>());

        mViewObj.BtnUpSpeed.SetOnAduioClick(() =>
        {
            UpSpeedHarvest(mCurPlantType, index);
        });
        mViewObj.BtnDelete.SetOnAduioClick(() =>
        {
            DeltePlant(mCurPlantType, index);
        });
    }

    private void CancelSelectPlant()
    {
        mCurPlantItem = -1;
        mViewObj.HighLight.gameObject.SetActive(false);
        RemoveRegistAreaClick();

        // Sets the same grey on both buttons to show they cannot be used.
        var color = new UnityEngine.Color(0.5137255f, 0.5137255f, 0.5137255f);
        mViewObj.BtnDelete.image.color = color;
        mViewObj.BtnUpSpeed.image.color = color;
        mViewObj.BtnDelete.enabled = false;
        mViewObj.BtnUpSpeed.enabled = false;
    }

    private void DeltePlant(CFoodSeed.PlantEnum type, int pos)
    {
        System.Action okCb = () =>
        {
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FoodPlantDelete(mCurPlantType, pos), true);
        };
        SetAreaClickActive(false);
        UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetText("是否铲除作物？"), okCb, () => SetAreaClickActive(true));
    }

    private void BtnEvt_HarvestPlant(CFoodSeed.PlantEnum type, int pos)
    {
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FoodPlantHarvest(mCurPlantType, pos, false), true);
    }

    /// <summary>
    /// 花费钻石提前完成收获
    /// </summary>
    private void UpSpeedHarvest(CFoodSeed.PlantEnum type, int pos)
    {
        FoodPlantItem plantItem = mFoodPlantDic[type];
        Dictionary<int, FoodPlantGrid> gridDic = plantItem.GridDic;
        if (!gridDic.TryGetValue(pos, out var grid))
        {
            return;
        }
        CFoodSeed seedCfg = CFoodSeed.Fetcher.GetCFoodSeedNoCopy(grid.SeedIdx);
        int useDiamond = grid.CalcUseDiamond(seedCfg);
        System.Action okCb = () =>
        {
            // The diamond check runs at confirm time. When the balance is too low and the status
            // box is shown, the request is not sent.
            if (PlayerPrefsBridge.Instance.PlayerData.Diamond < useDiamond && UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.GLOBAL_WARN_CODE_ZHUAN_SHI_BU_ZU, null)) return;
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FoodPlantHarvest(mCurPlantType, pos, true), true);
        };
        SetAreaClickActive(false);
        UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("是否花费{0}钻石提前收获？", useDiamond), okCb, () => SetAreaClickActive(true));
    }

    private void OnDrop(GameObject go, int itemIndex)
    {
        if (itemIndex >= 0 && mCurDragSeedIndex >= 0)
        {
            DragPlantSeed(mCurDragSeedIndex, itemIndex);
            mCurDragSeedIndex = -1;
            mDragItem.EndDrag();
            mViewObj.HighLight.gameObject.SetActive(false);
        }
    }

    private void OnAttach(GameObject go)
    {
        if (go == null)
        {
            mViewObj.HighLight.gameObject.SetActive(false);
        }
        else
        {
            mViewObj.HighLight.localPosition = go.transform.GetRelativeLocalPos(mViewObj.HighLight);
            mViewObj.HighLight.gameObject.SetActive(true);
        }
    }

    private void SelectItem(SeedObj item)
    {
        mViewObj.Selected.gameObject.SetActive(true);
        mViewObj.Selected.transform.SetParent(item.View.transform);
        mViewObj.Selected.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    private void InitSeeds(CFoodSeed.PlantEnum type, bool needReset = true)
    {
        mSeedList = PlayerPrefsBridge.Instance.GetFoodSeedInfosByType(type, true);
        int xWeight = 0;
        int yWeight = 0;
        int costSeedNum = GameConstUtils.num_plant_cost_seed;
        // Seeds the player has too few of to plant get 10000 added to their weight, so they sort
        // after the plantable ones (as long as Sort stays below 10000). For example, with a plant
        // cost of 5, a seed with 3 in stock and Sort 2 weighs 10002 and comes after a seed with 8
        // in stock and Sort 50, which weighs 50.
        mSeedList.SortStable((x, y) =>
        {
            xWeight = x.CurNum < costSeedNum ? 10000 : 0;
            xWeight += x.CFoodSeed.Sort;
            yWeight = y.CurNum < costSeedNum ? 10000 : 0;
            yWeight += y.CFoodSeed.Sort;
            return xWeight.CompareTo(yWeight);
        });
        // Ceiling division with a minimum of one page: 31 seeds give (31+14)/15 = 3 pages, and 0
        // seeds still give 1 page.
        maxPage = Mathf.Max(1, (mSeedList.Count + mItemNumOnePage - 1) / mItemNumOnePage);
        mViewObj.TextPage.text = string.Format("{0}/{1}", curPage, maxPage);
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;
        mViewObj.BtnL.SetOnAduioClick(() => BtnEvt_TurnPage(-1));
        mViewObj.BtnR.SetOnAduioClick(() => BtnEvt_TurnPage(1));
        // Keeps the current page in range if the list shrank, for example after the last seeds on
        // the final page were used.
        curPage = Mathf.Min(curPage, maxPage);
        FreshItem(curPage, needReset);
    }

    private void FreshItem(int page, bool needReset)
    {
        mSeedObjList = TAppUtility.Instance.AddViewInstantiate(mSeedObjList, mViewObj.Part_InvenItem, mViewObj.RootItem, mItemNumOnePage);

        int costSeedNum = GameConstUtils.num_plant_cost_seed;
        for (int i = 0; i < mSeedObjList.Count; ++i)
        {
            SeedObj objItem = mSeedObjList[i];
            // Turns a cell index into a list index: on page 2, cell 3 is mSeedList[15 + 3] =
            // mSeedList[18]. Cells past the end of the list show as empty.
            int seedIndex = (page - 1) * mItemNumOnePage + i;
            if (seedIndex > mSeedList.Count - 1)
            {
                objItem.InitEmpty();
                continue;
            }
            FoodSeedInfo seedInfo = mSeedList[seedIndex];
            if (seedInfo != null)
            {
                objItem.InitItem(seedInfo, costSeedNum);
                int itemIndex = i;
                objItem.BtnFrame.SetOnClick(() => BtnEvt_SelectSeed(seedInfo, itemIndex));
                if (seedInfo.CurNum >= costSeedNum)
                {
                    var seedIcon = UIRootMgr.Instance.FoodSeedAtlas.GetSprite(seedInfo.CFoodSeed.Icon);
                    // Each handler captures seedIndex and itemIndex per cell, so the double-click
                    // and drag callbacks refer to the seed shown when the page was drawn.
                    objItem.BtnFrame.SetOnDoubleClick(()=>
                    {
                        mDragItem.Init(seedIcon);
                        BtnEvt_DoubleClickItem(seedIndex, itemIndex);
                    });
                    objItem.BtnFrame.SetOnDragItem(() =>
                    {
                        // Records the dragged seed so OnDrop knows what to plant; the second
                        // callback runs when the drag ends without a drop on a slot.
                        mCurDragSeedIndex = seedIndex;
                        mDragItem.BeginDrag(objItem.View.transform, WinName.Window_FoodPlant);
                        mDragItem.Init(seedIcon);
                    }, ()=>
                    {
                        mDragItem.EndDrag();
                        mCurDragSeedIndex = -1;
                        mViewObj.HighLight.gameObject.SetActive(false);
                    });
                }
                else
                {
                    // Clears handlers left over from an earlier use of this pooled cell.
                    objItem.BtnFrame.SetOnDoubleClick(null);
                    objItem.BtnFrame.SetOnDragItem(null, null);
                }
            }
        }
        // Counts the real seeds on this page. On page 3 of 31 seeds it is min(15, 31 - 30) = 1;
        // with an empty list it is 0, and the selection and its text are cleared.
        int itemCount = Mathf.Min(mItemNumOnePage, mSeedList.Count - (page - 1) * mItemNumOnePage);
        if (itemCount > 0)
        {
            if (needReset)
            {
                FoodSeedInfo seedInfo = mSeedList[(page - 1) * mItemNumOnePage];
                BtnEvt_SelectSeed(seedInfo, 0);
            }
            else
            {
                // Keeps the selected cell number but clamps it to the last real cell on the page.
                mCurSelectIndex = Mathf.Min(itemCount - 1, mCurSelectIndex);
                int seedIndex = (page - 1) * mItemNumOnePage + mCurSelectIndex;
                if (seedIndex < mSeedList.Count)
                {
                    FoodSeedInfo seedInfo = mSeedList[seedIndex];
                    BtnEvt_SelectSeed(seedInfo, mCurSelectIndex);
                }
            }
        }
        else
        {
            mViewObj.Selected.gameObject.SetActive(false);
            mViewObj.TextSelectName.text = string.Empty;
            mViewObj.TextSelectDesc.text = string.Empty;
        }
    }

    private void BtnEvt_SelectSeed(FoodSeedInfo seedInfo, int itemIndex)
    {
        mCurSelectIndex = itemIndex;
        mViewObj.TextSelectName.text = seedInfo.CFoodSeed.Name;
        mViewObj.TextSelectDesc.text = seedInfo.CFoodSeed.Desc;
        if (itemIndex < mSeedObjList.Count)
        {
            SelectItem(mSeedObjList[itemIndex]);
        }
    }

    /// <summary>
    /// 拖拽种子
    /// </summary>
    private void DragPlantSeed(int seedItemIndex, int plantIndex)
    {
        WhenPlantSeedAdd();
        UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("是否播种到{0}号位", plantIndex + 1),
            () =>
            {
                int seedIndex = mSeedList[seedItemIndex].CFoodSeed.Idx;
                // Registers the drag-specific reply handler just before sending, so the planting
                // reply refreshes without the double-click animation.
                GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.FoodPlantStart, S2C_FoodPlantDrag);
                GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FoodPlantStart(mCurPlantType, plantIndex, seedIndex), true);
            }
        );
    }

    private void WhenPlantSeedAdd()
    {
        if (!Window_Guide.IsStepFinished((int)GuideStepNum._22))//播种
        {
            Window_Guide.FinishGuideByOut((int)GuideStepNum._22, FreshGuide);
        }
    }
    /// <summary>
    /// 双击种子
    /// </summary>
    private void BtnEvt_DoubleClickItem(int seedItemIndex, int seedObjIndex)
    {
        int emptyPos = GetNextEmptyPlantPos();
        if (emptyPos < 0 || emptyPos >= mPlantList.Count) return;

        WhenPlantSeedAdd();

        UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("是否播种到{0}号位", emptyPos + 1),
            () =>
            {
                CallBack_DoubleClick(emptyPos, seedItemIndex, seedObjIndex);
            }
        );
    }

    private void CallBack_DoubleClick(int pos, int seedItemIndex, int seedObjIndex)
    {
        mCurEmptyPlantPos = pos;
        mCurSeedObjIndex = seedObjIndex;
        int seedIndex = mSeedList[seedItemIndex].CFoodSeed.Idx;
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.FoodPlantStart, S2C_FoodPlantClick);
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FoodPlantStart(mCurPlantType, pos, seedIndex), true);
    }

    /// <summary>
    /// 播种成功
    /// </summary>
    private void S2C_FoodPlantDrag(BinaryReader ios)
    {
        S2C_FoodPlantStart msg = MessageBridge.Instance.GetPacket_S2C<S2C_FoodPlantStart>(SymmetricEnum.FoodPlantStart, ios);

        var achievePack = PlayerPrefsBridge.Instance.AchieveAccessor;
        achievePack.CheckAchieveFinish(CAchievement.ConEnum.FoodPlant, 0, () => achievePack.Plant = msg.AchievePlantNum);

        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.FoodPlantStart, null);
        UIRootMgr.Instance.IsLoading = false;
        InitPlantInfo(mCurPlantType, false);
    }

    private void S2C_FoodPlantClick(BinaryReader ios)
    {
        S2C_FoodPlantStart msg = MessageBridge.Instance.GetPacket_S2C<S2C_FoodPlantStart>(SymmetricEnum.FoodPlantStart, ios);

        var achievePack = PlayerPrefsBridge.Instance.AchieveAccessor;
        achievePack.CheckAchieveFinish(CAchievement.ConEnum.FoodPlant, 0, () => achievePack.Plant = msg.AchievePlantNum);

        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.FoodPlantStart, null);
        UIRootMgr.Instance.IsLoading = false;
        PlantAni(mCurEmptyPlantPos, mCurSeedObjIndex);
    }
    private void PlantAni(int emptyPlantPos, int seedObjIndex)
    {
        if(this.mDragItem.IsMoving)
        {
            return;
        }
        var targetPlant = mPlantList[emptyPlantPos];
        var seedObj = mSeedObjList[seedObjIndex];
        // Moves the drag icon from the seed cell to the slot over 0.4 seconds, then redraws the
        // land with needReset false so the selected cell is kept.
        this.mDragItem.SetMoveAni(seedObj.View.transform, targetPlant.Trans, 0.4f, () =>
        {
            //播种后刷新
            InitPlantInfo(mCurPlantType, false);
        });
    }
    private void S2C_FoodPlantDelete(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        InitPlantInfo(mCurPlantType, false);
        CancelSelectPlant();
    }

    private void S2C_FoodPlantHarvest(BinaryReader ios)
    {
        S2C_FoodPlantHarvest msg = MessageBridge.Instance.GetPacket_S2C<S2C_FoodPlantHarvest>(SymmetricEnum.FoodPlantHarvest, ios);
        UIRootMgr.Instance.IsLoading = false;
        InitPlantInfo(mCurPlantType, false);
        CancelSelectPlant();
        LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(msg.Drops);
    }

    private void S2C_FoodPlantUnlock(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        InitPlantInfo(mCurPlantType, false);
    }

    private int GetNextEmptyPlantPos()
    {
        for (int i = 0; i < mPlantList.Count; ++i)
        {
            if (i < mPlantList.Count && mPlantList[i].Seed == null && !mPlantList[i].IsLock)
            {
                return i;
            }
        }
        return -1;
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        mCurPlantItem = -1;
        base.CloseWindow(actionType);
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    private void FreshTime()
    {
        if (mPlantList == null || mPlantList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < mFinishTime.Length; ++i)
        {
            if (mFinishTime[i] > 0 && i < mPlantList.Count)
            {
                int state = 0;
                // Remaining time uses the same clock as the finish times read from the grid data.
                mOffsetTime = mFinishTime[i] - AppTimer.CurTimeStampMsSecond;
                if (mOffsetTime <= 0)
                {
                    mFinishTime[i] = 0;
                    mOffsetTime = 0;
                    state = 3;
                }
                else
                {
                    mPlantList[i].TextTime.text = TUtility.TimeSecondsToDayStr_LCD(mOffsetTime.ToInt_1000());
                    if(mHarvestCount[i] > 0)
                    {
                        state = 2;
                    }
                    else
                    {
                        var cfg = mPlantList[i].Seed;
                        if (cfg != null)
                        {
                            // The planting moment is the finish time minus the seed's GrowTime.
                            // For example, finish 100000 with GrowTime 60000 means planting at
                            // 40000; at time 70000, 30000 has passed, which shows the mature image
                            // once it reaches time_plant_grow.
                            if (AppTimer.CurTimeStampMsSecond - (mFinishTime[i] - cfg.GrowTime) >= GameConstUtils.time_plant_grow)
                            {
                                state = 2;
                            }
                            else
                            {
                                state = 1;
                            }
                        }
                    }
                }
                FreshPlantState(i, state);
            }
        }
    }

    private void FreshPlantState(int pos, int state)
    {
        if (mPlantList[pos].State != state)
        {
            mPlantList[pos].State = state;
            var cfg = mPlantList[pos].Seed;
            if (cfg != null)
            {
                Sprite img = null;
                if (state == 3)
                {
                    img = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(cfg.ReapImage);
                    Sprite aniSprite = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(cfg.ReapEffect);
                    mPlantList[pos].IconHarvest0.overrideSprite = aniSprite;
                    mPlantList[pos].IconHarvest1.overrideSprite = aniSprite;
                    mPlantList[pos].IconHarvest0.gameObject.SetActive(true);
                    mPlantList[pos].BtnHarvest.gameObject.SetActive(true);
                    mPlantList[pos].TextTime.text = LangMgr.GetText("可收获");
                    // If the selected field becomes harvestable, the selection is dropped so
                    // speed-up and delete no longer target it.
                    if (pos == mCurPlantItem)
                    {
                        CancelSelectPlant();
                    }
                }
                else
                {
                    if (state == 1)
                    {
                        img = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(cfg.GrowImage);
                    }
                    else if (state == 2)
                    {
                        img = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(cfg.MatureImage);
                    }
                    mPlantList[pos].IconHarvest0.gameObject.SetActive(false);
                    mPlantList[pos].BtnHarvest.gameObject.SetActive(false);
                }
                // For a state other than 1, 2 or 3, img stays null and the override is cleared.
                mPlantList[pos].IconPlant0.overrideSprite = img;
                mPlantList[pos].IconPlant1.overrideSprite = img;
                mPlantList[pos].IconPlant0.gameObject.SetActive(true);
            }
        }
    }

    private void Update()
    {
        // Checks the timers every 30 frames instead of every frame.
        if (Time.frameCount % 30 == 0)
        {
            FreshTime();
        }
    }

    private void BtnEvt_TurnPage(int num)
    {
        curPage += num;
        curPage = Mathf.Clamp(curPage, 1, maxPage);
        mViewObj.BtnL.enabled = curPage > 1;
        mViewObj.BtnR.enabled = curPage < maxPage;
        mViewObj.TextPage.text = string.Format("{0}/{1}", curPage, maxPage);
        FreshItem(curPage, true);
    }

    private void InitSwitchLand()
    {
        mViewObj.BtnPlant0.TextDisable.text = LangMgr.GetText("旱地");
        mViewObj.BtnPlant0.TextEnable.text = LangMgr.GetText("旱地");
        mViewObj.BtnPlant1.TextDisable.text = LangMgr.GetText("水池");
        mViewObj.BtnPlant1.TextEnable.text = LangMgr.GetText("水池");
        mViewObj.BtnPlant2.TextDisable.text = LangMgr.GetText("湿地");
        mViewObj.BtnPlant2.TextEnable.text = LangMgr.GetText("湿地");

        mViewObj.BtnPlant0.SetOnAduioClick(() => BtnEvt_SwitchLand(CFoodSeed.PlantEnum.YingTu));
        mViewObj.BtnPlant1.SetOnAduioClick(() => BtnEvt_SwitchLand(CFoodSeed.PlantEnum.ShuiChi));
        mViewObj.BtnPlant2.SetOnAduioClick(() => BtnEvt_SwitchLand(CFoodSeed.PlantEnum.ShiDi));

        BtnEvt_SwitchLand(CFoodSeed.PlantEnum.YingTu);
    }

    public override void FreshBadge()
    {
        base.FreshBadge();

        BadgeTips.SetBadgeViewFalse(mViewObj.BtnPlant0.Enable.transform);
        if (PlayerPrefsBridge.Instance.FoodProduceAccessor.IsPlantCanHarvest(CFoodSeed.PlantEnum.YingTu))
        {
            BadgeTips.SetBadgeView(mViewObj.BtnPlant0.Enable.transform, 83, 12);
        }

        BadgeTips.SetBadgeViewFalse(mViewObj.BtnPlant1.Enable.transform);
        if (PlayerPrefsBridge.Instance.FoodProduceAccessor.IsPlantCanHarvest(CFoodSeed.PlantEnum.ShuiChi))
        {
            BadgeTips.SetBadgeView(mViewObj.BtnPlant1.Enable.transform, 83, 12);
        }

        BadgeTips.SetBadgeViewFalse(mViewObj.BtnPlant2.Enable.transform);
        if (PlayerPrefsBridge.Instance.FoodProduceAccessor.IsPlantCanHarvest(CFoodSeed.PlantEnum.ShiDi))
        {
            BadgeTips.SetBadgeView(mViewObj.BtnPlant2.Enable.transform, 83, 12);
        }

    }

    private void BtnEvt_SwitchLand(CFoodSeed.PlantEnum type)
    {
        curPage = 1;
        mCurPlantType = type;
        mViewObj.SelectTabBtn(type);
        InitPlantInfo(mCurPlantType, true);
        FreshBadge();
    }

    /// <summary>
    /// Wraps one plant slot's widgets, together with the seed planted there, its lock flag and its
    /// last painted growth state for FreshPlantState.
    /// </summary>
    public class PlantObj
    {
        public TriggerButton TriggerButton;

        public Button Land;
        public Image IconPlant0;
        public Image IconPlant1;
        public Image IconHarvest0;
        public Image IconHarvest1;
        public Button BtnHarvest;

        public TextButton BtnAdd;
        public GameObject Process;
        public Text TextNum;
        public Text TextTime;

        public CFoodSeed Seed;
        public bool IsLock;
        public Transform Trans;

        public int State = 0;

        public PlantObj(UIViewBase view)
        {
            this.TriggerButton = view.GetComponent<TriggerButton>();
            Trans = view.transform;
            Land = view.GetCommon<Button>("Land");
            IconPlant0 = view.GetCommon<Image>("IconPlant0");
            IconPlant1 = view.GetCommon<Image>("IconPlant1");
            IconHarvest0 = view.GetCommon<Image>("IconHarvest0");
            IconHarvest1 = view.GetCommon<Image>("IconHarvest1");
            BtnAdd = view.GetCommon<TextButton>("BtnAdd");
            Process = view.GetCommon<GameObject>("Process");
            TextNum = view.GetCommon<Text>("TextNum");
            TextTime = view.GetCommon<Text>("TextTime");
            BtnHarvest = view.GetCommon<Button>("BtnHarvest");
            Trans = view.transform;
        }
        public void InitItem(FoodPlantGrid grid, CFoodSeed seed, CFoodSeed.PlantEnum type)
        {
            this.TriggerButton.enabled = false;
            Land.image.sprite = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(CFoodSeed.GetPlantPicName(type));
            Process.gameObject.SetActive(true);
            BtnAdd.gameObject.SetActive(false);
            TextNum.text = LangMgr.GetTextFormat("{0}/{1}", grid.HarvestNum, seed.MatureNumber);
            Seed = seed;
            IsLock = false;
            Land.enabled = true;

            State = 0;
        }

        public void InitEmpty(CFoodSeed.PlantEnum type)
        {
            this.TriggerButton.enabled = true;
            Land.image.sprite = UIRootMgr.Instance.FoodPlantAtlas.GetSprite(CFoodSeed.GetPlantPicName(type));
            IconPlant0.gameObject.SetActive(false);
            IconHarvest0.gameObject.SetActive(false);
            Process.gameObject.SetActive(false);
            BtnAdd.gameObject.SetActive(false);
            BtnHarvest.gameObject.SetActive(false);
            Seed = null;
            IsLock = false;

            Land.enabled = false;

            State = 0;
        }

        public void InitLock(int index)
        {
            this.TriggerButton.enabled = false;
            Land.image.sprite = UIRootMgr.Instance.FoodPlantAtlas.GetSprite("bg_zhongzhi_tudi_0");
            IconPlant0.gameObject.SetActive(false);
            IconHarvest0.gameObject.SetActive(false);
            Process.gameObject.SetActive(false);
            BtnAdd.gameObject.SetActive(true);
            BtnHarvest.gameObject.SetActive(false);
            Seed = null;
            IsLock = true;

            Land.enabled = false;

            State = 0;
        }
    }

    /// <summary>
    /// One pooled cell of the seed list, filled from a FoodSeedInfo or shown as empty.
    /// </summary>
    public class SeedObj : SmallViewObj
    {
        public TriggerButton BtnFrame;
        public Image IconItem;
        public Text TextNum;
        public GameObject Empty;
        public GameObject Lock;
        public SeedObj()
        { }

        public override void Init(UIViewBase view)
        {
            // Pooled cells may be initialized again by the pool; this guard keeps the widget
            // lookup to a single time.
            if (View != null) return;
            base.Init(view);
            BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
            IconItem = view.GetCommon<Image>("IconItem");
            TextNum = view.GetCommon<Text>("TextNum");
            Empty = view.GetCommon<GameObject>("Empty");
            Lock = view.GetCommon<GameObject>("Lock");
        }

        public void InitEmpty()
        {
            BtnFrame.SetOnDoubleClick(null);
            BtnFrame.SetOnDragItem(null, null);
            BtnFrame.gameObject.SetActive(false);
            Empty.SetActive(true);
            Lock.SetActive(false);
        }

        public void InitItem(FoodSeedInfo seedInfo, int costNum)
        {
            BtnFrame.gameObject.SetActive(true);
            Empty.SetActive(false);
            IconItem.sprite = UIRootMgr.Instance.FoodSeedAtlas.GetSprite(seedInfo.CFoodSeed.Icon);
            TextNum.text = seedInfo.CurNum.ToString();
            TextNum.color = seedInfo.CurNum >= costNum ? Color.white : Color.red;
            Lock.SetActive(seedInfo.CurNum < costNum);
            BtnFrame.BtnImage.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CFoodFruit.GetFrameByQuality(seedInfo.CFoodSeed.Quality));
        }
    }

/// <summary>
/// Looks up every widget of the window by name once; the three land tabs are also collected in
/// TextBtnList for tab selection.
/// </summary>
public class ViewObj
    {
        public GameObject Part_InvenItem;
        public GameObject Part_ItemPlant;
        public TextureButton BtnPlant0;
        public TextureButton BtnPlant1;
        public TextureButton BtnPlant2;
        public Transform RootItem;
        public Text TextPage;
        public Button BtnL;
        public Button BtnR;
        public Transform Selected;
        public Button BtnBack;
        public GameObject DragItem;
        public Transform HighLight;
        public Text TextSelectDesc;
        public Text TextSelectName;
        public Text TextPlantLevel;
        public NumProgressBar PlantExpScroll;
        public Button BtnUpSpeed;
        public Button BtnDelete;
        public Image BgGround;
        public UIViewBase Part_ItemFoodPlant0;
        public UIViewBase Part_ItemFoodPlant1;
        public UIViewBase Part_ItemFoodPlant2;
        public UIViewBase Part_ItemFoodPlant3;
        public RectTransform AreaClick;
        public Image BgFenceHor;
        public Image BgFenceVer;
        public List<TextureButton> TextBtnList = new List<TextureButton>();
        public ViewObj(UIViewBase view)
        {
            Part_InvenItem = view.GetCommon<GameObject>("Part_InvenItem");
            Part_ItemPlant = view.GetCommon<GameObject>("Part_ItemPlant");
            BtnPlant0 = view.GetCommon<TextureButton>("BtnPlant0");
            BtnPlant1 = view.GetCommon<TextureButton>("BtnPlant1");
            BtnPlant2 = view.GetCommon<TextureButton>("BtnPlant2");
            TextBtnList = new List<TextureButton>();
            TextBtnList.Add(BtnPlant0);
            TextBtnList.Add(BtnPlant1);
            TextBtnList.Add(BtnPlant2);
            RootItem = view.GetCommon<Transform>("RootItem");
            TextPage = view.GetCommon<Text>("TextPage");
            BtnL = view.GetCommon<Button>("BtnL");
            BtnR = view.GetCommon<Button>("BtnR");
            Selected = view.GetCommon<Transform>("Selected");
            BtnBack = view.GetCommon<Button>("BtnBack");
            DragItem = view.GetCommon<GameObject>("DragItem");
            HighLight = view.GetCommon<Transform>("HighLight");
            TextSelectName = view.GetCommon<Text>("TextSelectName");
            TextSelectDesc = view.GetCommon<Text>("TextSelectDesc");
            TextPlantLevel = view.GetCommon<Text>("TextPlantLevel");
            PlantExpScroll = view.GetCommon<NumProgressBar>("PlantExpScroll");
            BtnUpSpeed = view.GetCommon<Button>("BtnUpSpeed");
            BtnDelete = view.GetCommon<Button>("BtnDelete");
            BgGround = view.GetCommon<Image>("BgGround");
            AreaClick = view.GetCommon<RectTransform>("AreaClick");
            Part_ItemFoodPlant0 = view.GetCommon<UIViewBase>("Part_ItemFoodPlant0");
            Part_ItemFoodPlant1 = view.GetCommon<UIViewBase>("Part_ItemFoodPlant1");
            Part_ItemFoodPlant2 = view.GetCommon<UIViewBase>("Part_ItemFoodPlant2");
            Part_ItemFoodPlant3 = view.GetCommon<UIViewBase>("Part_ItemFoodPlant3");
            BgFenceHor = view.GetCommon<Image>("BgFenceHor");
            BgFenceVer = view.GetCommon<Image>("BgFenceVer");
        }
        public void SelectTabBtn(CFoodSeed.PlantEnum child)
        {
            // The tab index is the enum value minus one, so a land type with value 1 selects the
            // first tab button.
            TAppUtility.Instance.SelectTabBtn(TextBtnList, (int)child - 1);
        }
    }
}
