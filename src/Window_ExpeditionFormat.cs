/*
 * Drives an expedition lineup screen where heroes from the inventory panel below are placed into a
 * fixed number of slots, by dragging or by double-clicking, and the lineup is then sent to the
 * server. The shared state is mEquipHeroDic, which maps a slot index to an inventory position.
 * Each change goes through EquipHero or BtnEvt_UnloadHero, and then FreshEquipHeros redraws the
 * slots, recounts career conditions and the reward rate, and disables seated heroes in the
 * inventory. OpenWindow builds the views once, then Init wires the slots, the inventory and the
 * buttons, in an order that needs the inventory panel to exist before the first refresh.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class Window_ExpeditionFormat : WindowBase
{
    
    /// <summary>
    /// Built on the first OpenWindow call and reused on later opens.
    /// </summary>
    private ViewObj mViewObj;

    private Panel_HeroInventory mHeroInventory;
    private DragCursorItem mDragItem;

    /// <summary>
    /// One view per lineup slot, in slot order; a slot's list index is the key used in
    /// mEquipHeroDic.
    /// </summary>
    private List<HeroObj> mEquipHeroList = new List<HeroObj>();

    /// <summary>
    /// Inventory position of the hero being dragged, or -1 when no drag is in progress; OnDrop only
    /// acts while it is not negative.
    /// </summary>
    private int mCurDragHeroPos = -1;
    /// <summary>
    /// Slot index to hero inventory position; a slot with no key is empty, so Count is the number
    /// of seated heroes.
    /// </summary>
    private Dictionary<int, int> mEquipHeroDic = new Dictionary<int, int>();





    /// <summary>
    /// Views and the drag cursor component are created only on the first open, but Init runs on
    /// every open, so each open starts with an empty lineup.
    /// </summary>
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);

            if (mDragItem == null)
            {
                mDragItem = mViewObj.DragItem.CheckAddComponent<DragCursorItem>();
                mDragItem.Init();
            }
        }
        OpenWin();
        Init();
    }
    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText("远征");
        mViewObj.BtnStartExpedition.TextBtn.text = LangMgr.GetText("开始远征");
    }

    /// <summary>
    /// Replacing the dictionary clears any lineup left from an earlier open.
    /// </summary>
    private void InitEquipHeros()
    {
        mEquipHeroDic = new Dictionary<int, int>();

        int count = GameConstUtils.num_max_expedition_hero;
        if(mEquipHeroList == null)
        {
            mEquipHeroList = new List<HeroObj>();
        }
        // Passes the existing list and the maximum slot count to AddViewInstantiate and keeps the
        // list it returns.
        mEquipHeroList = TAppUtility.Instance.AddViewInstantiate<HeroObj>(mEquipHeroList, mViewObj.Part_HeroGroupItem, mViewObj.RootItem, count);

        for (int heroIndex = 0; heroIndex < mEquipHeroList.Count; heroIndex++)
        {
            // A C# for loop shares one variable across iterations, so the index is copied here;
            // without the copy every drop handler would see the final loop value.
            int dropIndex = heroIndex;
            mEquipHeroList[heroIndex].BtnFrame.SetOnDropItem((go, itemIndex) => { OnDrop(go, itemIndex); }, dropIndex, (go, itemIndex) => { OnAttach(go); });
        }
    }
    /// <summary>
    /// Rebuilds every slot from mEquipHeroDic, counting seated heroes per career type along the
    /// way, then uses those counts for the condition text and the reward rate.
    /// </summary>
    private void FreshEquipHeros()
    {
        Dictionary<int, int> typeDic = new Dictionary<int, int>();
        for (int i = 0; i < mEquipHeroList.Count; i++)
        {
            HeroObj heroItemObj = mEquipHeroList[i];

            if (mEquipHeroDic.ContainsKey(i))
            {
                HeroItem hero = null;
                int heroPos = mEquipHeroDic[i];
                if (heroPos >= 0)
                {
                    // A negative stored position is treated like a missing hero, and the slot is
                    // shown empty.
                    hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(heroPos);
                }

                if (hero != null)
                {
                    CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species, hero.GetCurCareer());
                    heroItemObj.InitItem(hero, book, heroPos);

                    CCareer career = CCareer.Fetcher.GetCCareerByNoCopy(hero.GetCurCareer());
                    if(career != null)
                    {
                        int type = career.Type;
                        if(typeDic.ContainsKey(type))
                        {
                            typeDic[type]++;
                        }
                        else
                        {
                            typeDic.Add(type, 1);
                        }
                    }

                    int itemIndex = i;
                    // Only filled slots get a click handler, and clicking one unloads it.
                    heroItemObj.BtnFrame.SetOnClick(() => { BtnEvt_UnloadHero(itemIndex); });
                }
                else
                {
                    heroItemObj.InitNull();
                }
            }
            else
            {
                heroItemObj.InitNull();
            }
        }

        List<int> conditionList = PlayerPrefsBridge.Instance.ExpeditionAccessor.AdditionCareerList;
        // Element 1 of this array is the number of heroes of one career type needed to meet a
        // condition.
        int heroCountCondition = GameConstUtils.array_expedition_format_condition[1];
        int realityedCount = 0;

        StringBuilder allCondition = new StringBuilder();
        string conditionStr = string.Empty;
        foreach (int conditionType in conditionList)
        {
            conditionStr = LangMgr.GetTextFormat("上阵 {0}", CCareer.GetCareerNameByType(conditionType));
            if (typeDic.ContainsKey(conditionType) && typeDic[conditionType] >= heroCountCondition)
            {
                realityedCount += 1;
                // Met conditions are inserted at the front and unmet ones appended, so all met
                // lines are listed above the grey unmet lines.
                allCondition.Insert(0, LangMgr.GetTextFormat("{0}×{1}（已达成）\r\n", conditionStr, heroCountCondition));
            }
            else
            {
                allCondition.AppendFormat("<color=#606060FF>{0}×{1}</color>（未达成）\r\n", conditionStr, heroCountCondition);
            }
        }
        mViewObj.TextCondition.text = allCondition.ToString();

        // The number of met conditions indexes the reward table; for example, with three
        // conditions of which two are met, realityedCount is 2 and element 2 is shown.
        int percent = GameConstUtils.array_expedition_addtion[realityedCount];
        mViewObj.TextAddition.text = LangMgr.GetTextFormat("奖励倍率：{0}%",percent.ToFloat_100());

        // Runs last so the inventory greys out exactly the heroes now in mEquipHeroDic.
        SetHeroInventoryDisable();
    }

    private void BtnEvt_UnloadHero(int itemIndex)
    {
        // Unloading removes the key, so the slot no longer counts toward mEquipHeroDic.Count
        // and is shown as empty.
        mEquipHeroDic.Remove(itemIndex);
        FreshEquipHeros();
    }

    private void OnDrop(GameObject go, int itemIndex)
    {
        // Ignores drops that arrive with no drag in progress or on an invalid slot; resetting to
        // -1 keeps a second drop from seating the same hero again.
        if (itemIndex >= 0 && mCurDragHeroPos >= 0)
        {
            EquipHero(itemIndex, mCurDragHeroPos);
            mCurDragHeroPos = -1;
            mDragItem.EndDrag();
            mViewObj.HighLight.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// A null target hides the highlight; the drag end handler uses this to clear it.
    /// </summary>
    private void OnAttach(GameObject go)
    {
        if(go == null)
        {
            mViewObj.HighLight.gameObject.SetActive(false);
            return;
        }

        Transform hightParent = go.transform;
        // Moves the highlight onto the hovered slot by converting the slot's position into the
        // highlight's local space.
        mViewObj.HighLight.localPosition = hightParent.GetRelativeLocalPos(mViewObj.HighLight);
        mViewObj.HighLight.gameObject.SetActive(true);
    }

    /// <summary>
    /// Picks the first slot whose HeroPos is negative, which InitNull sets for empty slots, and
    /// returns its transform, or null with targetIndex -1 when every slot is filled.
    /// </summary>
    private Transform GetNextFrameTrans(out int targetIndex)
    {
        targetIndex = -1;
        for (int heroObjItemIndex = 0; heroObjItemIndex < mEquipHeroList.Count; heroObjItemIndex++)
        {
            if (mEquipHeroList[heroObjItemIndex].HeroPos < 0)
            {
                targetIndex = heroObjItemIndex;
                break;
            }
        }
        if (targetIndex == -1)
        {
            return null;
        }

        return mEquipHeroList[targetIndex].View.transform;
    }
    /// <summary>
    /// Overwrites whatever hero the slot held before, then redraws everything.
    /// </summary>
    private void EquipHero(int itemIndx, int dragHeroPos)
    {
        mEquipHeroDic[itemIndx] = dragHeroPos;
        FreshEquipHeros();
    }
    /// <summary>
    /// 设置下方英雄背包禁用
    /// </summary>
    private void SetHeroInventoryDisable()
    {
        // Every value goes into the disable list.
        List<int> disableList = new List<int>(mEquipHeroDic.Values);
        mHeroInventory.DisableHeroList = disableList;
        mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
    }

    #region 事件
    /// <summary>
    /// 按钮事件，双击英雄头像上阵，动效
    /// </summary>
    /// <param name="itemIndex"></param>
    private void BtnEvt_EquipHero(int heroPos, int itemIndex)
    {
        // While an earlier move animation is still running, a new double-click is ignored.
        if (mHeroInventory.DragHeroItem.IsMoving)
        {
            return;
        }

        // If there is no empty slot, the hero stays in the inventory and nothing animates.
        int targetIndex = 0;
        Transform nextFrameTrans = GetNextFrameTrans(out targetIndex);
        if (nextFrameTrans == null)
        {
            //没有目标位置
            return;
        }

        Panel_HeroInventory.HeroItemObj originHeroObj = mHeroInventory.HeroItemList[itemIndex];
        Transform trans = originHeroObj.View.transform;
        // Animates a copy of the inventory icon toward the free slot for 0.4 seconds, and the hero
        // is seated only when the animation calls back; targetIndex is captured as it was computed
        // here.
        mHeroInventory.DragHeroItem.SetMoveAni(trans, nextFrameTrans, 0.4f, () =>
        {
            EquipHero(targetIndex, heroPos);
        });
    }

    private void Init()
    {
        // The slots must exist before the inventory is set up, and the inventory panel must exist
        // before FreshEquipHeros, because the refresh writes its disable list.
        InitEquipHeros();

        InitInventory();

        FreshEquipHeros();

        mViewObj.BtnStartExpedition.SetOnAduioClick(BtnEvt_StartExpedition);
        mViewObj.BtnQA.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.Introduce.ShowIntroduce("desc_expedition");
        });
        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity, CloseUIEvent.CloseAll).OpenWindow();
        });

    }
    /// <summary>
    /// Opens the inventory panel with a copy of every developed hero.
    /// </summary>
    private void InitInventory()
    {
        InitHeroGroup();

        List<HeroItem> heroItemList = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
        
        mHeroInventory.OpenPanel(heroItemList);
    }
    private void InitHeroGroup()
    {
        // The sub-panel is added only once; the delegates below are set again on each Init.
        if (mHeroInventory == null)
        {
            mHeroInventory = AddSubPanel<Panel_HeroInventory>(mViewObj.Panel_HeroInventory, mViewObj.PanelInventory);
        }

        // A long press opens the hero's intro window; the second argument is passed as null.
        mHeroInventory.SetItemLongPressDel((heroPos) =>
        {
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                UIRootMgr.Instance.OpenWindow<Window_HeroIntro>(WinName.Window_HeroIntro).OpenWindow(heroItem);
            }
        }, null
        );
        // A double-click loads the hero's look into the shared drag item before BtnEvt_EquipHero
        // animates it toward a free slot.
        mHeroInventory.SetItemDoubleClickDel((itemIndex, heroPos) =>
        {
            HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (hero != null)
            {
                CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species, hero.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(hero, book);
                BtnEvt_EquipHero(heroPos, itemIndex);
            }
        });
        mHeroInventory.SetItemDragBeginDel((itemIndex, heroPos) =>
        {
            // The drag visual starts only for an index inside the item list, but the dragged
            // position is recorded either way.
            if (itemIndex < mHeroInventory.HeroItemList.Count)
            {
                mHeroInventory.DragHeroItem.BeginDrag(mHeroInventory.HeroItemList[itemIndex].View.transform, WinName.Window_ExpeditionFormat);
            }
            mCurDragHeroPos = heroPos;

            HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (hero != null)
            {
                CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species, hero.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(hero, book);
            }
        });
        // Ending a drag hides the cursor and the highlight and clears the dragged position, so a
        // late OnDrop does nothing.
        mHeroInventory.SetItemDragEndDel(() =>
        {
            mHeroInventory.DragHeroItem.EndDrag();
            OnAttach(null);
            mCurDragHeroPos = -1;
        });
    }

    #endregion
    private void BtnEvt_StartExpedition()
    {
        // The size check uses mEquipHeroDic.Count, which counts keys. Unloaded slots have no key,
        // so the count is the number of heroes seated now.
        if (mEquipHeroDic.Count < GameConstUtils.num_min_expedition_hero || mEquipHeroDic.Count > GameConstUtils.num_max_expedition_hero)
        {
            // A lineup outside the minimum to maximum hero range is rejected with a message and is
            // not sent.
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_ZHEN_RONG_REN_SHU_BU_ZU);
            return;
        }
        
        ExpeditionAccessor accessor = PlayerPrefsBridge.Instance.ExpeditionAccessor;
        // The response handler is registered before the request is sent. It reads the accessor
        // again to see the state after the response, and moves to the expedition window only if
        // the server has recorded heroes.
        RegisterNetCodeHandlerSym(SymmetricEnum.StartExpedition, (ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            accessor = PlayerPrefsBridge.Instance.ExpeditionAccessor;
            if(accessor.HeroDic.Count > 0)
            {
                UIRootMgr.Instance.OpenWindow<Window_Expedition>(WinName.Window_Expedition, CloseUIEvent.CloseAll).OpenWindow();
            }
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_StartExpedition(mEquipHeroDic));
    }

    #region
    /// <summary>
    /// Holds references to the window's child objects, each found by name through the view.
    /// </summary>
    public class ViewObj
    {
        public GameObject Part_HeroGroupItem;

        public TextureButton BtnTitle;
        public Text TextTitle_zhenRong;
        public Transform RootItem;
        public Transform HighLight;
        public GameObject DragItem;

        public Text TextAddition;
        public Text TextCondition;
        public TextButton BtnStartExpedition;
        public Transform PanelInventory;
        public Button BtnBack;
        public GameObject Panel_HeroInventory;
        public Button BtnQA;

        public ViewObj(UIViewBase view)
        {
            if (Part_HeroGroupItem != null)
            {
                return;
            }
            Part_HeroGroupItem = view.GetCommon<GameObject>("Part_HeroGroupItem");
            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            TextTitle_zhenRong = view.GetCommon<Text>("TextTitle_zhenRong");
            RootItem = view.GetCommon<Transform>("RootItem");
            HighLight = view.GetCommon<Transform>("HighLight");
            DragItem = view.GetCommon<GameObject>("DragItem");

            TextAddition = view.GetCommon<Text>("TextAddition");
            TextCondition = view.GetCommon<Text>("TextCondition");
            BtnStartExpedition = view.GetCommon<TextButton>("BtnStartExpedition");
            PanelInventory = view.GetCommon<Transform>("PanelInventory");
            BtnBack = view.GetCommon<Button>("BtnBack");
            Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");
            
            BtnQA = view.GetCommon<Button>("BtnQA");
        }
    }

    /// <summary>
    /// One lineup slot view; HeroPos holds the seated hero's inventory position, or -1 when the
    /// slot is empty.
    /// </summary>
    public class HeroObj : SmallViewObj
    {
        public TriggerButton BtnFrame;
        public Image Frame;
        public Image BgHead;
        public Image IconHead;
        public Text TextLevel;
        public GameObject Empty;
        public GameObject Lock;

        public int HeroPos;

        /// <summary>
        /// Looks up the child parts only on the first call; a view already set means it is already
        /// initialized.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);
            BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            TextLevel = view.GetCommon<Text>("TextLevel");
            Empty = view.GetCommon<GameObject>("Empty");
            Lock = view.GetCommon<GameObject>("Lock");
            Frame = view.GetCommon<Image>("Frame");
        }

        /// <summary>
        /// Fills the slot for a seated hero. When book is null the level and position still update,
        /// but the colour and sprites keep their earlier values.
        /// </summary>
        public void InitItem(HeroItem hero, CBookCareer book, int heroPos)
        {
            Empty.SetActive(false);
            Lock.SetActive(false);
            Frame.gameObject.SetActive(true);

            TextLevel.text = LangMgr.GetTextFormat("{0}级", hero.CurLevel);

            HeroPos = heroPos;

            if(book != null)
            {
                BgHead.color = book.SpeciesColor.Switch16ToColor();
                Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
                IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }

        /// <summary>
        /// Setting HeroPos to -1 is what lets GetNextFrameTrans find this slot as free.
        /// </summary>
        public void InitNull()
        {
            HeroPos = -1;

            Empty.SetActive(true);
            Frame.gameObject.SetActive(false);
            Lock.SetActive(false);
        }
    }
    #endregion
}
