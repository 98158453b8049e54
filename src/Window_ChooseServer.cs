/*
 * Shows the server list in a scrolling view next to the current server, and reports the server the
 * player picks. OpenWindow builds the view wrapper once from the window's own UIViewBase, opens
 * the window and calls InitServerList with the list and a callback. The scroller calls
 * FreshScrollItem for each index it needs; that method recycles or creates an entry, fills it and
 * records it in mServerObjDic by index. Choosing a server stores it as current, invokes the
 * callback with its region id and closes the window, while the back and close buttons instead
 * return the login window to its login view.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Window_ChooseServer : WindowBase
{

    public class ViewObj
    {
        public GameObject Part_ItemServer;
        public UIScroller Scroller;
        public Transform RootItem;

        public GameObject CurServer;
        public TextButton BtnSwitchPassport;
        public Button BtnClose;

        public Text TextTitle;
        public Text TextTitleCurServer;
        public Text TextTitleList;

        public ViewObj(UIViewBase view)
        {
            Part_ItemServer = view.GetCommon<GameObject>("Part_ItemServer");
            Scroller = view.GetCommon<UIScroller>("Scroller");
            RootItem = view.GetCommon<Transform>("RootItem");

            CurServer = view.GetCommon<GameObject>("CurServer");
            BtnSwitchPassport = view.GetCommon<TextButton>("BtnSwitchPassport");

            BtnClose = view.GetCommon<Button>("BtnClose");

            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTitleCurServer = view.GetCommon<Text>("TextTitleCurServer");
            TextTitleList = view.GetCommon<Text>("TextTitleList");
        }
    }

    public class ServerItemObj : ItemIndexObj
    {
        public Text TextServer;
        public Text TextState;
        public TextButton BtnChoose;

        /// <summary>
        /// Region and status are copied from the bound ServerArea, so the entry keeps them after it
        /// is filled.
        /// </summary>
        public int RegionId;
        public ServerAreaInfo.RegionStatus Status;

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);

            TextServer = view.GetCommon<Text>("TextServer");
            TextState = view.GetCommon<Text>("TextState");
            BtnChoose = view.GetCommon<TextButton>("BtnChoose");
        }

        public void InitItem(ServerArea server)
        {
            TextServer.text = server.name;
            RegionId = server.regionId;
            // The raw status value is cast to the enum, and the enum's description text is shown.
            Status = (ServerAreaInfo.RegionStatus)server.status;
            TextState.text = Status.GetDesc();
        }
    }

    private ServerItemObj mCurServer;
    private ViewObj mViewObj;
    private List<ServerArea> mServerList = new List<ServerArea>();
    /// <summary>
    /// Maps a row index to the entry currently showing that row; Reset empties it before each new
    /// list.
    /// </summary>
    private Dictionary<int, ServerItemObj> mServerObjDic = new Dictionary<int, ServerItemObj>();

    /// <summary>
    /// Callback given to OpenWindow; it receives the chosen region id.
    /// </summary>
    private Action<int> mChooseServerDel;


    public Window_ChooseServer()
    {
    }

    public void OpenWindow(List<ServerArea> serverList, Action<int> onChooseServer)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        }

        OpenWin();
        InitServerList(serverList, onChooseServer);
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("服务器列表");
        mViewObj.BtnSwitchPassport.TextBtn.text = LangMgr.GetText("返回");
        mViewObj.TextTitleCurServer.text = LangMgr.GetText("当前服务器");
        mViewObj.TextTitleList.text = LangMgr.GetText("服务器列表");
        base.FreshConstText();
    }

    public void InitServerList(List<ServerArea> serverList, Action<int> onChooseServer)
    {
        UIExtend.SetOnAduioClick(mViewObj.BtnSwitchPassport, Btn_ReLogin);
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, Btn_ReLogin);

        // The current-server entry is a fixed object in the layout, wrapped once and reused across
        // opens.
        if (mCurServer == null)
        {
            mCurServer = new ServerItemObj();
            mCurServer.Init(mViewObj.CurServer.GetComponent<UIViewBase>());
        }
        mChooseServerDel = onChooseServer;
        mServerList = serverList;

        // The index map is cleared before the scroller is initialised with the new count, so
        // entries from an earlier list are not kept.
        Reset();
        mViewObj.Scroller.Init(FreshScrollItem, serverList.Count);
        // The current-server row is refilled from ServerAreaInfo on each open, and its button
        // reselects that same server.
        var server = ServerAreaInfo.GetCurServer();
        mCurServer.InitItem(server);
        UIExtend.SetOnAduioClick(mCurServer.BtnChoose, () =>
        {
            Btn_ChooseServer(server);
        });
    }

    public void FreshScrollItem(int index)
    {
        // Out-of-range or null rows are logged and skipped; e.g. with 10 servers, index 10 returns
        // here.
        if (index >= mServerList.Count || mServerList[index] == null)
        {
            TDebug.LogError($"Item不存在；index:{index}");
            return;
        }

        ServerItemObj item;
        // Entries from the scroller's unused queue are reused first; new ones are instantiated
        // from Part_ItemServer under RootItem only when the queue is empty.
        if (mViewObj.Scroller._unUsedQueue.Count > 0)
        {
            item = (ServerItemObj)mViewObj.Scroller._unUsedQueue.Dequeue();
        }
        else
        {
            item = new ServerItemObj();
            item.Init(mViewObj.Scroller.GetNewObj(mViewObj.RootItem, mViewObj.Part_ItemServer));
        }
        item.Scroller = mViewObj.Scroller;
        item.Index = index;
        mViewObj.Scroller._itemList.Add(item);

        item.InitItem(mServerList[index]);
        int tempIndex = index;
        var server = mServerList[index];
        UIExtend.SetOnAduioClick(item.BtnChoose, () =>
        {
            Btn_ChooseServer(server);
        });

        // Adds the entry or overwrites the existing one, so the map holds the latest entry built
        // for each row.
        if (!mServerObjDic.ContainsKey(index))
        {
            mServerObjDic.Add(index, item);
        }
        else
        {
            mServerObjDic[index] = item;
        }
    }

    public void Reset()
    {
        mServerObjDic.Clear();
    }

    /// <summary>
    /// Stores the region as current before invoking the callback, then closes the window.
    /// </summary>
    public void Btn_ChooseServer(ServerArea server)
    {
        ServerAreaInfo.SetCurServer(server.regionId);

        //回调
        if (mChooseServerDel != null)
        {
            mChooseServerDel.Invoke(server.regionId);
        }

        CloseWindow();
    }

    new public void CloseWindow()
    {
        base.CloseWindow();
    }

    /// <summary>
    /// If the login window is open it is sent back to its login view; the window closes in either
    /// case through the base close.
    /// </summary>
    public void Btn_ReLogin()
    {
        var winLogin = UIRootMgr.Instance.GetOpenWindow<Window_Login>(WinName.Window_Login);
        if (winLogin != null)
        {
            winLogin.TurnToLogin();
        }

        base.CloseWindow();
    }





}
