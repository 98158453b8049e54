/*
 * Read-only view of the current logging round from TowerAccessor.FaMu. It shows the progress, the
 * score, one row per tree with its starting growth, and the current lineup drawn with the slot
 * rows from Window_TowerDaDiShu. Init rebuilds everything on each open. The back button reopens
 * Window_Tower and closes all other windows, and the help button opens the logging guide.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 伐木（法木发芽）：显示本轮伐木进度、得分、每棵树的起始长势和当前上阵阵容（TowerAccessor.FaMu）。
/// 本版本没有伐木开始/结算的协议，窗口只显示数据，返回通天塔。
/// </summary>
public class Window_TowerFaMu : WindowBase
{
    public class TreeObj : SmallViewObj
    {
        public Text TextPct;

        public override void Init(UIViewBase view)
        {
            // A row that already has a view is not looked up again when reused.
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextPct = view.GetCommon<Text>("TextPct");
        }
    }

    public class ViewObj
    {
        public Text TextProgress;
        public Text TextScore;
        public MGridLayoutGroup RootTree;
        public GameObject Part_ItemTree;
        public MGridLayoutGroup RootHeroItem;
        public GameObject Part_ItemTowerHero;
        public Button BtnBack;
        public Button BtnQA;

        public ViewObj(UIViewBase view)
        {
            TextProgress = view.GetCommon<Text>("TextProgress");
            TextScore = view.GetCommon<Text>("TextScore");
            RootTree = view.GetCommon<MGridLayoutGroup>("RootTree");
            Part_ItemTree = view.GetCommon<GameObject>("Part_ItemTree");
            RootHeroItem = view.GetCommon<MGridLayoutGroup>("RootHeroItem");
            Part_ItemTowerHero = view.GetCommon<GameObject>("Part_ItemTowerHero");
            BtnBack = view.GetCommon<Button>("BtnBack");
            BtnQA = view.GetCommon<Button>("BtnQA");
        }
    }

    private ViewObj mViewObj;
    private List<TreeObj> mTreeObjList = new List<TreeObj>();
    /// <summary>
    /// Reuses the mining window's slot row type, so the same code draws heroes and empty slots
    /// here.
    /// </summary>
    private List<Window_TowerDaDiShu.HeroObj> mHeroObjList = new List<Window_TowerDaDiShu.HeroObj>();

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init();
    }

    private void Init()
    {
        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_Tower>(WinName.Window_Tower, CloseUIEvent.CloseAll).OpenWindow();
        });
        mViewObj.BtnQA.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_FuncGuide>(WinName.Window_FuncGuide, CloseUIEvent.None).OpenWindow(CEncyclopedias.FuncEnum.FaMu);
        });

        TowerFaMu data = PlayerPrefsBridge.Instance.TowerAccessor.FaMu;
        mViewObj.TextProgress.text = LangMgr.GetTextFormat("伐木进度：{0}", data.Progress);
        mViewObj.TextScore.text = LangMgr.GetTextFormat("得分：{0}", data.Score);

        // 长势为万分比，如 2500 显示 25%
        int[] treePcts = data.GetTreeStartProgress();
        // One row per entry in the start-progress array; an empty array leaves no tree rows.
        mTreeObjList = TAppUtility.Instance.AddViewInstantiate(mTreeObjList, mViewObj.Part_ItemTree, mViewObj.RootTree, treePcts.Length);
        for (int i = 0; i < treePcts.Length; i++)
        {
            mTreeObjList[i].TextPct.text = string.Format("{0}%", treePcts[i].ToFloat_100());
        }

        List<int> heroList = data.CurHeroList;
        // Rows follow the lineup length rather than a fixed slot count.
        mHeroObjList = TAppUtility.Instance.AddViewInstantiate(mHeroObjList, mViewObj.Part_ItemTowerHero, mViewObj.RootHeroItem, heroList.Count);
        for (int i = 0; i < heroList.Count; i++)
        {
            // A position that resolves to no hero is drawn as an empty slot, since InitItem treats
            // null that way.
            mHeroObjList[i].InitItem(PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(heroList[i]));
        }
    }
}
