/*
 * Drives a dungeon map screen: it loads the map picture, the terrain buttons, a hero panel and a
 * mind-tree controller. The controller's callbacks feed a three-line message log, reveal unlocked
 * terrain and show the continue button once the map can end. Tapping a terrain button runs the
 * child steps stored under that position in the controller. Ending the map sends a request to the
 * server, and the reply either dissolves into the next guide map and reinitialises this window on
 * it, or opens the develop-finish window. FreshGuide steps through tutorial prompts and is also
 * called from other windows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using DG.Tweening;
using DG.Tweening.Core;

public class Window_DungeonMap : WindowBase
{
    private ViewObj mViewObj;

    /// <summary>
    /// Current map index; CheckCanEndMap, BtnEvt_EndMap and FreshTerrainItems reread config and
    /// save data through it.
    /// </summary>
    private int mMapIdx;

    /// <summary>
    /// Terrain button views keyed by terrain Pos, rebuilt on every InitMap while reusing earlier
    /// instances.
    /// </summary>
    private Dictionary<int, MapItemObj> mTerrainObjDic = new Dictionary<int, MapItemObj>();
    private Dictionary<int, MapTerrainItem> mTerrainItemDic = new Dictionary<int, MapTerrainItem>();

    private Panel_DungeonHeros mPanelHeros;

    /// <summary>
    /// Blocks terrain taps while a map transition runs; reset to true on each Init.
    /// </summary>
    private bool mClickItem = true;
    public Window_DungeonMap()
    {
    }

    public void OpenWindow(int mapIdx)
    {
        if (mViewObj == null) {
            mViewObj = new ViewObj(mViewBase);
        }
        // The hero panel is attached once and reopened on each OpenWindow.
        if (mPanelHeros == null) {
            mPanelHeros = AddSubPanel<Panel_DungeonHeros>(mViewObj.PanelHeros);
        }

        OpenWin();
        mPanelHeros.OpenPanel();
        Init(mapIdx);
    }

    private void Init(int mapIdx)
    {
        mClickItem = true;
        // Resets visuals that an earlier map end may have left: switch group fully visible,
        // dissolve overlay hidden.
        mViewObj.MapSwitchAni.GetComponent<CanvasGroup>().alpha = 1;
        mViewObj.TextureMapM.gameObject.SetActive(false);
        UIExtend.SetOnAduioClick(mViewObj.BtnBack, new UnityEngine.Events.UnityAction(() =>
        {
            CloseWindow();
        }));

        InitMap(mapIdx);
    }
    /// <summary>
    /// Also called directly when moving to the next guide map, so it has to work on a window that
    /// is already open.
    /// </summary>
    private void InitMap(int mapIdx)
    {
        mMapIdx = mapIdx;
        CMapData mapData = CMapData.Fetcher.GetCMapDataNoCopy(mapIdx);
        // Missing config shows a message whose OK closes the window, and nothing else is built.
        if (mapData == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(
                () =>
                {
                    CloseWindow();
                }
                , LangMgr.GetText("游戏配置丢失，请重新启动游戏"));
            return;
        }
        // Starts the log with only the map description.
        ShowMsg(mapData.Desc,true);

        mViewObj.TextureMap.texture = GetAsset<Texture2D>(SharedAsset.Instance.LoadSpritePart<Texture2D>(mapData.Pic));
        mViewObj.BtnTitle.TextDisable.text = mapData.Name;

        mPanelHeros.FreshHeroList(mapIdx);
        DungeonMapItem dungeonMapItem = PlayerPrefsBridge.Instance.DungeonMapAccessor.GetDungeonMapItem(mapIdx);
        mTerrainItemDic = dungeonMapItem.GetMapTerrainItemDic(mapData);
        
        List<MapTerrainItem> terrainItemList = new List<MapTerrainItem>(mTerrainItemDic.Values);
        List<MapItemObj> terrainObjList = new List<MapItemObj>(mTerrainObjDic.Values);
        // Existing buttons are handed back so their instances are reused; one is requested per
        // terrain item.
        terrainObjList = TAppUtility.Instance.AddViewInstantiate<MapItemObj>(terrainObjList, mViewObj.Part_GuideMapItem, mViewObj.RootMap, terrainItemList.Count);
        mTerrainObjDic = new Dictionary<int, MapItemObj>();
        for (int i = 0; i < terrainItemList.Count; i++)
        {
            MapItemObj terrainObj = terrainObjList[i];
            // Copied to a local inside the loop so each click handler keeps its own position.
            int pos = terrainItemList[i].Pos;
            mTerrainObjDic[pos] = terrainObj;
            UIExtend.SetOnAduioClick(terrainObj.Button, new UnityEngine.Events.UnityAction(() =>
            {
                BtnEvt_ClickTerrainItem(pos);
            }));
            terrainObj.TextName.text = terrainItemList[i].Name;
            terrainObj.Root.gameObject.SetActive(terrainItemList[i].IsShow());
            terrainObj.RectTransform.anchoredPosition = terrainItemList[i].GetTerrainItemPosition();
            terrainObj.TextNew.gameObject.SetActive(false);
        }

        CMindTreeMap mindTreeMap = CMindTreeMap.Fetcher.GetCMindTreeMapNoCopy(mapData.MapID);
        if (mindTreeMap == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(
                () =>
                {
                    CloseWindow();
                }
                , LangMgr.GetText("游戏配置丢失，请重新启动游戏"));
            return;
        }

        // Shows the continue button when the save data says the map can end, or when forced; the
        // label depends on whether NextMap is positive.
        Action<bool> mapEndDel = new Action<bool>((forceEnd) =>
        {
            if (forceEnd || dungeonMapItem.CanEnd())
            {
                ShowMsg(string.Empty,true);
                mViewObj.BtnContinue.gameObject.SetActive(true);
                mViewObj.BtnContinue.TextBtn.text = mapData.NextMap > 0 ? "进入下个地图" : "通关剧情";
                UIExtend.SetOnAduioClick(mViewObj.BtnContinue, new UnityEngine.Events.UnityAction(BtnEvt_EndMap));
            } else {
                mViewObj.BtnContinue.gameObject.SetActive(false);
            }
        });
        // All three handlers are attached before CheckLegal is called.
        MindTreeMapCtrl localMapMgr = MindTreeMapCtrl.CreateInstance(mindTreeMap, mapData);
        localMapMgr.OnSendMessage = new Action<string>((msg) =>
        {
            ShowMsg(msg);
        });
        localMapMgr.OnUnlockTerrain = new Action<List<int>>((posList) =>
        {
            FreshTerrainItems(posList);
        });
        localMapMgr.OnMapEnd = mapEndDel;
        MindTreeMapCtrl.CheckLegal(localMapMgr);
        // Sets the initial button state without forcing an end.
        mapEndDel.Invoke(false);

        FreshGuide();
    }

    /// <summary>
    /// Same check as the mapEndDel built in InitMap, but reading everything through mMapIdx so
    /// callers outside that closure can use it.
    /// </summary>
    public void CheckCanEndMap(bool forceEnd)
    {
        DungeonMapItem dungeonMapItem = PlayerPrefsBridge.Instance.DungeonMapAccessor.GetDungeonMapItem(mMapIdx);
        CMapData mapData = CMapData.Fetcher.GetCMapDataNoCopy(mMapIdx);
        if (forceEnd || dungeonMapItem.CanEnd())
        {
            ShowMsg(string.Empty,true);
            mViewObj.BtnContinue.gameObject.SetActive(true);
            mViewObj.BtnContinue.TextBtn.text = mapData.NextMap > 0 ? "进入下个地图" : "通关剧情";
            UIExtend.SetOnAduioClick(mViewObj.BtnContinue, new UnityEngine.Events.UnityAction(BtnEvt_EndMap));
        }
        else
        {
            mViewObj.BtnContinue.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each call handles at most one pending tutorial step, the first one IsNeedGuide reports,
    /// checked in the order 3, 5, 8, 9, 10, 14.
    /// </summary>
    public void FreshGuide()
    {
        // 引导
        if (Window_Guide.IsNeedGuide(GuideStepNum._3) && mTerrainObjDic.ContainsKey(22))
        {
            // Step 3 applies only while a terrain button exists at position 22; the guide's
            // callback taps that terrain.
            MapItemObj terrainObj = mTerrainObjDic[22];
            Window_Guide.CheckGuide(GuideStepNum._3, terrainObj.View.transform, terrainObj.Button, () => {
                BtnEvt_ClickTerrainItem(22);
            }, false, 0f, 30f, 0f);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._5))
        {
            // Step 5 points at the develop button of the first hero row and feeds the first hero
            // in the develop list.
            Button button = mPanelHeros.HeroObjList[0].BtnDevelop;
            int heroPos = PlayerPrefsBridge.Instance.DevelopAccessor.DevelopHeroList[0];
            Window_Guide.CheckGuide(GuideStepNum._5, button.transform, button, () => {
                mPanelHeros.BtnEvt_FeedHero(heroPos);
            });
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._8))
        {
            // Steps 8 and 9 have no target; finishing one calls FreshGuide again so the next
            // pending step follows.
            Window_Guide.CheckGuide(GuideStepNum._8, null, null, () => {
               FreshGuide();
            });
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._9))
        {
            Window_Guide.CheckGuide(GuideStepNum._9, null, null, () => {
               FreshGuide();
            });
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._10))
        {
            // Step 10 hands over to the hero panel's own guide when done; step 14 hands over
            // directly.
            Window_Guide.CheckGuide(GuideStepNum._10, null, null, () => {
               mPanelHeros.FreshGuide();
            });
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._14))
        {
            mPanelHeros.FreshGuide();
        }


        
    }
    /// <summary>
    /// The reply handler is registered before the request is sent.
    /// </summary>
    private void BtnEvt_EndMap()
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.MapEnd, (BinaryReader ios) => {
            mViewObj.BtnContinue.gameObject.SetActive(false);
            SymmetricPacket.S2C_MapEnd msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_MapEnd>(SymmetricEnum.MapEnd, ios);
            // Clears the loading flag on UIRootMgr once the reply arrives.
            UIRootMgr.Instance.IsLoading = false;

            // A positive DevelopEnd runs the achievement and module-open checks, and each check
            // stores the value in its callback.
            if (msg.DevelopEnd > 0) {
                AchieveAccessor accessor = PlayerPrefsBridge.Instance.AchieveAccessor;
                accessor.CheckAchieveFinish(CAchievement.ConEnum.DevelopEnd, 0, () => {
                    accessor.DevelopEnd = msg.DevelopEnd;
                });
                GameConditionMgr.CheckModuleOpen(CModuleOpen.ConditionEnum.FinishDevelop,() => {
                    Panel_ModuleOpen.DevelopEnd = msg.DevelopEnd;
                }); 
                  
            }
           

            DungeonMapAccessor accessorMap = PlayerPrefsBridge.Instance.DungeonMapAccessor;
            // A positive guide map index means play continues on another map inside this window.
            if (accessorMap.CurGuideDungeonMapIdx > 0)
            {
                // Terrain taps stay off until the second tween below finishes.
                mClickItem = false;
                CMapData mapData = CMapData.Fetcher.GetCMapDataNoCopy(accessorMap.CurGuideDungeonMapIdx);
                if (mapData==null)
                {
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(
                        () =>
                        {
                            CloseWindow();
                        }
                        , LangMgr.GetText("游戏配置丢失，请重新启动游戏"));
                    return;
                }

                mViewObj.TextureMapM.gameObject.SetActive(true);
                mViewObj.TextureMapM.texture = GetAsset<Texture2D>(SharedAsset.Instance.LoadSpritePart<Texture2D>(mapData.Pic));
                // Fades the overlay by tweening the material's _DissolveThreshold from 1 to 0 over
                // 1.5 seconds, then hides it and rebuilds the window on the new map.
                DOTween.To(new DOSetter<float>((x)=>{mViewObj.TextureMapM.material.SetFloat("_DissolveThreshold", x);}), 1,0, 1.5f)
                .onComplete = new DG.Tweening.TweenCallback(()=>{
                    // Skipped if the window was closed while the tween ran.
                    if(!IsOpened){
                        return;
                    }
                    mViewObj.TextureMapM.gameObject.SetActive(false);
                    InitMap(accessorMap.CurGuideDungeonMapIdx);
                });

                // An empty tween used as a 2-second timer, so it ends after the 1.5-second map
                // switch; it re-enables taps and opens the map's hero dialog if one is set.
                DOTween.To(new DOSetter<float>((x)=>{}),1,0,2f)
                .onComplete = new DG.Tweening.TweenCallback(()=>{
                    if(!IsOpened){
                        return;
                    }
                    mClickItem = true;
                    if (mapData.Dialog.Length > 0)
                    {
                        UIRootMgr.Instance.OpenWindow<Window_HeroDialog>(WinName.Window_HeroDialog).OpenWindow(mapData.Dialog, mapData.DialogHero, mapData.DialogPos, null);
                    }
                });

            } else {
                // Without a guide map, the develop-finish window lists the drops and closes this
                // window when it finishes.
                UIRootMgr.Instance.OpenWindow<Window_HeroDevelopFinish>(WinName.Window_HeroDevelopFinish).OpenWindow(msg.Dops, () => {
                    CloseWindow();
                });
            }
   
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_MapEnd(mMapIdx));
    }

    /// <summary>
    /// Rereads all terrain items and sets each button's visibility from IsShow. Positions in
    /// terrainPosList that are now shown get their new-marker animation restarted, e.g. list [4]
    /// with item 4 now shown makes button 4 appear and its marker play.
    /// </summary>
    private void FreshTerrainItems(List<int> terrainPosList)
    {
        CMapData mapData = CMapData.Fetcher.GetCMapDataNoCopy(mMapIdx);
        mTerrainItemDic = PlayerPrefsBridge.Instance.DungeonMapAccessor.GetMapTerrainItemDic(mapData);

        List<MapTerrainItem> terrainItemList = new List<MapTerrainItem>(mTerrainItemDic.Values);
        for (int i = 0; i < terrainItemList.Count; i++)
        {
            MapTerrainItem item = terrainItemList[i];
            // Relies on every item's Pos already having a button created in InitMap.
            mTerrainObjDic[item.Pos].Root.gameObject.SetActive(item.IsShow());
            if (terrainPosList.Contains(item.Pos) && item.IsShow())
            {
                mTerrainObjDic[item.Pos].TextNew.gameObject.SetActive(true);
                mTerrainObjDic[item.Pos].TextNew.DORestart();
            }
        }
    }

    private void BtnEvt_ClickTerrainItem(int pos)
    {
        // Ignored while a map transition runs.
        if (!mClickItem)
        {
            return;
        }
        // A tap clears the new marker.
        mTerrainObjDic[pos].TextNew.gameObject.SetActive(false);
        MindTreeNode terrainNode = MindTreeMapCtrl.Instance.GetNodeByPos(pos);
        if (terrainNode != null)
        {
            // Runs the node's child steps; a missing node is only logged.
            MindTreeMapCtrl.Instance.StartDoList(terrainNode.ChildNode);
        }
        else
        {
            TDebug.LogError(string.Format("此地图节点丢失不存在:[{0}]", pos));
        }
    }
    /// 不是使用带窗口list所以写进text里
    private List<string> mMsgList = new List<string>();
    /// <summary>
    /// Reused buffer for joining the log lines.
    /// </summary>
    private StringBuilder mStrBuilder = new StringBuilder();

    /// <summary>
    /// Keeps the last three messages: after "a", "b", "c", calling ShowMsg("d") leaves b, c, d.
    /// needClear drops earlier lines first, so ShowMsg(x, true) leaves only x, and with an empty
    /// string that shows one blank line.
    /// </summary>
    public void ShowMsg(string msg, bool needClear = false)
    {
        if (needClear)
        {
            mMsgList.Clear();
        }
        mMsgList.Add(msg);
        if (mMsgList.Count > 3)
        {
            mMsgList.RemoveAt(0);
        }
        mStrBuilder.Clear();
        for (int i = 0; i < mMsgList.Count; i++)
        {
            // Adds a newline after every line except the last, so there is no trailing blank line.
            if (i < mMsgList.Count - 1)
            {
                mStrBuilder.AppendLine(mMsgList[i]);
            }
            else
            {
                mStrBuilder.Append(mMsgList[i]);
            }
        }
      
        mViewObj.TextMsg.text = mStrBuilder.ToString();
        // The height follows the text so the scroll content fits it; the width stays fixed at
        // 853.3.
        mViewObj.TextMsg.GetComponent<RectTransform>().sizeDelta = new Vector2(853.3f, mViewObj.TextMsg.preferredHeight);

        // A value of 0 scrolls to the bottom so the newest line is visible.
        mViewObj.ScrollView.verticalNormalizedPosition = 0;
    }

    /// <summary>
    /// One terrain button created from the Part_GuideMapItem template.
    /// </summary>
    public class MapItemObj : SmallViewObj
    {
        public Button Button;
        public Text TextName;
        public Transform Root;
        public RectTransform RectTransform;
        public DOTweenAnimation TextNew;

        public MapItemObj()
        {

        }
        public override void Init(UIViewBase view)
        {
            // Returns early if already initialised, so reused instances keep their bound fields.
            if (View != null)
            {
                return;
            }
            base.Init(view);
            Button = view.GetCommon<Button>("Button");
            TextName = view.GetCommon<Text>("TextName");
            Root = view.GetCommon<Transform>("Root");
            TextNew = view.GetCommon<DOTweenAnimation>("TextNew");
            RectTransform = view.GetComponent<RectTransform>();

        }
    }
    public class ViewObj
    {
        public RawImage TextureMap;
        public TextureButton BtnTitle;
        public Text TextMsg;
        public Button BtnBack;
        public Button BtnQA;
        public RectTransform RootMap;
        public GameObject Part_GuideMapItem;
        /// <summary>
        /// Shown only once the map can end.
        /// </summary>
        public TextButton BtnContinue;
        public GameObject PanelHeros;
        public ScrollRect ScrollView ;
        public DOTweenAniGroup MapSwitchAni;
        /// <summary>
        /// Overlay that shows the next map's picture during the dissolve transition.
        /// </summary>
        public RawImage TextureMapM;

        public ViewObj(UIViewBase view)
        {
            if (TextureMap != null)
            {
                return;
            }
            TextureMap = view.GetCommon<RawImage>("TextureMap");
            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            TextMsg = view.GetCommon<Text>("TextMsg");
            BtnBack = view.GetCommon<Button>("BtnBack");
            BtnQA = view.GetCommon<Button>("BtnQA");
            RootMap = view.GetCommon<RectTransform>("RootMap");
            Part_GuideMapItem = view.GetCommon<GameObject>("Part_GuideMapItem");
            BtnContinue = view.GetCommon<TextButton>("BtnContinue");
            PanelHeros = view.GetCommon<GameObject>("PanelHeros");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            MapSwitchAni = view.GetCommon<DOTweenAniGroup>("MapSwitchAni");
            TextureMapM = view.GetCommon<RawImage>("TextureMapM");
        }
    }
}
