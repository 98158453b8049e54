using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI 根管理：按 WinName 缓存窗口（视图从 WindowBundle 加载），管理打开列表、加载遮罩、提示框和图集。
/// </summary>
public class UIRootMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and stays null until then; if more than one UIRootMgr wakes, the last one wins.
    /// </summary>
    private static UIRootMgr mInstance;
    public static UIRootMgr Instance
    {
        get { return mInstance; }
    }

    public bool ShowWeatherEffect;
    public bool IsNight;
    public bool TopMasking;
    public bool IsReconnecting;
    public Camera MyUICam;

    private Transform mWindowRoot;
    private GameObject mLoadingMask;
    private Transform mAtlasRoot;
    private Dictionary<WinName, WindowBase> mWindowDic = new Dictionary<WinName, WindowBase>();
    private List<WindowBase> mOpenList = new List<WindowBase>();
    private Dictionary<string, SpritePrefab> mAtlasDic = new Dictionary<string, SpritePrefab>();
    private Window_MessageBox mMessageBox;
    private Window_UpTips mUpTips;
    private Window_Introduce mIntroduce;
    private Window_GoodsIntroduce mGoodsIntroduce;
    private Window_ItemInfo mItemInfo;

    private void Awake()
    {
        mInstance = this;
        // 夜间模式由系统界面存进 PlayerPrefs；夜间不显示天气
        IsNight = PlayerPrefs.GetInt("IsNight", 0) == 1;
        // Weather effects are off whenever night mode is on.
        ShowWeatherEffect = !IsNight;
        mWindowRoot = NewChild("UIRoot").transform;
        mLoadingMask = NewChild("Loading");
        // Starts hidden, so IsLoading is false until someone sets it.
        mLoadingMask.SetActive(false);
        MyUICam = NewChild("UICamera").AddComponent<Camera>();
        mAtlasRoot = NewChild("Atlas").transform;
        // The atlas root stays inactive, so the placeholder atlas objects under it are never
        // shown.
        mAtlasRoot.gameObject.SetActive(false);
    }

    private GameObject NewChild(string name)
    {
        GameObject obj = new GameObject(name);
        // Passing false keeps the new child's local position, rotation and scale.
        obj.transform.SetParent(transform, false);
        return obj;
    }

    /// <summary>
    /// 等待服务器回复时的模态遮罩
    /// </summary>
    public bool IsLoading
    {
        get { return mLoadingMask.activeSelf; }
        set { mLoadingMask.SetActive(value); }
    }

    /// <summary>
    /// 取窗口（首次从 WindowBundle 加载视图并挂上 T），按 closeEvent 关闭其他窗口；不打开它，由调用者调 OpenWindow
    /// </summary>
    public T OpenWindow<T>(WinName winName, CloseUIEvent closeEvent = CloseUIEvent.None) where T : WindowBase
    {
        WindowBase win;
        // The null check also catches a cached window whose object was destroyed, so its view is
        // loaded again.
        if (!mWindowDic.TryGetValue(winName, out win) || win == null)
        {
            GameObject obj = LoadWindowObj(winName.ToString());
            if (obj == null)
            {
                return null;
            }
            // The cache is keyed only by winName. A later call with the same name but a different
            // T gets null from the cast below.
            win = obj.AddComponent<T>();
            win.mViewBase = obj.GetComponent<UIViewBase>();
            mWindowDic[winName] = win;
        }
        if (closeEvent == CloseUIEvent.CloseAll)
        {
            // Iterate over a copy, because CloseWindow removes each window from mOpenList during
            // the loop.
            List<WindowBase> openList = new List<WindowBase>(mOpenList);
            for (int i = 0; i < openList.Count; i++)
            {
                // The requested window, the message box and the up tips survive CloseAll.
                if (openList[i] != win && openList[i] != mMessageBox && openList[i] != mUpTips)
                {
                    openList[i].CloseWindow(CloseActionType.None);
                }
            }
        }
        return win as T;
    }

    /// <summary>
    /// 取窗口并隐藏 hideWins 中已打开的窗口；该窗口以 CloseActionType.OpenHide 关闭时重新显示它们
    /// </summary>
    public T OpenWindowWithHide<T>(WinName winName, WinName[] hideWins) where T : WindowBase
    {
        T win = OpenWindow<T>(winName);
        for (int i = 0; i < hideWins.Length; i++)
        {
            WindowBase hide = GetOpenListWindow(hideWins[i]);
            // A window never hides itself. Hidden windows stay in the open list and are only
            // deactivated.
            if (hide != null && hide != win)
            {
                hide.gameObject.SetActive(false);
                win.HideWindows.Add(hide);
            }
        }
        return win;
    }

    public T GetOpenWindow<T>(WinName winName) where T : WindowBase
    {
        return GetOpenListWindow(winName) as T;
    }

    public T GetOpenListWindow<T>(WinName winName) where T : WindowBase
    {
        return GetOpenListWindow(winName) as T;
    }

    /// <summary>
    /// 打开列表中的窗口，没打开时为 null
    /// </summary>
    public WindowBase GetOpenListWindow(WinName winName)
    {
        WindowBase win;
        if (mWindowDic.TryGetValue(winName, out win) && mOpenList.Contains(win))
        {
            return win;
        }
        return null;
    }

    /// <summary>
    /// WindowBase.OpenWin 调用：登记并放到最上层
    /// </summary>
    public void AddOpenWindow(WindowBase win)
    {
        // Remove then Add moves an already open window to the end of the list, which is the
        // topmost place.
        mOpenList.Remove(win);
        mOpenList.Add(win);
        win.transform.SetParent(mWindowRoot, false);
    }

    public void RemoveOpenWindow(WindowBase win)
    {
        mOpenList.Remove(win);
    }

    /// <summary>
    /// 刷新所有打开的窗口
    /// </summary>
    public void FreshInfoInOpenWindow()
    {
        // Iterate over a copy in case a FreshInfo opens or closes windows and so changes
        // mOpenList.
        List<WindowBase> openList = new List<WindowBase>(mOpenList);
        for (int i = 0; i < openList.Count; i++)
        {
            openList[i].FreshInfo();
        }
    }

    /// <summary>
    /// 把拖动中的物体放到窗口的最上层
    /// </summary>
    public void SetRootInTopLobby(WinName winName, Transform trans, bool worldPositionStays)
    {
        WindowBase win;
        if (mWindowDic.TryGetValue(winName, out win) && win != null)
        {
            trans.SetParent(win.transform, worldPositionStays);
        }
    }

    public Window_MessageBox MessageBox
    {
        get
        {
            // Loaded once and cached here. OpenWindow only fetches the window; the caller still
            // has to open it.
            if (mMessageBox == null)
            {
                mMessageBox = OpenWindow<Window_MessageBox>(WinName.Window_MessageBox);
            }
            return mMessageBox;
        }
    }

    public Window_UpTips Window_UpTips
    {
        get
        {
            if (mUpTips == null)
            {
                mUpTips = OpenWindow<Window_UpTips>(WinName.Window_UpTips);
            }
            return mUpTips;
        }
    }

    public Window_Introduce Introduce
    {
        get
        {
            if (mIntroduce == null)
            {
                // This popup is not stored in mWindowDic or the open list. It is set up with Init
                // instead of OpenWin.
                GameObject obj = LoadWindowObj("Window_Introduce");
                if (obj != null)
                {
                    mIntroduce = obj.AddComponent<Window_Introduce>();
                    mIntroduce.Init();
                }
            }
            return mIntroduce;
        }
    }

    public Window_GoodsIntroduce GoodsIntroduce
    {
        get
        {
            if (mGoodsIntroduce == null)
            {
                GameObject obj = LoadWindowObj("Window_GoodsIntroduce");
                if (obj != null)
                {
                    mGoodsIntroduce = obj.AddComponent<Window_GoodsIntroduce>();
                    mGoodsIntroduce.Init();
                }
            }
            return mGoodsIntroduce;
        }
    }

    /// <summary>
    /// 物品详情：视图自带 Window_ItemInfo，调用方显示后 ShowItemInfo，点遮罩隐藏
    /// </summary>
    public Window_ItemInfo ItemInfo
    {
        get
        {
            if (mItemInfo == null)
            {
                GameObject obj = LoadWindowObj("Window_ItemInfo");
                if (obj != null)
                {
                    // The view already carries Window_ItemInfo, so it is fetched rather than
                    // added.
                    mItemInfo = obj.GetComponent<Window_ItemInfo>();
                    mItemInfo.Init();
                }
            }
            return mItemInfo;
        }
    }

    /// <summary>
    /// 从 WindowBundle 加载视图，复制到 UI 根下（先隐藏）；缺视图时 AssetsLoader 已记错误，返回 null
    /// </summary>
    private GameObject LoadWindowObj(string assetName)
    {
        TLoader loader = AssetsLoader.Instance.LoadAssetSync(AssetsLoader.GetBundleName(BundleType.WindowBundle), assetName, typeof(GameObject));
        GameObject prefab = loader == null ? null : loader.ResultObjTo<GameObject>();
        if (prefab == null)
        {
            return null;
        }
        // The copy is created under the UI root and kept hidden until OpenWin activates it.
        GameObject obj = Instantiate(prefab, mWindowRoot);
        // Drops the "(Clone)" suffix, so GetCommon can match the root by its asset name.
        obj.name = assetName;
        obj.SetActive(false);
        if (obj.GetComponent<UIViewBase>() == null)
        {
            TDebug.LogError("视图根上没有 UIViewBase:" + assetName);
        }
        return obj;
    }

    #region 图集（美术占位：按名字给空白精灵）
    private SpritePrefab GetAtlas(string atlasName)
    {
        SpritePrefab atlas;
        // One placeholder atlas per name, created on first request and reused afterwards.
        if (!mAtlasDic.TryGetValue(atlasName, out atlas))
        {
            GameObject obj = new GameObject(atlasName);
            obj.transform.SetParent(mAtlasRoot, false);
            atlas = obj.AddComponent<SpritePrefab>();
            mAtlasDic.Add(atlasName, atlas);
        }
        return atlas;
    }

    public SpritePrefab CommonAtlas { get { return GetAtlas("CommonAtlas"); } }
    public SpritePrefab HeadIconAtlas { get { return GetAtlas("HeadIconAtlas"); } }
    public SpritePrefab SpellAtlas { get { return GetAtlas("SpellAtlas"); } }
    public SpritePrefab FoodPlantAtlas { get { return GetAtlas("FoodPlantAtlas"); } }
    public SpritePrefab ItemIconAtlas { get { return GetAtlas("ItemIconAtlas"); } }
    public SpritePrefab TowerAtlas { get { return GetAtlas("TowerAtlas"); } }
    public SpritePrefab FoodAtlas { get { return GetAtlas("FoodAtlas"); } }
    public SpritePrefab RecruitMapAtlas { get { return GetAtlas("RecruitMapAtlas"); } }
    public SpritePrefab FoodSeedAtlas { get { return GetAtlas("FoodSeedAtlas"); } }
    public SpritePrefab EventBookAtlas { get { return GetAtlas("EventBookAtlas"); } }
    public SpritePrefab DrawCardAtlas { get { return GetAtlas("DrawCardAtlas"); } }
    public SpritePrefab BattleAtlas { get { return GetAtlas("BattleAtlas"); } }
    public SpritePrefab CareerAtlas { get { return GetAtlas("CareerAtlas"); } }
    public SpritePrefab RaceIconAtlas { get { return GetAtlas("RaceIconAtlas"); } }
    public SpritePrefab TravelMiniMapAtlas { get { return GetAtlas("TravelMiniMapAtlas"); } }
    #endregion
}
