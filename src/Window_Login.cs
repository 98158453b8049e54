/*
 * Runs the login window: opening it binds the named UI children, shows the version text, opens the
 * server notice when required, switches to the passport login panel and requests the region server
 * list over HTTPS. The passport and register panels sit side by side, and the public methods
 * switch between them, each time passing this window to the panel's InitPanel. The passport panel
 * component is created on first use and reused afterwards. The region response fills
 * ServerAreaInfo.ServerList and calls mLoginPanel.FreshCurServer, so the login panel must already
 * exist when the callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

//登录窗口
public class Window_Login : WindowBase
{
    /// <summary>
    /// Holds references to child objects, each looked up once by name through GetCommon when the
    /// view object is built.
    /// </summary>
    public class ViewObj
    {
        public Text TextVersion;
        public Button NoticeBtn;
        public Transform RootCentre;
        public GameObject RootTop;
        public GameObject VertifyLoading;
        public GameObject LoginPassport;
        public Transform RegisterPanel;
        public Text TitlePassport;
        public Text TitleRegister;
        public Text TextVertifyLoading;
        public ViewObj(UIViewBase view)
        {
            TextVersion = view.GetCommon<Text>("TextVersion");
            NoticeBtn = view.GetCommon<Button>("NoticeBtn");
            RootCentre = view.GetCommon<Transform>("RootCentre");
            LoginPassport = view.GetCommon<GameObject>("LoginPassport");
            RegisterPanel = view.GetCommon<Transform>("RegisterPanel");
            RootTop = view.GetCommon<GameObject>("RootTop");
            VertifyLoading = view.GetCommon<GameObject>("VertifyLoading");
            TitlePassport = view.GetCommon<Text>("TitlePassport");
            TitleRegister = view.GetCommon<Text>("TitleRegister");
            TextVertifyLoading = view.GetCommon<Text>("TextVertifyLoading");
        }
    }
    private ViewObj mViewObj;
    private string mToken = string.Empty;
    internal Panel_LoginPassport mLoginPanel;
    private Panel_Register mRegisterPanel;

    public Window_Login() { }
    // 打开窗口
    public void OpenWindow()
    {
        // The view object is built only on the first open and reused when the window is opened
        // again.
        if (null == mViewObj)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init();
    }

    void Init()
    {
        mViewObj.NoticeBtn.SetOnAduioClick(BtnEvt_Notice);
        mViewObj.TextVersion.text = ServerInfo.GetVersionString();
        if(ServerInfo.NeedOpenNotice())
        {
            BtnEvt_Notice();
        }
        // TurnToLogin must run before RegionInfo, because the region callback calls mLoginPanel,
        // which TurnToLogin creates.
        TurnToLogin();
        RegionInfo(Application.productName);
    }

    public override void FreshConstText()
    {
        mViewObj.TextVertifyLoading.text = LangMgr.GetText("获取服务器信息");
        base.FreshConstText();
    }

    private void RegionInfo(string appName)
    {
        // The callback checks in order: a non-empty wwwErr is a network failure, an errCode above
        // zero shows that code in a message box, and anything else is parsed as the server list.
        // The loading indicator is hidden after every branch.
        System.Action<object> cb = (httpsData)=>
        {
            HttpsOutData data = (HttpsOutData)httpsData;
            UIRootMgr.Instance.IsLoading = false;
            if (string.IsNullOrEmpty(data.wwwErr))
            {
                if(data.errCode > 0)
                {
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(data.errCode);
                }
                else
                {
                    try
                    {
                        // The body is turned back into JSON text and mapped to HttpsRegionInfoMsg.
                        // Any exception from the mapping or the refresh shows a failure box whose
                        // OK action is GameClient.LoginOutGame.
                        HttpsRegionInfoMsg regionMsg = LitJson.JsonMapper.ToObject<HttpsRegionInfoMsg>(data.body.ToJson());
                        ServerAreaInfo.ServerList = regionMsg.regionInfo;
                        mLoginPanel.FreshCurServer();
                    }
                    catch (System.Exception rex)
                    {
                        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(GameClient.Instance.LoginOutGame, LangMgr.GetText("获取服务器信息失败"));
                        TDebug.LogErrorFormat("RegionInfo:{0}", rex.Message);
                    }
                }
            }
            else
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(GameClient.Instance.LoginOutGame, string.Format("获取服务器信息失败，请检查网络:{0}", data.wwwErr));
                TDebug.LogErrorFormat("获取服务器列表失败:{0}", data.wwwErr);
            }
            mViewObj.VertifyLoading.SetActive(false);
        };
        // The loading indicator is shown before the request is sent and is hidden at the end of
        // the callback.
        mViewObj.VertifyLoading.SetActive(true);
        LoadDataFromHTTPS.Instance.HttpsRegionInfo(appName, cb);
    }
    #region Button event
    public void BtnEvt_Notice()
    {
        UIRootMgr.Instance.OpenWindow<Window_ServerNotice>(WinName.Window_ServerNotice, CloseUIEvent.None).OpenWindow();
    }

    /// <summary>
    /// Hides the centre root, makes sure the passport component exists and re-initialises it, then
    /// returns it to the caller.
    /// </summary>
    public Panel_LoginPassport TurnPlatformLoginSuccess()
    {
        mViewObj.RootCentre.gameObject.SetActive(false);
        if (null == mLoginPanel)
        {
            mLoginPanel = mViewObj.LoginPassport.CheckAddComponent<Panel_LoginPassport>();
        }
        mLoginPanel.InitPanel(this);
        return mLoginPanel;
    }

    public void WaitSDKLoginResult()
    {
        mViewObj.RootCentre.gameObject.SetActive(false);
    }

    public void TurnToLogin()
    {
        mViewObj.TitlePassport.text = LangMgr.GetText("通行证");
        mViewObj.RootCentre.gameObject.SetActive(true);
        mViewObj.LoginPassport.SetActive(true);
        if (null == mLoginPanel)
        {
            mLoginPanel = mViewObj.LoginPassport.CheckAddComponent<Panel_LoginPassport>();
        }
        mLoginPanel.InitPanel(this);
    }

    public void TurnToRegister()
    {
        mViewObj.TitleRegister.text = LangMgr.GetText("注 册");
        mViewObj.LoginPassport.SetActive(false);
        mViewObj.RegisterPanel.gameObject.SetActive(true);
        // Unlike the login panel, this is not guarded by a null check, so CheckAddComponent runs
        // on every switch to the register panel.
        mRegisterPanel = mViewObj.RegisterPanel.gameObject.CheckAddComponent<Panel_Register>();
        mRegisterPanel.InitPanel(this);
    }

    public void CloseRegister()
    {
        mViewObj.LoginPassport.SetActive(true);
        mViewObj.RegisterPanel.gameObject.SetActive(false);
        // Relies on mLoginPanel having been created earlier, which Init does through TurnToLogin.
        mLoginPanel.InitPanel(this);
    }

    public void OpenResetPassword()
    {
        mViewObj.RootCentre.gameObject.SetActive(false);
        UIRootMgr.Instance.OpenWindow<Window_ResetPassword>(WinName.Window_ResetPassword, CloseUIEvent.None).OpenWindow();
    }

    public void CentreRegisterAdapt(params InputField[] intputFields)
    {
        // Attaches the keyboard adaptation component to the centre root, or reuses it if present,
        // and registers the given input fields with it.
        mViewObj.RootCentre.gameObject.CheckAddComponent<WindowAdaptMobileKeyBoard>().Register(mViewObj.RootCentre.gameObject, intputFields);
    }
    #endregion
}
