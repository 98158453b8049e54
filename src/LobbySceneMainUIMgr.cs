/*
 * Builds the lobby's main screen from a prefab on the first _Init call and keeps it in step with
 * player data. _Init attaches and initializes the three lobby panels and the add-diamond button
 * only once. Every call then refreshes the top bar and calls TurnToMainLobby, which closes the
 * open windows other than the message box and up tips, then replays the lobby's weather, badges,
 * guide and animation. Update polls the static SendEnterBottingOver flag to refresh once after the
 * enter snapshot, and it counts down the drop tips. Instance is set in Awake, so it is null until
 * the component has woken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大厅主界面管理：角色进入游戏后由 StartSceneMainUIMgr.StartEnterRole 创建并调用 _Init。
/// 视图 WindowBundle/LobbySceneMainUIMgr 中有大厅面板、大厅动画、新功能提示、顶部角色信息和掉落提示。
/// </summary>
public class LobbySceneMainUIMgr : BaseMainUIMgr
{
    /// <summary>
    /// Resolves each widget once by name through GetCommon, so these strings must match the object
    /// names in the lobby prefab.
    /// </summary>
    public class ViewObj
    {
        public GameObject Panel_LobbyUI;
        public GameObject Panel_LobbyAnimation;
        public GameObject Panel_ModuleOpen;

        //顶部角色信息
        public Text TextGold;
        public Text TextDiamond;
        public Text TextPotential;
        public Text TextStamina;
        public GameObject BtnAddDiamond;

        //掉落提示
        public GameObject DropTips;
        public Transform RootDrop;
        public GameObject Part_ItemGoodsDrop;

        public ViewObj(UIViewBase view)
        {
            Panel_LobbyUI = view.GetCommon<GameObject>("Panel_LobbyUI");
            Panel_LobbyAnimation = view.GetCommon<GameObject>("Panel_LobbyAnimation");
            Panel_ModuleOpen = view.GetCommon<GameObject>("Panel_ModuleOpen");

            TextGold = view.GetCommon<Text>("TextGold");
            TextDiamond = view.GetCommon<Text>("TextDiamond");
            TextPotential = view.GetCommon<Text>("TextPotential");
            TextStamina = view.GetCommon<Text>("TextStamina");
            BtnAddDiamond = view.GetCommon<GameObject>("BtnAddDiamond");

            DropTips = view.GetCommon<GameObject>("DropTips");
            RootDrop = view.GetCommon<Transform>("RootDrop");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
        }
    }

    /// <summary>
    /// 掉落提示显示的秒数
    /// </summary>
    private const float DROP_SHOW_TIME = 2f;

    /// <summary>
    /// Set in Awake and stays null before that; MainUIMgrContainer.LobbyUI hands it out as is.
    /// </summary>
    private static LobbySceneMainUIMgr mInstance;
    public static LobbySceneMainUIMgr Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// 进入游戏的快照(EnterBotting)收完时置为 true，大厅据此刷新一次
    /// </summary>
    public static bool SendEnterBottingOver;

    public Panel_LobbyUI PanelLobby;
    public Panel_LobbyAnimation PanelLobbyAnimation;
    public Panel_ModuleOpen PanelModuleOpen;

    private ViewObj mViewObj;
    /// <summary>
    /// The drop icons shown so far; AddDropInstantiate receives this list and its result replaces
    /// it.
    /// </summary>
    private List<Part_ItemGoodsDrop> mDropList = new List<Part_ItemGoodsDrop>();
    /// <summary>
    /// Seconds left before DropTips hides; a value at or below zero means no countdown is running.
    /// </summary>
    private float mDropLeftTime;

    /// <summary>
    /// 没有打开的窗口（提示框和飘字除外）时在大厅主界面
    /// </summary>
    public bool IsInMainLobby
    {
        // Rebuilds the open-window list on each read, so every read walks all WinName values.
        get { return GetOpenWindows().Count == 0; }
    }

    private void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// 进入大厅：第一次加载大厅视图并初始化各面板，然后刷新角色信息并回到大厅主界面
    /// </summary>
    public override void _Init()
    {
        // The view is built only once, so later calls skip straight to the refreshes below. If the
        // prefab fails to load, the method returns before anything is set up and mViewObj stays
        // null, so the next call tries again.
        if (mViewObj == null)
        {
            TLoader loader = AssetsLoader.Instance.LoadAssetSync(AssetsLoader.GetBundleName(BundleType.WindowBundle), "LobbySceneMainUIMgr", typeof(GameObject));
            GameObject prefab = loader == null ? null : loader.ResultObjTo<GameObject>();
            if (prefab == null)
            {
                return;
            }
            GameObject obj = Instantiate(prefab, transform);
            obj.name = prefab.name;
            mViewObj = new ViewObj(obj.GetComponent<UIViewBase>());

            // Attaches the panel scripts to the prefab's objects, and each panel gets InitPanel
            // before any refresh below uses it.
            PanelLobby = mViewObj.Panel_LobbyUI.CheckAddComponent<Panel_LobbyUI>();
            PanelLobbyAnimation = mViewObj.Panel_LobbyAnimation.CheckAddComponent<Panel_LobbyAnimation>();
            PanelModuleOpen = mViewObj.Panel_ModuleOpen.CheckAddComponent<Panel_ModuleOpen>();
            PanelLobby.InitPanel();
            PanelLobbyAnimation.InitPanel();
            PanelModuleOpen.InitPanel();
            // 加钻石按钮：打开充值
            mViewObj.BtnAddDiamond.GetComponent<Button>().SetOnAduioClick(() =>
                UIRootMgr.Instance.OpenWindow<WindowBig_Charge>(WinName.WindowBig_Charge, CloseUIEvent.None).OpenWindow());
        }
        // 新功能提示按已通过的评定判断是否开放
        Panel_ModuleOpen.DevelopEnd = PlayerPrefsBridge.Instance.AchieveAccessor.DevelopEnd;
        // Runs after DevelopEnd is set on the line above, because the open-module tips are judged
        // against it.
        PanelModuleOpen.FreshModuleOpenTips();
        SetButtonAddDiamond(true);
        FreshTopRoleInfo();
        FreshStaminaNum();
        // Every _Init ends in the main lobby state, even if windows were open before.
        TurnToMainLobby();
    }

    private void Update()
    {
        // The flag is static and can be raised before the view exists. It is consumed only once
        // mViewObj is built, so the refresh waits for _Init instead of being lost.
        if (SendEnterBottingOver && mViewObj != null)
        {
            SendEnterBottingOver = false;
            FreshTopRoleInfo();
            FreshStaminaNum();
            PanelLobby.FreshBadge();
        }
        if (mDropLeftTime > 0)
        {
            // Counts down by frame time. With DROP_SHOW_TIME at 2 and 50 frames a second, the tips
            // hide on about the 100th frame. The inner test fires once, because later frames see a
            // value at or below zero and skip the block.
            mDropLeftTime -= Time.deltaTime;
            if (mDropLeftTime <= 0)
            {
                mViewObj.DropTips.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 关闭所有窗口（含引导），回到大厅主界面
    /// </summary>
    public void TurnToMainLobby()
    {
        List<WindowBase> openList = GetOpenWindows();
        for (int i = 0; i < openList.Count; i++)
        {
            // Closes the windows that GetOpenWindows found before the lobby panels refresh, so the
            // message box and up tips stay open.
            openList[i].CloseWindow(CloseActionType.None);
        }
        PanelLobby.ShowWeather = true;
        PanelLobby.UpdateWeahter();
        PanelLobby.SwitchArrowAni(true);
        PanelLobby.FreshBadge();
        PanelLobby.FreshGuide();
        PanelLobbyAnimation.PlayAnimaiton();
        PanelModuleOpen.ShowModuleOpenTips();
    }

    private List<WindowBase> GetOpenWindows()
    {
        List<WindowBase> openList = new List<WindowBase>();
        // Asks UIRootMgr about every WinName value and keeps those with an open window. The
        // message box and up tips are skipped, so they never count as leaving the main lobby.
        foreach (WinName winName in Enum.GetValues(typeof(WinName)))
        {
            if (winName == WinName.Window_MessageBox || winName == WinName.Window_UpTips)
            {
                continue;
            }
            WindowBase win = UIRootMgr.Instance.GetOpenListWindow(winName);
            if (win != null)
            {
                openList.Add(win);
            }
        }
        return openList;
    }

    #region 打开功能界面
    public void OpenHeroDevelopWindow()
    {
        UIRootMgr.Instance.OpenWindow<Window_HeroDevelop>(WinName.Window_HeroDevelop, CloseUIEvent.CloseAll).OpenWindow();
    }

    /// <summary>
    /// 晋级赛数据未拉取或已过期时先拉取，回包后再打开
    /// </summary>
    public void OpenGradeRace()
    {
        if (PlayerPrefsBridge.Instance.GradeRaceAccessor.IsNeedPullGradeRace())
        {
            // The handler unregisters itself before opening the window, so a later PullGradeRace
            // reply does not open the window again. It also clears UIRootMgr's loading flag.
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullGradeRace, delegate (System.IO.BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullGradeRace, null);
                UIRootMgr.Instance.OpenWindow<WindowBig_GradeRace>(WinName.WindowBig_GradeRace, CloseUIEvent.CloseAll).OpenWindow();
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullGradeRace(), true);
            // On this path the window opens only from the reply handler.
            return;
        }
        UIRootMgr.Instance.OpenWindow<WindowBig_GradeRace>(WinName.WindowBig_GradeRace, CloseUIEvent.CloseAll).OpenWindow();
    }

    public void OpenTravel()
    {
        UIRootMgr.Instance.OpenWindow<Window_TravelList>(WinName.Window_TravelList, CloseUIEvent.CloseAll).OpenWindow();
    }
    #endregion

    #region 顶部角色信息
    public void FreshTopRoleInfo()
    {
        GamePlayer player = PlayerPrefsBridge.Instance.PlayerData;
        mViewObj.TextGold.text = TUtility.GetLargerNumStr(player.Gold);
        mViewObj.TextDiamond.text = TUtility.GetLargerNumStr(player.Diamond);
        mViewObj.TextPotential.text = TUtility.GetLargerNumStr(player.Potential);
    }

    /// <summary>
    /// 远征体力：当前/上限
    /// </summary>
    public void FreshStaminaNum()
    {
        int stamina = PlayerPrefsBridge.Instance.DevelopAccessor.GetCurStamina();
        // For example, 3 stamina with a max of 10 shows "3/10"; the value is not capped at the
        // max.
        mViewObj.TextStamina.text = string.Format("{0}/{1}", stamina, GameConstUtils.max_travel_stamina);
    }

    /// <summary>
    /// 显示或隐藏加钻石按钮
    /// </summary>
    public void SetButtonAddDiamond(bool isShow)
    {
        mViewObj.BtnAddDiamond.SetActive(isShow);
    }
    #endregion

    #region 提示
    public void ShowDropInfoWithIcon(GoodsDrop drop)
    {
        ShowDropInfoWithIcon(new List<GoodsDrop>() { drop });
    }

    /// <summary>
    /// 显示获得的物品图标和数量 DROP_SHOW_TIME 秒，新的替换旧的
    /// </summary>
    public void ShowDropInfoWithIcon(List<GoodsDrop> drops)
    {
        // Null or empty input leaves the current tips and timer untouched.
        if (drops == null || drops.Count == 0)
        {
            return;
        }
        mDropList = TAppUtility.Instance.AddDropInstantiate(mDropList, mViewObj.Part_ItemGoodsDrop, mViewObj.RootDrop, drops, true);
        mViewObj.DropTips.SetActive(true);
        // Resetting the timer makes each new drop restart the full two seconds instead of adding
        // to the time left.
        mDropLeftTime = DROP_SHOW_TIME;
    }

    /// <summary>
    /// 新达成的成就：飘字提示成就名（step 为达成的阶段）
    /// </summary>
    public void ShowNewFinishAchieve(CAchievement achieve, int step)
    {
        // The step is clamped into the name array: with three names, step 5 shows Names[2] and
        // step -1 shows Names[0].
        string name = achieve.Names[Mathf.Clamp(step, 0, achieve.Names.Length - 1)];
        UIRootMgr.Instance.Window_UpTips.InitTips(LangMgr.GetTextFormat("达成成就：{0}", name), Color.green);
    }

    /// <summary>
    /// 大厅提示：依次在跑马灯中播放
    /// </summary>
    public void AppendLobbyTips(string tips)
    {
        // Each tip is stamped with the current time in milliseconds.
        UIRootMgr.Instance.Window_UpTips.InitBannerTips(tips, AppTimer.CurTimeStampMsSecond, false);
    }
    #endregion
}
