/*
 * A recruitment screen where the player fills three hero slots from an inventory panel, either by
 * dragging a hero onto a slot or by double-clicking it, which animates the hero into the first
 * free slot. Three rows of NPC heads are shown alongside. mEquipHeroDic maps each slot index to an
 * inventory hero position, with -1 meaning empty. FreshEquipHeros redraws the slots from that map
 * and then pushes the equipped and used lists to the inventory panel. When all three slots hold
 * heroes, a confirm box offers to send them to the server, and the reply opens a result animation
 * window with the scores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Window_TowerZhaoGong : WindowBase
{
    /// <summary>
    /// View for one of the three hero slots; HeroPos is -1 while the slot is empty, and
    /// GetNextFrameTrans relies on that to find a free slot.
    /// </summary>
    public class HeroObj : SmallViewObj
    {
        public Image BgHead;
        public Image IconHead;
        public Text TextLevel;
        public Image Frame;
        public Text TextSpecies;
        public Text TextCurCareer;
        public Text TextHisCareer;
        public TriggerButton BtnFrame;
        public GameObject Empty;

        public int HeroPos;

        public override void Init(UIViewBase view)
        {
            // When View is already set, the method returns before any lookup, so calling Init
            // again on a reused instance changes nothing.
            if (View != null)
            {
                return;
            }

            base.Init(view);

            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            TextLevel = view.GetCommon<Text>("TextLevel");
            Frame = view.GetCommon<Image>("Frame");
            TextSpecies = view.GetCommon<Text>("TextSpecies");
            TextCurCareer = view.GetCommon<Text>("TextCurCareer");
            TextHisCareer = view.GetCommon<Text>("TextHisCareer");
            BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
            Empty = view.GetCommon<GameObject>("Empty");
        }

        /// <summary>
        /// A career index of 0 or below counts as no career, and "无" is shown. Otherwise the level
        /// shown is the hero's level in the current career's type. For example, index 0 gives
        /// "当前：无", and a positive index gives the career name with that type level.
        /// </summary>
        public void InitItem(HeroItem heroItem, CBookCareer book, int heroPos)
        {
            Frame.gameObject.SetActive(true);
            Empty.SetActive(false);

            HeroPos = heroPos;

            int curCareerIdx = heroItem.GetCurCareer();
            int lastCareer = heroItem.GetLastCareer();
            CCareer curCareer = null;
            int curCareerLevel = 0;
            if (curCareerIdx > 0)
            {
                curCareer = CCareer.Fetcher.GetCCareerByNoCopy(curCareerIdx);
                curCareerLevel = heroItem.GetCareerTypeLevel(curCareer.Type);
            }
            string lastCareerStr = lastCareer > 0 ? CCareer.GetCareerName(lastCareer) : "无";

            TextCurCareer.text = LangMgr.GetTextFormat("当前：{0}", curCareer != null ? string.Format("{0} lv{1}", curCareer.Name, curCareerLevel) : "无");
            TextHisCareer.text = LangMgr.GetTextFormat("历史：{0}", lastCareerStr);
            TextLevel.text = LangMgr.GetTextFormat("{0}级", heroItem.CurLevel);
            string species = (int)heroItem.MyHero.Species > 0 ? CSpecies.GetSpeciesName((int)heroItem.MyHero.Species) : "无";
            TextSpecies.text = LangMgr.GetTextFormat("种族：{0}", species);

            // With a null book, the head colour, frame sprite and icon keep whatever the previous
            // hero in this slot set.
            if (book != null)
            {
                BgHead.color = TUtility.Switch16ToColor(book.SpeciesColor);
                Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
                IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }

        /// <summary>
        /// Sets HeroPos to -1 so the slot counts as free for GetNextFrameTrans, hides the frame and
        /// shows the Empty placeholder.
        /// </summary>
        public void InitNull()
        {
            HeroPos = -1;
            Frame.gameObject.SetActive(false);
            Empty.SetActive(true);
            TextCurCareer.text = LangMgr.GetText("当前：无");
            TextHisCareer.text = LangMgr.GetText("历史：无");
            TextSpecies.text = LangMgr.GetText("种族：无");
        }
    }


    /// <summary>
    /// Head-only view for a single NPC entry inside a group row.
    /// </summary>
    public class NpcObj : SmallViewObj
    {
        public Image Frame;
        public Image BgHead;
        public Image IconHead;

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);

            Frame = view.GetCommon<Image>("Frame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
        }

        /// <summary>
        /// With a null book nothing is changed, so the view keeps its previous sprites and colour.
        /// </summary>
        public void InitItem(CBookCareer book)
        {
            if (book!=null)
            {
                BgHead.color = TUtility.Switch16ToColor(book.SpeciesColor);
                Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
                IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }
    }

    /// <summary>
    /// One scrolling row of NPC heads, built from one list in NpcGroups.
    /// </summary>
    public class GroupObj : SmallViewObj
    {
        public GameObject Part_ItemTowerWorkNpc;

        public ScrollRect ScrollView;
        public MGridLayoutGroup Content;

        public List<NpcObj> NpcObjList = new List<NpcObj>();

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);

            Part_ItemTowerWorkNpc = view.GetCommon<GameObject>("Part_ItemTowerWorkNpc");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            Content = view.GetCommon<MGridLayoutGroup>("Content");
        }

        /// <summary>
        /// Resets the scroll to the start, then resizes NpcObjList through AddViewInstantiate to
        /// exactly npcList.Count views before binding each entry by index.
        /// </summary>
        public void InitNpcList(List<CBookCareer> npcList)
        {
            if (NpcObjList == null)
            {
                NpcObjList = new List<NpcObj>();
            }
            ScrollView.horizontalNormalizedPosition = 0;
            NpcObjList = TAppUtility.Instance.AddViewInstantiate(NpcObjList, Part_ItemTowerWorkNpc, Content, npcList.Count);
            for (int i = 0; i < npcList.Count; i++)
            {
                NpcObjList[i].InitItem(npcList[i]);
            }
        }
    }

    /// <summary>
    /// Holds the window's child lookups, built once by OpenWindow.
    /// </summary>
    public class ViewObj
    {
        public Transform RootInventory;
        public Button BtnBack;
        public GameObject Panel_HeroInventory;

        public TextureButton BtnTitle;
        public Text TextTitleGroup;
        public MGridLayoutGroup RootHeroItem;
        public GameObject Part_ItemTowerHeroCareer;
        public Transform HighLight;
        public GameObject DragItem;
        public MGridLayoutGroup RootNpcItem;
        public TextButton BtnRank;
        public GameObject Part_TowerWorkGroup;
        public Button BtnQA;

        public ViewObj(UIViewBase view)
        {
            if (RootInventory != null)
            {
                return;
            }

            RootInventory = view.GetCommon<Transform>("RootInventory");
            BtnBack = view.GetCommon<Button>("BtnBack");
            Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");

            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            TextTitleGroup = view.GetCommon<Text>("TextTitleGroup");
            RootHeroItem = view.GetCommon<MGridLayoutGroup>("RootHeroItem");
            Part_ItemTowerHeroCareer = view.GetCommon<GameObject>("Part_ItemTowerHeroCareer");

            HighLight = view.GetCommon<Transform>("HighLight");
            DragItem = view.GetCommon<GameObject>("DragItem");
            RootNpcItem = view.GetCommon<MGridLayoutGroup>("RootNpcItem");
            BtnRank = view.GetCommon<TextButton>("BtnRank");

            Part_TowerWorkGroup = view.GetCommon<GameObject>("Part_TowerWorkGroup");
            BtnQA = view.GetCommon<Button>("BtnQA");

        }
    }

    private ViewObj mViewObj;
    private Panel_HeroInventory mHeroInventory;
    /// <summary>
    /// Cursor component added to the DragItem object and initialised once in OpenWindow.
    /// </summary>
    private DragCursorItem mDragItem;

    /// <summary>
    /// The three slot views, created in InitEquipHeros.
    /// </summary>
    private List<HeroObj> mEquipHeroList = new List<HeroObj>();
    private List<GroupObj> mGroupObjList = new List<GroupObj>();
    /// <summary>
    /// Replaced by the accessor's dictionary in InitHeroGroups and later passed unchanged to the
    /// result animation window.
    /// </summary>
    Dictionary<int, List<CBookCareer>> NpcGroups = new Dictionary<int, List<CBookCareer>>();

    /// <summary>
    /// Inventory position of the hero being dragged, or -1 when no drag is active; OnDrop ignores
    /// drops while it is -1.
    /// </summary>
    private int mCurDragHeroPos = -1;

    /// <summary>
    /// Creates the view lookups and the drag cursor only on the first open, and calls OpenWin
    /// before Init binds the UI.
    /// </summary>
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        if (mDragItem == null)
        {
            mDragItem = UIExtend.CheckAddComponent<DragCursorItem>(mViewObj.DragItem);
            mDragItem.Init();
        }

        OpenWin();
        Init();
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitleGroup.text = LangMgr.GetText("劳工大队");
        mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText("招工");
        mViewObj.BtnRank.TextBtn.text = LangMgr.GetText("排行榜");
        mViewObj.TextTitleGroup.text = LangMgr.GetText("劳动阵容");

        base.FreshConstText();
    }

    /// <summary>
    /// The stored pull time is compared with the current millisecond timestamp. Once that time has
    /// passed, fresh rank data is requested, and the rank window opens inside the reply handler
    /// after IsLoading is cleared. Before then, the window opens at once without a request.
    /// </summary>
    private void OpenTowerRank()
    {
        long pullTime = PlayerPrefsBridge.Instance.TowerAccessor.GetPullRankTime(TowerRankEnum.ZhaoGongToday);
        if (AppTimer.CurTimeStampMsSecond > pullTime)
        {
            // The handler is registered before the request is sent, so the reply cannot arrive
            // unhandled.
            RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerRank, (ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                UIRootMgr.Instance.OpenWindow<Window_TowerRankToday>(WinName.Window_TowerRankToday, CloseUIEvent.None).OpenWindow(TowerRankEnum.ZhaoGongToday);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullTowerRank(TowerRankEnum.ZhaoGongToday));
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<Window_TowerRankToday>(WinName.Window_TowerRankToday, CloseUIEvent.None).OpenWindow(TowerRankEnum.ZhaoGongToday);
        }
    }

    /// <summary>
    /// Order matters here. FreshEquipHeros ends in SetHeroInventoryDisable, which uses
    /// mHeroInventory, so InitInventory has to create the panel first.
    /// </summary>
    private void Init()
    {
        UIExtend.SetOnAduioClick(mViewObj.BtnRank, OpenTowerRank);

        UIExtend.SetOnAduioClick(mViewObj.BtnQA, () => { UIRootMgr.Instance.OpenWindow<Window_FuncGuide>(WinName.Window_FuncGuide, CloseUIEvent.None).OpenWindow(CEncyclopedias.FuncEnum.ZhaoGong); });
        UIExtend.SetOnAduioClick(mViewObj.BtnBack, () => { UIRootMgr.Instance.OpenWindow<Window_Tower>(WinName.Window_Tower, CloseUIEvent.CloseAll).OpenWindow(); });

        InitEquipHeros(); // 初始化阵容装备
        InitInventory(); // 初始化背包
        FreshEquipHeros(); // 刷新阵容
        InitHeroGroups(); // 初始化队伍
    }

    /// <summary>
    /// Builds exactly three group rows and reads keys 0, 1 and 2 from NpcGroups. A missing key
    /// throws KeyNotFoundException.
    /// </summary>
    private void InitHeroGroups()
    {
        if (mGroupObjList == null) mGroupObjList = new List<GroupObj>();
        NpcGroups = PlayerPrefsBridge.Instance.TowerAccessor.ZhaoGong.ZhaoGongNpcBookCareers;
        mGroupObjList = TAppUtility.Instance.AddViewInstantiate(mGroupObjList, mViewObj.Part_TowerWorkGroup, mViewObj.RootNpcItem, 3); //对应ZhaoGongNpcBookCareers
        for (int i = 0; i < 3; i++)
        {
            mGroupObjList[i].InitNpcList(NpcGroups[i]);
        }
    }

    /// <summary>
    /// Slot index to inventory hero position. A missing key or a value of -1 means the slot is
    /// empty.
    /// </summary>
    Dictionary<int, int> mEquipHeroDic = new Dictionary<int, int>();


    private void InitEquipHeros()
    {
        // A new dictionary on every open empties all three slots.
        mEquipHeroDic = new Dictionary<int, int>();
        if (mEquipHeroList == null) mEquipHeroList = new List<HeroObj>();
        mEquipHeroList = TAppUtility.Instance.AddViewInstantiate(mEquipHeroList, mViewObj.Part_ItemTowerHeroCareer, mViewObj.RootHeroItem, 3);
        for (int i = 0; i < mEquipHeroList.Count; i++)
        {
            // Copying i into a local gives each closure its own slot index. The drop callback
            // forwards its second argument to OnDrop, and the attach callback moves the highlight.
            int itemIndex = i;
            UIExtend.SetOnDropItem(mEquipHeroList[i].BtnFrame, (go, heroInventoryIndex) => { OnDrop(go, heroInventoryIndex); }, itemIndex, (go, heroInventoryIndex) => { OnAttach(go); });
        }
    }

    /// <summary>
    /// Stores -1 instead of removing the key. EquipHero's count then skips this slot, but
    /// StartZhaoGong would still send -1 for it.
    /// </summary>
    private void BtnEvt_UnloadHero(int itemIndex)
    {
        mEquipHeroDic[itemIndex] = -1;
        FreshEquipHeros();
    }

    /// <summary>
    /// A slot shows a hero only if its key exists, its value is 0 or more, and the inventory lookup
    /// returns a hero; every other case falls through to InitNull.
    /// </summary>
    private void FreshEquipHeros()
    {
        for (int i = 0; i < mEquipHeroList.Count; i++)
        {
            HeroObj item = mEquipHeroList[i];
            if (mEquipHeroDic.ContainsKey(i))
            {
                HeroItem heroItem = null;
                int curHeroPos = mEquipHeroDic[i];
                if (curHeroPos >= 0)
                {
                    heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(curHeroPos);
                }
                if (heroItem != null)
                {
                    CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
                    item.InitItem(heroItem, book, curHeroPos);
                    int itemIndex = i;
                    // Clicking an occupied slot's frame unloads that slot.
                    UIExtend.SetOnClick(item.BtnFrame, () => { BtnEvt_UnloadHero(itemIndex); });
                }
                else
                {
                    item.InitNull();
                }
            }
            else
            {
                item.InitNull();
            }
        }

        SetHeroInventoryDisable();
    }

    /// <summary>
    /// Equips only when the slot index is valid and a drag is active. It then clears the drag
    /// state, ends the cursor drag and hides the highlight.
    /// </summary>
    private void OnDrop(GameObject go, int itemIndex)
    {
        if (itemIndex >= 0 && mCurDragHeroPos >= 0)
        {
            EquipHero(itemIndex, mCurDragHeroPos);
            mCurDragHeroPos = -1;
            mDragItem.EndDrag();
            mViewObj.HighLight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A null object hides the highlight. Otherwise the highlight is placed over the hovered slot,
    /// with the position converted into HighLight's local space.
    /// </summary>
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

    /// <summary>
    /// The list shown comes from the recruitment accessor's inventory hero items, and the panel is
    /// created in InitHeroGroup just before this.
    /// </summary>
    private void InitInventory()
    {
        InitHeroGroup();
        List<HeroItem> invetoryItem;
        invetoryItem = PlayerPrefsBridge.Instance.TowerAccessor.ZhaoGong.GetInventoryHeroItems();
        mHeroInventory.OpenPanel(invetoryItem);
    }

    /// <summary>
    /// Creates the inventory sub-panel once, then registers its handlers on every open: long press
    /// opens the hero intro, double click animates an equip, and drag begin and drag end track
    /// mCurDragHeroPos.
    /// </summary>
    private void InitHeroGroup()
    {
        if (mHeroInventory == null)
        {
            mHeroInventory = this.AddSubPanel<Panel_HeroInventory>(mViewObj.Panel_HeroInventory, mViewObj.RootInventory);
        }

        mHeroInventory.SetItemLongPressDel((heroPos) =>
        {
            HeroItem item = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);

            if (item != null)
            {
                int curHeroPos = item.HeroPos;
                UIRootMgr.Instance.OpenWindow<Window_HeroIntro>(WinName.Window_HeroIntro, CloseUIEvent.None).OpenWindow(item);
            }
        }, null);

        // The drag visual is filled with the hero's look before the move animation starts in
        // BtnEvt_EquipHero.
        mHeroInventory.SetItemDoubleClickDel((itemIndex, heroPos) =>
        {
            HeroItem item = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (item != null)
            {
                CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)item.MyHero.Species, item.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(item, book);

                BtnEvt_EquipHero(heroPos, itemIndex);
            }
        });

        mHeroInventory.SetItemDragBeginDel((itemIndex, heroPos) =>
        {
            // The bounds check only guards starting the drag visual. mCurDragHeroPos is set even
            // when itemIndex is out of range.
            if (itemIndex < mHeroInventory.HeroItemList.Count)
            {
                mHeroInventory.DragHeroItem.BeginDrag(mHeroInventory.HeroItemList[itemIndex].View.transform, WinName.Window_TowerZhaoGong);
            }
            mCurDragHeroPos = heroPos;
            HeroItem item = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (item != null)
            {
                CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)item.MyHero.Species, item.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(item, book);
            }
        });

        // Clearing mCurDragHeroPos here means a drop that arrives after the drag ends is ignored
        // by OnDrop.
        mHeroInventory.SetItemDragEndDel(() =>
        {
            mHeroInventory.DragHeroItem.EndDrag();
            OnAttach(null);
            mCurDragHeroPos = -1;
        });

    }

    /// <summary>
    /// Returns the first slot whose HeroPos is below 0. For example, HeroPos values {5, -1, -1}
    /// give targetIndex 1. When all slots are filled, it returns null with targetIndex -1.
    /// </summary>
    private Transform GetNextFrameTrans(out int targetIndex)
    {
        targetIndex = -1;
        for (int i = 0; i < mEquipHeroList.Count; i++)
        {
            if (mEquipHeroList[i].HeroPos < 0)
            {
                targetIndex = i;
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
    /// Writes the hero into the slot, redraws, then counts slots with a value of 0 or more. At
    /// three, a confirm box appears, and Cancel unloads slot maxHeroNum - 1, which is slot 2,
    /// whichever slot was filled last. For example, {0:4, 1:7, 2:9} gives a count of 3 and the
    /// prompt.
    /// </summary>
    private void EquipHero(int itemIndx, int dragHeroPos)
    {
        int maxHeroNum = 3;
        mEquipHeroDic[itemIndx] = dragHeroPos;

        FreshEquipHeros();

        int equipHeroNum = 0;
        foreach (var item in mEquipHeroDic)
        {
            if (item.Value >= 0)
            {
                equipHeroNum++;
            }
        }
        if (equipHeroNum >= maxHeroNum)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetText("小队准备完毕，是否开始招工？"), StartZhaoGong, () => BtnEvt_UnloadHero(maxHeroNum - 1));
        }
    }

    /// <summary>
    /// Sorts the keys so heroes are sent in slot order 0, 1, 2. Only keys that have been set are
    /// included, and an unloaded slot contributes -1.
    /// </summary>
    private void StartZhaoGong()
    {
        List<int> keyList = new List<int>(mEquipHeroDic.Keys);
        keyList.Sort((x, y) => x.CompareTo(y));
        List<int> equipHeros = new List<int>();
        foreach (int key in keyList)
        {
            equipHeros.Add(mEquipHeroDic[key]);
        }
        // Registered before sending so the finish reply is handled; the same equipHeros list goes
        // both to the server and to the animation window.
        RegisterNetCodeHandlerSym(SymmetricEnum.TowerZhaoGongFinish, (ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;

            var post = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_TowerZhaoGongFinish>(SymmetricEnum.TowerZhaoGongFinish, ios);

            // TryGetValue leaves a score at 0 when the server omits key 1, 2 or 3, and the three
            // per-key scores plus the total build the statistics.
            int score1 = 0;
            post.ScoreDic.TryGetValue(1, out score1);
            int score2 = 0;
            post.ScoreDic.TryGetValue(2, out score2);
            int score3 = 0;
            post.ScoreDic.TryGetValue(3, out score3);
            TowerGameStatis statis = new TowerGameStatis(score1, score2, score3, post.Score);
            UIRootMgr.Instance.OpenWindow<Window_TowerZhaoGongAni>(WinName.Window_TowerZhaoGongAni, CloseUIEvent.None).OpenWindow(equipHeros, NpcGroups, post.ExpAdd, statis, post.SeasonPoint);
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TowerZhaoGongFinish(equipHeros));
    }

    /// <summary>
    /// The equipped list holds every slot value, including -1 for unloaded slots. The disabled list
    /// is the accessor's UsedHeroList, and both are applied to the inventory items together.
    /// </summary>
    private void SetHeroInventoryDisable()
    {
        var accessor = PlayerPrefsBridge.Instance.TowerAccessor.ZhaoGong;

        List<int> equipedList = new List<int>(mEquipHeroDic.Values);
        mHeroInventory.EquipedHeroList = equipedList;
        mHeroInventory.DisabledHeroList = accessor.UsedHeroList;

        mHeroInventory.SetItemStatus(mHeroInventory.EquipedHeroList, mHeroInventory.DisabledHeroList);
    }

    /// <summary>
    /// Does nothing while a move animation is running or when no slot is free. The target slot is
    /// chosen now, but it is only claimed in EquipHero once the 0.4-second move finishes. The
    /// IsMoving check stops a second double click from picking the same slot in the meantime.
    /// </summary>
    private void BtnEvt_EquipHero(int heroPos, int itemIndex)
    {
        if (mHeroInventory.DragHeroItem.IsMoving)
        {
            return;
        }

        int targetIndex;
        var targetTrans = GetNextFrameTrans(out targetIndex);
        if (targetTrans == null)
        {
            return;
        }

        var item = mHeroInventory.HeroItemList[itemIndex];
        var itemTrans = item.View.transform;

        mHeroInventory.DragHeroItem.SetMoveAni(itemTrans, targetTrans, 0.4f, () =>
        {
            EquipHero(targetIndex, heroPos);
        });
    }
}
