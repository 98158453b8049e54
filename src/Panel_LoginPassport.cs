/*
 * Runs the passport login panel, which shows either a saved-token view or an account and password
 * view. Both views send an HTTPS request, the account login or the token check. On success each
 * stores the returned token, host and port and calls SwitchServerAndEnterGame to send EnterGame to
 * the game server. Replies come back through handlers registered with GameClient:
 * SnapshotLoginWait shows a queue countdown, EnterGame opens role creation or sends EnterLobby,
 * and EnterLobby starts the role and closes the parent window. RegisterEnterGame(true) runs before
 * each attempt so the wait and EnterGame handlers exist, and S2C_EnterGame removes them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using LitJson;
using static SymmetricPacket;
using UnityEngine;
using UnityEngine.UI;

public class Panel_LoginPassport : MonoBehaviour
{
    /// <summary>
    /// Looks up the panel's widgets by name from the UIViewBase; InitPanel builds it only on the
    /// first call and reuses it afterwards.
    /// </summary>
    public class ViewObj
    {
        public TextButton BtnLogin;
        public TextButton BtnFindAccount;
        public TextButton BtnRegister;

        public InputField AccountInput;

        public InputField PasswordInput;

        public Text TextTitleServer;
        public Text TextCurServer;
        public TextButton BtnSwitchServer;

        public TextButton BtnVerifyToken;
        public TextButton BtnSwitchUser;

        public GameObject VerifyToken;
        public GameObject VerifyAccount;

        public Text TextTitleAccount;
        public Text TextTitlePassword;

        public ViewObj(UIViewBase view)
        {
            BtnLogin = view.GetCommon<TextButton>("BtnLogin");
            BtnFindAccount = view.GetCommon<TextButton>("BtnFindAccount");
            BtnRegister = view.GetCommon<TextButton>("BtnRegister");

            AccountInput = view.GetCommon<InputField>("AccountInput");

            PasswordInput = view.GetCommon<InputField>("PasswordInput");

            TextTitleServer = view.GetCommon<Text>("TextTitleServer");
            TextCurServer = view.GetCommon<Text>("TextCurServer");
            BtnSwitchServer = view.GetCommon<TextButton>("BtnSwitchServer");

            BtnSwitchUser = view.GetCommon<TextButton>("BtnSwitchUser");
            BtnVerifyToken = view.GetCommon<TextButton>("BtnVerifyToken");

            VerifyToken = view.GetCommon<GameObject>("VerifyToken");
            VerifyAccount = view.GetCommon<GameObject>("VerifyAccount");

            TextTitleAccount = view.GetCommon<Text>("TextTitleAccount");
            TextTitlePassword = view.GetCommon<Text>("TextTitlePassword");
        }
    }

    /// <summary>
    /// Null until InitPanel runs; Update checks it before touching the inputs.
    /// </summary>
    private ViewObj mViewObj;
    private string mAccount;
    /// <summary>
    /// Assigned from plain strings and cast back to string in S2C_EnterGame, so Estring converts
    /// both ways.
    /// </summary>
    private Estring mPassword;

    private Window_Login mFatherWindow;

    //登录排队
    private int mMyWaitIndex = 0;
    /// <summary>
    /// Handle of the running queue countdown, kept so it can be stopped when a newer wait snapshot
    /// arrives, the wait is abandoned, or EnterGame arrives. mMyWaitIndex above is this client's
    /// queue number, 0 meaning not yet assigned.
    /// </summary>
    private Coroutine mRankNumCountDownCor;

    #region 初始化,面板显示,面板刷新

    /// <summary>
    /// Can run more than once: the view lookup is cached, but the EnterLobby handler and click
    /// bindings are set again on each call. The stored token decides which view opens.
    /// </summary>
    public void InitPanel(Window_Login fatherWindow)
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(GetComponent<UIViewBase>());

        mFatherWindow = fatherWindow;

        //锁定角色返回
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.EnterLobby, S2C_EnterLobby);

        mFatherWindow.CentreRegisterAdapt(mViewObj.AccountInput, mViewObj.PasswordInput);

        mViewObj.BtnSwitchServer.SetOnAduioClick(BtnEvt_OpenServerList);

        InitText();
        FreshInput();
        FreshCurServer();

        // PlayerPrefs returns string.Empty when no token was ever saved, so empty means no token.
        if (PassportToken != string.Empty) //有永久票据，就验证永久票据
        {
            TurnToVerifyToken();
        }
        else
        {
            TrunToVerifyAccount();
        }
    }

    /// <summary>
    /// With true it installs the handlers for the login-wait snapshot and the EnterGame reply. With
    /// false it clears both by registering null and stops the queue countdown, which is how
    /// abandoning the queue works.
    /// </summary>
    public void RegisterEnterGame(bool isAddRegister)
    {
        //锁定角色返回
        if (isAddRegister)
        {
            GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotLoginWait, S2C_SnapshotLoginWait);
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.EnterGame, S2C_EnterGame);
        }
        else
        {
            GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotLoginWait, null);
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.EnterGame, null);
            if (mRankNumCountDownCor != null)
                StopCoroutine(mRankNumCountDownCor);
        }
    }

    /// <summary>
    /// Every label passes through LangMgr.GetText, keyed by its Chinese source text.
    /// </summary>
    void InitText()
    {
        mViewObj.TextTitleServer.text = LangMgr.GetText("服务器：");

        mViewObj.TextTitleAccount.text = LangMgr.GetText("账号");
        mViewObj.AccountInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入账号");

        mViewObj.TextTitlePassword.text = LangMgr.GetText("密码");
        mViewObj.PasswordInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入密码");

        mViewObj.BtnFindAccount.TextBtn.text = LangMgr.GetText("找回账号");
        mViewObj.BtnLogin.TextBtn.text = LangMgr.GetText("登录");
        mViewObj.BtnRegister.TextBtn.text = LangMgr.GetText("注册");
        mViewObj.BtnSwitchServer.TextBtn.text = LangMgr.GetText("切换");
        mViewObj.BtnSwitchUser.TextBtn.text = LangMgr.GetText("切换账号");
        mViewObj.BtnVerifyToken.TextBtn.text = LangMgr.GetText("开始游戏");
    }

    /// <summary>
    /// Loads the saved account and password into both the input fields and the cached members.
    /// </summary>
    public void FreshInput()
    {
        mAccount = PassportAccount;
        mPassword = PassportPassword;

        mViewObj.AccountInput.text = PassportAccount;

        mViewObj.PasswordInput.text = PassportPassword;
    }

    ///切换账号输入信息视图
    void TrunToVerifyAccount()
    {
        // The token setter saves at once, so leaving the token view discards the token for good
        // and the next InitPanel opens the account view.
        PassportToken = string.Empty;

        mViewObj.VerifyAccount.SetActive(true);
        mViewObj.VerifyToken.SetActive(false);

        mViewObj.BtnRegister.SetOnAduioClick(BtnEvt_ToResigter);
        mViewObj.BtnLogin.SetOnAduioClick(BtnEvt_PassportLogin);

        mViewObj.BtnFindAccount.SetOnAduioClick(BtnEvt_FindAccount);
    }

    ///切换到永久票据登陆界面
    void TurnToVerifyToken()
    {
        mViewObj.VerifyAccount.SetActive(false);
        mViewObj.VerifyToken.SetActive(true);

        // Switching user clears the token through TrunToVerifyAccount.
        mViewObj.BtnSwitchUser.SetOnAduioClick(TrunToVerifyAccount);

        mViewObj.BtnVerifyToken.SetOnAduioClick(() =>
        {
            if (IsServerCanEnter())
            {
                // Handlers go in before the request so the EnterGame reply after the server switch
                // has somewhere to land.
                RegisterEnterGame(true);
                VerifyToken(PassportToken);
            }
        });
    }

    public void FreshCurServer()
    {
        var curServer = ServerAreaInfo.GetCurServer();

        // Shows "name(status)", for example a server named S1 whose status text is Open reads
        // "S1(Open)"; with no current server it shows "无".
        mViewObj.TextCurServer.text = (curServer != null ? string.Format("{0}({1})", curServer.name, curServer.GetEnterStatus().GetDesc()) : "无");
    }

    void BtnEvt_OpenServerList()
    {
        var wChooseServer = UIRootMgr.Instance.OpenWindow<Window_ChooseServer>(WinName.Window_ChooseServer);
        // The callback ignores regionId and simply rereads the current server for the label.
        wChooseServer.OpenWindow(ServerAreaInfo.ServerList, (regionId) =>
        {
            FreshCurServer();
        });
    }

    #endregion

    #region OnClick事件

    public void BtnEvt_ToResigter() //点击账号注册按钮
    {
        if (mFatherWindow != null)
            mFatherWindow.TurnToRegister();
    }

    public void BtnEvt_FindAccount() //点击忘记密码按钮
    {
        if (mFatherWindow != null)
            mFatherWindow.OpenResetPassword();
    }

    /// <summary>
    /// Fills the inputs and then goes through the same validation and login path as a click.
    /// </summary>
    public void BtnEvt_LoginByAuto(string accound, string password)
    {
        mViewObj.AccountInput.text = accound;
        mViewObj.PasswordInput.text = password;
        BtnEvt_PassportLogin();
    }

    public void BtnEvt_PassportLogin()
    {
        // Credentials come from the inputs, not from PlayerPrefs; they are saved only after a
        // successful HTTPS reply.
        mAccount = mViewObj.AccountInput.text;
        mPassword = mViewObj.PasswordInput.text;

        // A format error stops the login only when ShowStatus returns true; if it returns false,
        // checking goes on.
        if (!GameUtils.validateUserName(mAccount))
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOGIN_WARN_PASSPORT_USERNAME_FORMAT_ERROR))
            {
                return;
            }
        }

        if (!GameUtils.validatePassword(mPassword))
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOGIN_WARN_PASSPORT_PASSWD_FORMAT_ERROR))
            {
                return;
            }

        }

        if (!IsServerCanEnter())
        {
            return;
        }

        // The handlers stay registered even if the HTTPS request later fails.
        RegisterEnterGame(true);
        Login(Application.productName, mAccount, mPassword);
    }

    public bool IsServerCanEnter()
    {
        TDebug.Log("暂时关闭登录前服务器状态检测");
        return true;
    }

    #endregion

    #region SendNet

    /// <summary>
    /// Sends the stored token for the current server's region. A transport error clears the token
    /// and shows the account view. An expired-token errCode shows an OK box whose button opens the
    /// account view. Any other errCode only shows a message. Success stores the renewed token, host
    /// and port and switches server.
    /// </summary>
    void VerifyToken(string token)
    {
        Action<object> handleDel = httpsData =>
        {
            var httpsOutData = (HttpsOutData)httpsData;

            // Loading is hidden first so every branch below leaves it off.
            UIRootMgr.Instance.IsLoading = false;

            if (string.IsNullOrEmpty(httpsOutData.wwwErr))
            {
                if (httpsOutData.errCode > 0)
                {
                    if (httpsOutData.errCode == ServerStatusCode.LOGIN_WARN_PASSPORT_TOKEN_HAS_EXPIRED)
                    {
                        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(TrunToVerifyAccount, httpsOutData.errCode); //永久票据过期，切换到账号输入界面
                    }
                    else
                    {
                        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(httpsOutData.errCode);
                    }
                }
                else
                {
                    try
                    {
                        var loginData = JsonMapper.ToObject<HttpsLoginMsg>(httpsOutData.body.ToJson());
                        PassportToken = loginData.token;

                        ServerAreaInfo.CurServerHost = loginData.host;
                        ServerAreaInfo.CurServerPort = loginData.port;

                        SwitchServerAndEnterGame();
                    }
                    catch
                    {
                        // A reply body that cannot be parsed clears the token, so the next
                        // InitPanel opens the account view.
                        PassportToken = string.Empty; //解析错误视为永久票据过期
                        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("VerifyToken失败");
                    }
                }
            }
            else
            {
                //Token验证失败无法进入游戏
                PassportToken = string.Empty;
                TrunToVerifyAccount();
            }
        };

        UIRootMgr.Instance.IsLoading = true;

        ServerArea serverArea = ServerAreaInfo.GetCurServer();
        LoadDataFromHTTPS.Instance.HttpsVerifyToken(serverArea.regionId, token, handleDel);
    }

    /// <summary>
    /// Same reply shape as VerifyToken, but failures only show messages and never change the view
    /// or token. On success the credentials are saved and flushed before the server switch.
    /// </summary>
    void Login(string appName, string account, string password)
    {
        Action<object> handleDel = httpsData =>
        {
            HttpsOutData httpsOutData = (HttpsOutData)httpsData;

            UIRootMgr.Instance.IsLoading = false;

            if (string.IsNullOrEmpty(httpsOutData.wwwErr))
            {
                if (httpsOutData.errCode > 0)
                {
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(httpsOutData.errCode);
                }
                else
                {
                    try
                    {
                        var loginData = JsonMapper.ToObject<HttpsLoginMsg>(httpsOutData.body.ToJson());

                        PassportToken = loginData.token;

                        ServerAreaInfo.CurServerHost = loginData.host;
                        ServerAreaInfo.CurServerPort = loginData.port;

                        // Saves the members mAccount and mPassword set by BtnEvt_PassportLogin,
                        // not this method's parameters.
                        SaveAccountAndPassowrd();

                        // Flushes account and password, whose setters do not save; the token
                        // setter already saved itself.
                        PlayerPrefs.Save();

                        //FullDebug需要在登录前切换模式，不然无法正常加载配置表
                        if (TUtils.MDEncode(account) == "6d759ce180b0f08d098036e50261abcc" && password.StartsWith("FULL_DEBUG_PASS_PREFIX"))
                        {
                            GameClient.AppMode = AppModeType.FullDebug;
                            GameClient.Instance.SetAppMode(false);
                        }

                        // Also set again in S2C_EnterGame from mAccount.
                        PlayerPrefsBridge.Instance.PlayerPassportAccount = account;

                        SwitchServerAndEnterGame();
                    }
                    catch
                    {
                        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("服务器列表获取失败");
                    }
                }

            }
            else
            {
                // Transport errors are shown as raw text and logged.
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(httpsOutData.wwwErr);

                TDebug.LogErrorFormat("Login:{0}", httpsOutData.wwwErr);
            }
        };

        UIRootMgr.Instance.IsLoading = true;
        ServerArea serverArea = ServerAreaInfo.GetCurServer();

        LoadDataFromHTTPS.Instance.HttpsLogin(appName, account, password, serverArea.regionId, serverArea.serverId, handleDel);
    }

    /// <summary>
    /// Only stages the values; Login calls PlayerPrefs.Save right after.
    /// </summary>
    void SaveAccountAndPassowrd()
    {
        PassportAccount = mAccount;
        PassportPassword = mPassword;
    }

    #endregion

    #region SendListenCode

    //快照登录排队
    public void S2C_SnapshotLoginWait(BinaryReader ios)
    {
        // The server answered with a queue position, so the loading overlay goes away.
        UIRootMgr.Instance.IsLoading = false;

        var snapshotLoginWait = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotLoginWait>(SnapshotEnum.SnapshotLoginWait, ios);

        Action del = () =>
        {
            TDebug.LogInEditor("放弃排队");
            RegisterEnterGame(false);
        };

        // SwitchServerAndEnterGame resets the number to 0, so the first snapshot fixes it as
        // MaxIndex + 10 and later snapshots keep it. Example: MaxIndex 200 gives 210; LastIndex
        // 150 then gives waitNum 60, and any LastIndex of 209 or more clamps to 1.
        if (mMyWaitIndex == 0)
        {
            mMyWaitIndex = snapshotLoginWait.MaxIndex + 10;
        }

        TDebug.LogInEditor("最近进入的号码牌:" + snapshotLoginWait.LastIndex + "|最大号码牌:" + snapshotLoginWait.MaxIndex);

        var waitNum = Mathf.Max(1, mMyWaitIndex - snapshotLoginWait.LastIndex);

        // This status is the flag the countdown polls and S2C_EnterGame checks.
        UIRootMgr.Instance.MessageBox.MyMessageStatus = MessageStatus.LoginWait;

        // Each snapshot restarts the countdown with fresh numbers.
        if (mRankNumCountDownCor != null)
            StopCoroutine(mRankNumCountDownCor);

        mRankNumCountDownCor = StartCoroutine(RankNumCountDown(waitNum, del));
    }

    /// <summary>
    /// Ticks once a second, at most 10 times, and ends early once the message box leaves LoginWait.
    /// Each tick divides by rank_pass_num before decreasing: with waitNum 60 and rank_pass_num 5,
    /// timeDown is 12 and 55 is shown. The box's 放弃 button runs del, which unregisters the
    /// handlers.
    /// </summary>
    IEnumerator RankNumCountDown(int waitNum, Action del)
    {
        WaitForSeconds waitForSeconds = new WaitForSeconds(1f);

        for (int i = 0; i < 10; i++)
        {
            if (UIRootMgr.Instance.MessageBox.MyMessageStatus != MessageStatus.LoginWait) yield break;

            var timeDown = waitNum / GameConstUtils.rank_pass_num;
            waitNum = Mathf.Max(waitNum - GameConstUtils.rank_pass_num, 1);

            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(del, CLobbyDialogue.GetDescStr("desc_login_wait", waitNum.ToString(), TUtility.TimeSecondsToDayStr_LCD(timeDown)), Color.black, "放弃");
            yield return waitForSeconds;
        }
    }

    //响应回家
    public void S2C_EnterGame(BinaryReader ios)
    {
        // Reply to EnterGame, possibly after a queue.
        UIRootMgr.Instance.IsLoading = false;

        TDebug.Log(UIRootMgr.Instance.MessageBox.MyMessageStatus.ToString());

        // The queue box is closed only if it is still showing the queue.
        if (UIRootMgr.Instance.MessageBox.MyMessageStatus == MessageStatus.LoginWait)
        {
            UIRootMgr.Instance.MessageBox.CloseWindow();
            UIRootMgr.Instance.MessageBox.MyMessageStatus = MessageStatus.Normal;

            if (mRankNumCountDownCor != null)
                StopCoroutine(mRankNumCountDownCor);
        }

        // Handlers are removed once used, so another attempt needs RegisterEnterGame(true) again.
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.EnterGame, null);
        GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotLoginWait, null);

        var packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_EnterGame>(SymmetricEnum.EnterGame, ios);

        //FullDebug需要在登录前切换模式，不然无法正常加载配置表
        if (TUtils.MDEncode(mAccount) == "6d759ce180b0f08d098036e50261abcc" && ((string)mPassword).StartsWith("FULL_DEBUG_PASS_PREFIX"))
        {
            GameClient.AppMode = AppModeType.FullDebug;
            GameClient.Instance.SetAppMode(false);
        }

        PlayerPrefsBridge.Instance.PlayerPassportAccount = mAccount;

        // Without a role, role creation opens and closes every other window. Otherwise EnterLobby
        // is sent with the token, and its reply reaches S2C_EnterLobby, registered in InitPanel.
        if (packet.NeedCreateRole) //没有角色，创角上线
        {
            UIRootMgr.Instance.IsLoading = false;

            var window = UIRootMgr.Instance.OpenWindow<Window_CreateRole>(WinName.Window_CreateRole, CloseUIEvent.CloseAll);
            window.OpenWindow(false);
        }
        else //有角色，正常上线
        {
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_EnterLobby(PassportToken), true);
        }
    }

    //响应回家
    public void S2C_EnterLobby(BinaryReader ios)
    {
        // Final step of login: starts entering the role and closes the parent login window.
        UIRootMgr.Instance.IsLoading = false;
        MainUIMgrContainer.StartUI.StartEnterRole();
        mFatherWindow.CloseWindow(CloseActionType.None);
    }

    #endregion

    /// <summary>
    /// Called after the HTTPS callbacks store the new host and port in ServerAreaInfo. Resetting
    /// mMyWaitIndex lets the next wait snapshot assign a fresh queue number.
    /// </summary>
    public void SwitchServerAndEnterGame()
    {
        mMyWaitIndex = 0;
        UIRootMgr.Instance.IsLoading = true;
        var packet = MessageBridge.Instance.C2S_EnterGame(PassportToken);

        GameClient.Instance.SwitchServer(packet);
    }

    /// <summary>
    /// Empty means no token. The setter saves immediately, unlike the account and password setters.
    /// </summary>
    public static string PassportToken
    {
        get
        {
            return PlayerPrefs.GetString("PassportToken", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("PassportToken", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Set only after a successful login; saved by the PlayerPrefs.Save call in Login.
    /// </summary>
    public static string PassportAccount
    {
        get
        {
            return PlayerPrefs.GetString("PassportAccount", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("PassportAccount", value);
        }
    }

    public static string PassportPassword
    {
        get
        {
            return PlayerPrefs.GetString("PassportPassword", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("PassportPassword", value);
        }
    }

    /// <summary>
    /// Forces the account field to lowercase every frame while it is non-empty, so "Abc" becomes
    /// "abc" and BtnEvt_PassportLogin reads lowercase.
    /// </summary>
    void Update()
    {
        if (mViewObj != null && mViewObj.AccountInput.text != string.Empty)
        {
            mViewObj.AccountInput.text = mViewObj.AccountInput.text.ToLower();
        }
    }
}
