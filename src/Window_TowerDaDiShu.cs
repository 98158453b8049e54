/*
 * Drives the mining lineup. Three slots hold hero inventory positions in mEquipHeroPos;
 * double-clicking a hero in the inventory panel fills a slot, and clicking a filled slot clears
 * it. Init loads the saved lineup from TowerAccessor, builds the slot views, and opens the
 * inventory. It then calls FreshEquipHeros, which redraws the slots and greys out every used or
 * equipped hero. Panel_TowerDaDiShu is opened with this window so it can read the lineup through
 * GetEquipHeroList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挖矿（大地术）：三个上阵位和英雄背包，承载 Panel_TowerDaDiShu（开始、翻格子、结算）。
/// 双击背包中的英雄上阵到第一个空位，点上阵位下阵；已上阵和本游戏已用过的英雄在背包中置灰。
/// 上阵位先按服务器记录的当前阵容（TowerAccessor.GetEquipHeroDic）填好。
/// </summary>
public class Window_TowerDaDiShu : WindowBase
{
    /// <summary>
    /// 一个上阵位（Window_TowerFaMu 也用它显示阵容）
    /// </summary>
    public class HeroObj : SmallViewObj
    {
        public TriggerButton BtnFrame;
        public Image Frame;
        public Image BgHead;
        public Image IconHead;
        public Text TextLevel;
        public GameObject Empty;

        public override void Init(UIViewBase view)
        {
            // A row that already has a view is not bound again when recycled.
            if (View != null)
            {
                return;
            }
            base.Init(view);
            BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
            Frame = view.GetCommon<Image>("Frame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            TextLevel = view.GetCommon<Text>("TextLevel");
            Empty = view.GetCommon<GameObject>("Empty");
        }

        /// <summary>
        /// heroItem 为 null 时显示空位
        /// </summary>
        public void InitItem(HeroItem heroItem)
        {
            // Either the framed head or the Empty marker is shown, never both.
            Frame.gameObject.SetActive(heroItem != null);
            Empty.SetActive(heroItem == null);
            if (heroItem == null)
            {
                TextLevel.text = string.Empty;
                return;
            }
            TextLevel.text = LangMgr.GetTextFormat("{0}级", heroItem.CurLevel);
            // Head art comes from the species and current career. With no matching entry, the
            // level text is updated but the frame, color and head keep their previous look.
            CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
            if (book != null)
            {
                BgHead.color = TUtility.Switch16ToColor(book.SpeciesColor);
                Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
                IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }
    }

    public class ViewObj
    {
        public GameObject Panel_TowerDaDiShu;
        public GameObject Panel_HeroInventory;
        public MGridLayoutGroup RootHeroItem;
        public GameObject Part_ItemTowerHero;
        public Text TextTitleGroup;
        public Button BtnBack;
        public Button BtnQA;

        public ViewObj(UIViewBase view)
        {
            Panel_TowerDaDiShu = view.GetCommon<GameObject>("Panel_TowerDaDiShu");
            Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");
            RootHeroItem = view.GetCommon<MGridLayoutGroup>("RootHeroItem");
            Part_ItemTowerHero = view.GetCommon<GameObject>("Part_ItemTowerHero");
            TextTitleGroup = view.GetCommon<Text>("TextTitleGroup");
            BtnBack = view.GetCommon<Button>("BtnBack");
            BtnQA = view.GetCommon<Button>("BtnQA");
        }
    }

    /// <summary>
    /// Slot count; it sizes mEquipHeroPos, the slot rows and every loop over them.
    /// </summary>
    private const int mMaxHeroNum = 3;
    private ViewObj mViewObj;
    private Panel_TowerDaDiShu mDaDiShuPanel;
    private Panel_HeroInventory mHeroInventory;
    private List<HeroObj> mHeroObjList = new List<HeroObj>();
    /// <summary>
    /// 各上阵位的英雄背包位置，-1 为空位
    /// </summary>
    private int[] mEquipHeroPos = new int[mMaxHeroNum];

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init();
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitleGroup.text = LangMgr.GetText("挖矿阵容");
        base.FreshConstText();
    }

    /// <summary>
    /// 上阵英雄的背包位置，按上阵位顺序（Panel_TowerDaDiShu 开始挖矿时发给服务器）
    /// </summary>
    public List<int> GetEquipHeroList()
    {
        List<int> heroList = new List<int>();
        // Empty slots (-1) are skipped and order follows the slots, so [4, -1, 7] gives [4, 7].
        for (int i = 0; i < mEquipHeroPos.Length; i++)
        {
            if (mEquipHeroPos[i] >= 0)
            {
                heroList.Add(mEquipHeroPos[i]);
            }
        }
        return heroList;
    }

    private void Init()
    {
        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_Tower>(WinName.Window_Tower, CloseUIEvent.CloseAll).OpenWindow();
        });
        mViewObj.BtnQA.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_FuncGuide>(WinName.Window_FuncGuide, CloseUIEvent.None).OpenWindow(CEncyclopedias.FuncEnum.WaKuang);
        });

        TowerAccessor accessor = PlayerPrefsBridge.Instance.TowerAccessor;
        Dictionary<int, int> heroDic = accessor.GetEquipHeroDic(TowerGameEnum.DaDiShu);
        for (int i = 0; i < mMaxHeroNum; i++)
        {
            int heroPos;
            // The saved lineup is keyed by slot index; a slot with no entry starts empty.
            mEquipHeroPos[i] = heroDic.TryGetValue(i, out heroPos) ? heroPos : -1;
        }
        mHeroObjList = TAppUtility.Instance.AddViewInstantiate(mHeroObjList, mViewObj.Part_ItemTowerHero, mViewObj.RootHeroItem, mMaxHeroNum);
        for (int i = 0; i < mMaxHeroNum; i++)
        {
            // Copied per iteration so each slot's click handler clears its own slot.
            int index = i;
            mHeroObjList[i].BtnFrame.SetOnClick(() => { BtnEvt_UnloadHero(index); });
        }

        if (mHeroInventory == null)
        {
            mHeroInventory = AddSubPanel<Panel_HeroInventory>(mViewObj.Panel_HeroInventory);
            mHeroInventory.SetItemDoubleClickDel((itemIndex, heroPos) => { BtnEvt_EquipHero(heroPos); });
        }
        mHeroInventory.OpenPanel(accessor.DaDiShu.GetInventoryHeroItems());
        // Must follow the inventory setup, since FreshEquipHeros writes to mHeroInventory.
        FreshEquipHeros();

        if (mDaDiShuPanel == null)
        {
            mDaDiShuPanel = AddSubPanel<Panel_TowerDaDiShu>(mViewObj.Panel_TowerDaDiShu);
        }
        // Passing this window lets the panel read the lineup when mining starts.
        mDaDiShuPanel.OpenPanel(this);
    }

    private void BtnEvt_EquipHero(int heroPos)
    {
        // Fills the first empty slot: with [4, -1, 7], hero 9 goes to slot 1. Nothing changes when
        // all three slots are full or the hero is already in a slot.
        int index = System.Array.IndexOf(mEquipHeroPos, -1);
        if (index < 0 || System.Array.IndexOf(mEquipHeroPos, heroPos) >= 0)
        {
            return;
        }
        mEquipHeroPos[index] = heroPos;
        FreshEquipHeros();
    }

    private void BtnEvt_UnloadHero(int index)
    {
        // Clicking an already empty slot just sets -1 again.
        mEquipHeroPos[index] = -1;
        FreshEquipHeros();
    }

    private void FreshEquipHeros()
    {
        for (int i = 0; i < mMaxHeroNum; i++)
        {
            HeroItem heroItem = mEquipHeroPos[i] >= 0 ? PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(mEquipHeroPos[i]) : null;
            mHeroObjList[i].InitItem(heroItem);
        }
        // The used list is copied into a new list, so adding the equipped heroes does not change
        // TowerAccessor's own list.
        List<int> disableList = new List<int>(PlayerPrefsBridge.Instance.TowerAccessor.DaDiShu.UsedHeroList);
        disableList.AddRange(GetEquipHeroList());
        mHeroInventory.DisableHeroList = disableList;
        mHeroInventory.SetItemDisable(disableList);
    }
}
