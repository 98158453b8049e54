using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 窗口基类：由 UIRootMgr.OpenWindow 创建（mViewBase 为窗口根上的视图），各窗口的 OpenWindow 调 OpenWin 打开。
/// </summary>
public class WindowBase : UIEntity
{
    /// <summary>
    /// 窗口根上的视图
    /// </summary>
    protected internal UIViewBase mViewBase;

    /// <summary>
    /// OpenWindowWithHide 打开时隐藏的窗口，以 OpenHide 关闭时重新显示
    /// </summary>
    public List<WindowBase> HideWindows = new List<WindowBase>();

    private Dictionary<SymmetricEnum, ServPacketHander> mServPackHanderDic;
    private Dictionary<PrefsSnapShotEventType, Action> mSnapshotHanderDic;
    protected List<TLoader> mAssetLoaderList = new List<TLoader>();
    private List<SubPanel> mSubPanelList = new List<SubPanel>();
    private WindowBase mCurChildWindow;
    private AreaClick mAreaClick;

    public bool IsOpened
    {
        get { return IsOpening; }
    }

    protected WindowBase CurChildWindow
    {
        get { return mCurChildWindow; }
    }

    /// <summary>
    /// 显示窗口并放到最上层，登记到打开列表；语言变了时刷新常量文本，再刷新信息（FreshInfo 的重写在打开时打开子面板、注册回包）
    /// </summary>
    protected void OpenWin()
    {
        // Activate and register the window before refreshing, so FreshInfo runs on a visible
        // window that is already at the top.
        gameObject.SetActive(true);
        UIRootMgr.Instance.AddOpenWindow(this);
        BaseOpen();
        FreshInfo();
    }

    /// <summary>
    /// 关闭窗口：关子窗口和子面板，隐藏，注销协议/快照回调，释放资源，移出打开列表；
    /// OpenHide 时重新显示打开本窗口时隐藏的窗口
    /// </summary>
    public virtual void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        // Closing a window that is not open does nothing, so a repeated close is harmless.
        if (!IsOpening)
        {
            return;
        }
        // NotCloseChild leaves the child window open and still referenced as the current child.
        if (mCurChildWindow != null && actionType != CloseActionType.NotCloseChild)
        {
            mCurChildWindow.CloseWindow(CloseActionType.None);
            mCurChildWindow = null;
        }
        for (int i = 0; i < mSubPanelList.Count; i++)
        {
            mSubPanelList[i].ClosePanel();
        }
        // The window is hidden before its loaders are released and its handlers removed.
        gameObject.SetActive(false);
        for (int i = 0; i < mAssetLoaderList.Count; i++)
        {
            if (mAssetLoaderList[i] != null)
            {
                mAssetLoaderList[i].Release();
            }
        }
        mAssetLoaderList.Clear();
        if (mServPackHanderDic != null)
        {
            foreach (var it in mServPackHanderDic)
            {
                // Each code this window registered is unregistered by passing null.
                GameClient.Instance.RegisterNetCodeHandlerSym(it.Key, null);
            }
            mServPackHanderDic = null;
        }
        if (mSnapshotHanderDic != null)
        {
            foreach (var it in mSnapshotHanderDic)
            {
                PlayerPrefsBridge.Instance.RemoveSnapShotHandler(it.Key, it.Value);
            }
            mSnapshotHanderDic = null;
        }
        // The window leaves the open list before the windows it hid are shown again.
        UIRootMgr.Instance.RemoveOpenWindow(this);
        if (actionType == CloseActionType.OpenHide)
        {
            for (int i = 0; i < HideWindows.Count; i++)
            {
                // Only hidden windows that are still open are shown again. Those closed in the
                // meantime stay inactive.
                if (HideWindows[i] != null && HideWindows[i].IsOpening)
                {
                    HideWindows[i].gameObject.SetActive(true);
                }
            }
            // Other close types leave HideWindows untouched.
            HideWindows.Clear();
        }
        BaseClose();
    }

    /// <summary>
    /// 注册网络协议处理回调（同 SubPanel），关闭时注销
    /// </summary>
    public void RegisterNetCodeHandlerSym(SymmetricEnum netcode, ServPacketHander hander)
    {
        if (mServPackHanderDic == null)
        {
            mServPackHanderDic = new Dictionary<SymmetricEnum, ServPacketHander>();
        }
        // Registering the same code again replaces the stored handler, so only the last one is
        // unregistered on close.
        mServPackHanderDic[netcode] = hander;
        GameClient.Instance.RegisterNetCodeHandlerSym(netcode, hander);
    }

    /// <summary>
    /// 注册SnapShot处理回调（同 SubPanel），关闭时移除
    /// </summary>
    public void RegisterSnapShotHandler(PrefsSnapShotEventType ty, Action handler)
    {
        if (mSnapshotHanderDic == null)
        {
            mSnapshotHanderDic = new Dictionary<PrefsSnapShotEventType, Action>();
        }
        mSnapshotHanderDic[ty] = handler;
        PlayerPrefsBridge.Instance.RegisterSnapShotHandler(ty, handler);
    }

    /// <summary>
    /// 加载TLoader资源（同 SubPanel：每个 Url 只保留一个加载器，关闭时释放）
    /// </summary>
    public T GetAsset<T>(TLoader loader) where T : UnityEngine.Object
    {
        if (loader == null)
        {
            return null;
        }
        bool addFlag = true;
        for (int i = 0; i < mAssetLoaderList.Count; i++)
        {
            if (mAssetLoaderList[i] != null && mAssetLoaderList[i].Url == loader.Url)
            {
                // A loader with a Url that is already kept is released and not stored, so the list
                // holds at most one loader per Url.
                addFlag = false;
                loader.Release();
            }
        }
        if (addFlag)
        {
            mAssetLoaderList.Add(loader);
        }
        return loader.ResultObjTo<T>();
    }

    /// <summary>
    /// 把视图中已有的物体作为子面板
    /// </summary>
    protected T AddSubPanel<T>(GameObject panelObj) where T : SubPanel
    {
        T panel = panelObj.CheckAddComponent<T>();
        // Adding the same panel twice registers it only once, so ClosePanel runs once per panel.
        if (!mSubPanelList.Contains(panel))
        {
            mSubPanelList.Add(panel);
        }
        return panel;
    }

    /// <summary>
    /// 在 parent 下复制一份面板模板作为子面板
    /// </summary>
    protected T AddSubPanel<T>(GameObject prefab, Transform parent) where T : SubPanel
    {
        return AddSubPanel<T>(Instantiate(prefab, parent));
    }

    /// <summary>
    /// 打开子页签窗口：换掉当前子窗口（调用者再调它的 OpenWindow）
    /// </summary>
    protected T OpenChildTabWindow<T>(WinName winName, CloseUIEvent closeEvent = CloseUIEvent.None) where T : WindowBase
    {
        T win = UIRootMgr.Instance.OpenWindow<T>(winName, closeEvent);
        // The current child is closed only when a different window replaces it. Asking for the
        // same window again keeps it open.
        if (mCurChildWindow != null && mCurChildWindow != win)
        {
            mCurChildWindow.CloseWindow(CloseActionType.None);
        }
        mCurChildWindow = win;
        return win;
    }

    public void SetAreaClick(AreaClick areaClick)
    {
        mAreaClick = areaClick;
    }

    protected void SetAreaClickActive(bool isActive)
    {
        if (mAreaClick != null)
        {
            mAreaClick.SetAreaClickActive(isActive);
        }
    }

    public void RemoveRegistAreaClick()
    {
        if (mAreaClick != null)
        {
            mAreaClick.RemoveRegistAreaClick();
        }
    }
}
