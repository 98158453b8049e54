/*
 * Runs one column of hero slots in a team screen, handling drag-and-drop within the column, with a
 * linked column, and from outside into a slot. InitPanel must run first: it binds the view, sizes
 * HeroPosArray and the slot list to num, and sets up the drag cursor. InitGroup then maps each
 * slot to an inventory position, -1 for empty or -2 for locked, and rewires that slot's click,
 * long-press, drag and drop callbacks. Swaps edit HeroPosArray and redraw unless the matching
 * delegate is assigned, which replaces the swap. OnDrop checks the three drag-state fields in a
 * fixed order.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Panel_HeroGroup : SubPanel
{
    /// <summary>
    /// 每个英雄位置显示小物体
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
        /// <summary>
        /// 该位置空 英雄位置设置为 -1  该位置被锁定 英雄位置设置为-2
        /// </summary> 
        public int HeroPos;

        /// <summary>
        /// Returns early once View is set, so calling Init again on a reused item keeps its first
        /// bindings.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (this.View != null)
            {
                return;
            }
            base.Init(view);
            this.BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
            this.BgHead = view.GetCommon<Image>("BgHead");
            this.IconHead = view.GetCommon<Image>("IconHead");
            this.TextLevel = view.GetCommon<Text>("TextLevel");
            this.Empty = view.GetCommon<GameObject>("Empty");
            this.Lock = view.GetCommon<GameObject>("Lock");
            this.Frame = view.GetCommon<Image>("Frame");
        }

        /// <summary>
        /// When book is null, the level and position are still updated, but the head colour, frame
        /// and icon keep whatever the item showed before.
        /// </summary>
        public void InitItem(HeroItem hero, CBookCareer book, int heroPos)
        {
            Empty.SetActive(false);
            Lock.SetActive(false);
            Frame.gameObject.SetActive(true);

            TextLevel.text = LangMgr.GetTextFormat("{0}级", hero.CurLevel);
            HeroPos = heroPos;
            if (book != null)
            {
                BgHead.color = TUtility.Switch16ToColor(book.SpeciesColor);
                Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
                IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }

        public void InitNull()
        {
            HeroPos = -1;
            Empty.SetActive(true);
            Frame.gameObject.SetActive(false);
            Lock.SetActive(false);
        }

        public void InitLock()
        {
            HeroPos = -2;
            Empty.SetActive(false);
            Frame.gameObject.SetActive(false);
            Lock.SetActive(true);
        }
    }

    private ViewObj mViewObj;
    public List<HeroObj> HeroObjList { get; private set; }
    public DragCursorItem DragItem { get; private set; }
    /// <summary>
    /// Holds one inventory position per slot, with -1 for empty and -2 for locked. InitGroup stores
    /// the caller's array itself, so later swaps write into that same array.
    /// </summary>
    public int[] HeroPosArray { get; private set; }

    public bool CanUnLoadHero = true;

    public bool CanDrop = true;

    /// <summary>
    /// Holds the index of the slot being dragged out of this column, or -1 when no drag is in
    /// progress. The attached column receives the same index in its CurDragAttachGroupItemIndex, so
    /// a drop there knows the source slot.
    /// </summary>
    private int mCurDragItemIndex = -1;
    /// <summary>
    /// Holds the inventory position of a hero dragged in from outside the columns. This class only
    /// reads it and resets it to -1 after placing the hero.
    /// </summary>
    public int CurDragHeroPos = -1;
    public int CurDragAttachGroupItemIndex;

    private WinName mFatherWindow;
    public Panel_HeroGroup AttachHeroGroup;
    public System.Action<int, int> OnChangeHeroPosDel;
    public System.Action<int> OnUnLoadHeroDel;
    public System.Action<int, int> OnEquipHero;

    public System.Action<int, int> OnChangeHeroPosBetweenGroup;
    /// <summary>
    /// 界面中有3列小组 现在获得中间和右侧两列 设置为同辈，以便于小组之间交换英雄
    /// 中间一列，挑战小人所在位置
    /// 右侧一列，替补小人所在位置
    /// </summary>
    public static void SetAttachHeroGroup(Panel_HeroGroup group0, Panel_HeroGroup group1)
    {
        group0.AttachHeroGroup = group1;
        group1.AttachHeroGroup = group0;
    }

    public void OpenPanel()
    {
        base.OpenPanel();
    }

    /// <summary>
    /// 初始化后HeroObjList HeroPosArray 与参数num一致  但remian为true状态未变
    /// </summary>
    public void InitPanel(int num, WinName fatherWindow)
    {
        if (this.mViewObj == null)
        {
            this.mViewObj = new ViewObj(this.gameObject.GetComponent<UIViewBase>());
        }
        // A fresh array holds zeros, which count as inventory position 0 rather than as empty. The
        // slots are drawn only when InitGroup runs.
        HeroPosArray = new int[num];
        if (HeroObjList == null)
            HeroObjList = new List<HeroObj>();
        HeroObjList = TAppUtility.Instance.AddViewInstantiate(HeroObjList, mViewObj.Part_HeroGroupItem, mViewObj.RootItem, num, true);
        // The drag cursor component is added and initialised once, then reused by every later
        // InitPanel call.
        if (DragItem == null)
        {
            DragItem = mViewObj.DragItem.CheckAddComponent<DragCursorItem>();
            DragItem.Init();
        }

        mFatherWindow = fatherWindow;
    }

    public void InitGroup(int[] heroList)
    {
        // Slots past the end of heroList are drawn as empty, and extra entries are ignored. For
        // example, 5 slots with {3,7} show 3, 7, -1, -1, -1 while HeroPosArray keeps length 2.
        List<int> tempList = new List<int>(heroList);
        HeroPosArray = heroList;
        for (int i = 0; i < HeroObjList.Count; i++)
        {
            int heroPos = i < tempList.Count ? tempList[i] : -1;
            InitHeroObj(i, heroPos);
        }
    }
    /// <summary>
    /// 取消英雄
    /// </summary>
    private void BtnEvt_UnLoadHero(int index)
    {
        if (!CanUnLoadHero)
            return;
        // The inventory position is read before the slot is cleared, so the callback receives the
        // hero that was removed.
        int heroPos = HeroObjList[index].HeroPos;
        AddHeroOnPos(index, -1);
        if (OnUnLoadHeroDel != null)
        {
            OnUnLoadHeroDel(heroPos);
        }
    }
    /// <summary>
    /// 如果已经超越数量 将不插入
    /// </summary>
    public void AddHeroOnPos(int itemIndex, int heroPos)
    {
        // A write past the array's length is dropped, but the group is still redrawn.
        if (itemIndex < HeroPosArray.Length)
        {
            HeroPosArray[itemIndex] = heroPos;
        }
        InitGroup(HeroPosArray);
    }

    //将拖拽至该位置的英雄与该位置上的英雄交换
    private void ChangeHeroPos(int originIndex, int targetIndex)
    {
        // When this delegate is assigned, the method neither swaps nor redraws.
        if (OnChangeHeroPosDel != null)
        {
            OnChangeHeroPosDel(originIndex, targetIndex);
        }
        else
        {
            // Only targetIndex is bounds-checked. For example, swapping slots 0 and 2 of {5,8,-1}
            // gives {-1,8,5}.
            if (targetIndex < HeroPosArray.Length)
            {
                int tempPos = HeroPosArray[targetIndex];
                HeroPosArray[targetIndex] = HeroPosArray[originIndex];
                HeroPosArray[originIndex] = tempPos;
            }
            InitGroup(HeroPosArray);
        }
    }

    private void ChangeHeroPosBetweenGroup(int originIndex, int targetIndex)
    {
        // An assigned delegate skips the swap and both redraws.
        if (OnChangeHeroPosBetweenGroup != null)
        {
            OnChangeHeroPosBetweenGroup(originIndex, targetIndex);
            return;
        }

        TDebug.LogFormat("{0}", string.Join(" ", Array.ConvertAll(HeroPosArray, p => p.ToString())));
        TDebug.LogFormat("{0}", string.Join(" ", Array.ConvertAll(AttachHeroGroup.HeroPosArray, p => p.ToString())));

        // originIndex is a slot in AttachHeroGroup and targetIndex is a slot here; the two entries
        // trade places across the arrays, and then both columns redraw.
        if (targetIndex < HeroPosArray.Length)
        {
            int tempPos = HeroPosArray[targetIndex];
            HeroPosArray[targetIndex] = AttachHeroGroup.HeroPosArray[originIndex];
            AttachHeroGroup.HeroPosArray[originIndex] = tempPos;
        }
        InitGroup(HeroPosArray);
        AttachHeroGroup.InitGroup(AttachHeroGroup.HeroPosArray);

        TDebug.LogFormat("{0}", string.Join(" ", Array.ConvertAll(HeroPosArray, p => p.ToString())));
        TDebug.LogFormat("{0}", string.Join(" ", Array.ConvertAll(AttachHeroGroup.HeroPosArray, p => p.ToString())));
    }

    /// <summary>
    /// Clears drag state in both linked columns, hides the highlight, and re-enables dropping on
    /// the source slot that was disabled when the drag started.
    /// </summary>
    public void EndDrag()
    {
        DragItem.EndDrag();
        if (AttachHeroGroup != null)
        {
            AttachHeroGroup.CurDragAttachGroupItemIndex = -1;
        }
        mViewObj.HighLight.gameObject.SetActive(false);
        if (CanDrop && mCurDragItemIndex >= 0 && mCurDragItemIndex < HeroObjList.Count)
        {
            HeroObjList[mCurDragItemIndex].BtnFrame.CanDrop = true;
        }
        mCurDragItemIndex = -1;
    }

    private void InitHeroObj(int itemIndex, int heroPos)
    {
        // tempIndex is the value the slot's callbacks capture.
        int tempIndex = itemIndex;
        HeroObj item = HeroObjList[tempIndex];
        HeroItem temItem = null;
        if (heroPos >= 0)
        {
            temItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            // An inventory position that no longer resolves to a hero is shown as empty, with no
            // click or drag.
            if (temItem == null)
            {//和英雄列表的未知格子不同 队伍上未知位置不允许再次被创建英雄
                item.InitNull();
                item.BtnFrame.SetOnClick(null);
                item.BtnFrame.SetOnDragItem(null, null);
            }
            else
            {
                CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)temItem.MyHero.Species, temItem.GetCurCareer());
                item.InitItem(temItem, book, heroPos);
                item.BtnFrame.SetOnLongPress(() =>
                {
                    UIRootMgr.Instance.OpenWindow<Window_HeroIntro>
                        (WinName.Window_HeroIntro, CloseUIEvent.None).OpenWindow(temItem);
                }, null);
                item.BtnFrame.SetOnClick(() => BtnEvt_UnLoadHero(tempIndex));
                // Records the source slot here and in the attached column, starts the cursor with
                // this hero's book, and blocks dropping onto the source slot itself.
                item.BtnFrame.SetOnDragItem(() =>
                {//和原版不同 方便和多个group交互 所以这里有拖动的存储值
                    mCurDragItemIndex = tempIndex;
                    if (AttachHeroGroup != null)
                    {
                        AttachHeroGroup.CurDragAttachGroupItemIndex = tempIndex;
                    }
                    DragItem.BeginDrag(item.View.transform, mFatherWindow);
                    DragItem.Init(temItem, book);
                    item.BtnFrame.CanDrop = false;
                }, EndDrag);
            }
        }
        else if (heroPos == -1)
        {
            item.InitNull();
            item.BtnFrame.SetOnClick(null);
            item.BtnFrame.SetOnDragItem(null, null);
        }
        else if (heroPos == -2)
        {
            item.InitLock();
            item.BtnFrame.SetOnClick(null);
            item.BtnFrame.SetOnDragItem(null, null);
        }

        // Locked slots never accept drops. Other slots accept drops only while CanDrop is true,
        // passing their own index to OnDrop and the hovered object to OnAttach.
        if (heroPos == -2)
        {
            item.BtnFrame.SetOnDropItem(null, 0, null);
        }
        else if (CanDrop)
        {
            GameObject dropObj = item.BtnFrame.gameObject;
            item.BtnFrame.SetOnDropItem((go, index) => OnDrop(go, index), tempIndex,
                (go, index) => OnAttach(go));
        }
        else
            item.BtnFrame.SetOnDropItem(null, 0, null);
    }

    private void OnDrop(GameObject go, int targetItemIndex)
    {
        // A negative target does nothing. Otherwise a drag from this column swaps slots; failing
        // that, an outside hero is placed and reported through OnEquipHero; failing that, a drag
        // from the attached column swaps across the two columns.
        if (targetItemIndex < 0) { }
        else if (mCurDragItemIndex >= 0)
        {
            ChangeHeroPos(mCurDragItemIndex, targetItemIndex);
            if (CanDrop && mCurDragItemIndex < HeroObjList.Count)
            {
                HeroObjList[mCurDragItemIndex].BtnFrame.CanDrop = true;
            }
            mCurDragItemIndex = -1;
            DragItem.EndDrag();
            mViewObj.HighLight.gameObject.SetActive(false);
        }
        else if (CurDragHeroPos >= 0)
        {
            AddHeroOnPos(targetItemIndex, CurDragHeroPos);
            if (OnEquipHero != null)
            {
                OnEquipHero(targetItemIndex, CurDragHeroPos);
            }
            CurDragHeroPos = -1;
        }
        else if (CurDragAttachGroupItemIndex >= 0)
        {
            ChangeHeroPosBetweenGroup(CurDragAttachGroupItemIndex, targetItemIndex);
            CurDragAttachGroupItemIndex = -1;
            AttachHeroGroup.EndDrag();
            mViewObj.HighLight.gameObject.SetActive(false);
        }
    }

    public void OnAttach(GameObject go)
    {
        // A null object hides the highlight; otherwise the highlight moves over the hovered slot,
        // using that slot's position converted into the highlight's local space.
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

    /// <summary>
    /// HighLight marks the hovered drop slot, DragItem carries the cursor component, and
    /// Part_HeroGroupItem and RootItem are passed to AddViewInstantiate to build the slots.
    /// </summary>
    public class ViewObj
    {
        public Transform HighLight;
        public GameObject DragItem;
        public GameObject Part_HeroGroupItem;
        public Transform RootItem;

        public ViewObj(UIViewBase view)
        {
            this.HighLight = view.GetCommon<Transform>("HighLight");
            this.DragItem = view.GetCommon<GameObject>("DragItem");
            this.Part_HeroGroupItem = view.GetCommon<GameObject>("Part_HeroGroupItem");
            this.RootItem = view.GetCommon<Transform>("RootItem");
        }
    }
}
