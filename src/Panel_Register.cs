/*
 * Account registration form shown from the login window: it fills labels, checks input, posts the
 * registration over HTTPS and, on success, hands the credentials to the passport login panel and
 * closes itself. InitPanel must run first, since it builds the widget lookup, stores the parent
 * window and wires the buttons. BtnEvt_Register checks that the passwords match, then the username
 * format, then the password format, and calls Register, whose callback handles the reply. Update
 * lowercases the account field every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Register : MonoBehaviour
{

    public class ViewObj
    {
        public TextButton BtnRegister;
        public TextButton BtnExit;

        public InputField AccountInput;
        public InputField PasswordInput;
        public InputField ConfirmPasswordInput;

        public Text TextTitleAccount;
        public Text TextTitlePassword;
        public Text TextTitleConfirmPassword;
        
        public ViewObj(UIViewBase view)
        {
            if (BtnRegister != null)
            {
                return;
            }
            BtnRegister = view.GetCommon<TextButton>("BtnRegister");
            BtnExit = view.GetCommon<TextButton>("BtnExit");
            AccountInput = view.GetCommon<InputField>("AccountInput");
            PasswordInput = view.GetCommon<InputField>("PasswordInput");
            ConfirmPasswordInput = view.GetCommon<InputField>("ConfirmPasswordInput");
            TextTitleAccount = view.GetCommon<Text>("TextTitleAccount");
            TextTitlePassword = view.GetCommon<Text>("TextTitlePassword");
            TextTitleConfirmPassword = view.GetCommon<Text>("TextTitleConfirmPassword");
        }
    }

    private ViewObj mViewObj;

    private string mAccount;
    /// <summary>
    /// Held as Estring and cast to string wherever it is compared, validated, sent or handed on.
    /// </summary>
    private Estring mPassword;
    private Window_Login mFatherWindow;

    
    public void InitPanel(Window_Login fatherWindow)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(GetComponent<UIViewBase>());
        }
        mFatherWindow = fatherWindow;
        // Passes the three input fields to the parent window before they are cleared.
        mFatherWindow.CentreRegisterAdapt(mViewObj.AccountInput, mViewObj.ConfirmPasswordInput, mViewObj.PasswordInput);
        // Cleared on every init so entries from an earlier visit do not carry over.
        mViewObj.PasswordInput.text = "";
        mViewObj.AccountInput.text = "";
        mViewObj.ConfirmPasswordInput.text = "";
        InitText();

        // Buttons are rewired on each init; Exit closes the form through the parent window.
        UIExtend.SetOnAduioClick(mViewObj.BtnRegister, BtnEvt_Register);
        UIExtend.SetOnAduioClick(mViewObj.BtnExit, TurnToLogin);
        TDebug.Log(PlatformUtils.PlatformTy);
    }

    void InitText()
    {
        mViewObj.TextTitleAccount.text = LangMgr.GetText("账号");
        mViewObj.TextTitleConfirmPassword.text = LangMgr.GetText("密码");
        mViewObj.TextTitlePassword.text = LangMgr.GetText("密码");

        mViewObj.AccountInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入账号");
        mViewObj.PasswordInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入密码");
        mViewObj.ConfirmPasswordInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请再次输入密码");

        mViewObj.BtnRegister.TextBtn.text = LangMgr.GetText("注册");
        mViewObj.BtnExit.TextBtn.text = LangMgr.GetText("返回");
    }

    public void BtnEvt_Register()
    {
        mAccount = mViewObj.AccountInput.text;
        mPassword = (Estring)mViewObj.PasswordInput.text;
        // A password mismatch always stops here with an OK-only box, before any format check.
        if ((string)mPassword != mViewObj.ConfirmPasswordInput.text)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetByCnText("两次密码输入不一致"), Color.black);
            return;
        }

        // Format failures stop the flow only when ShowStatus returns true; otherwise registration
        // goes ahead.
        if (!GameUtils.validateUserName(mAccount))
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOGIN_WARN_PASSPORT_USERNAME_FORMAT_ERROR))
            {
                return;
            }
        }

        if (!GameUtils.validatePassword((string)mPassword))
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOGIN_WARN_PASSPORT_PASSWD_FORMAT_ERROR))
            {
                return;
            }
        }

        this.Register(mAccount, (string)mPassword, PlatformUtils.PlatformTy, AppSetting.Channel);
        TDebug.LogFormat("Register=={0}=={1}=={2}", mAccount, PlatformUtils.PlatformTy, AppSetting.Channel);
    }

    void Register(string account,string password, PlatformType platformType, string channel)
    {
        // Runs when the HTTPS call answers: a non-empty wwwErr is a transport failure, an errCode
        // above zero is a server-side rejection, and anything else is success.
        Action<object> SuccessCB = (object httpsData) => {
            HttpsOutData responseData = (HttpsOutData)httpsData;
            UIRootMgr.Instance.IsLoading = false;
            if (string.IsNullOrEmpty(responseData.wwwErr))
            {
                if (responseData.errCode > 0)
                {
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(responseData.errCode);
                }
                else
                {
                    UIRootMgr.Instance.Window_UpTips.InitTips(LangMgr.GetText("注册成功"), Color.green);
                    // Reads the mAccount and mPassword fields at callback time, not the
                    // parameters, so it stores whatever the latest click put there; the token is
                    // cleared.
                    Panel_LoginPassport.PassportAccount = mAccount;
                    Panel_LoginPassport.PassportPassword = (string)mPassword;
                    Panel_LoginPassport.PassportToken = string.Empty;
                    TurnToLogin();
                }
            }
            else
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("注册失败");
                TDebug.LogErrorFormat("注册失败:{0}", responseData.wwwErr);
            }
            UIRootMgr.Instance.IsLoading = false;
        };

        // Loading is switched on before the request and cleared in every branch of the callback.
        UIRootMgr.Instance.IsLoading = true;
        LoadDataFromHTTPS.Instance.HttpsRegister(account, password, platformType, channel, SuccessCB);
    }

    public void TurnToLogin()
    {
        // mFatherWindow is set only by InitPanel, so before that this does nothing.
        if (mFatherWindow != null)
        {
            mFatherWindow.CloseRegister();
        }
    }

    private void Update()
    {
        // Lowercases the account text each frame while it is not empty, so typing "Abc" leaves
        // "abc".
        if (mViewObj != null && mViewObj.AccountInput.text != string.Empty)
        {
            mViewObj.AccountInput.text = mViewObj.AccountInput.text.ToLower();
        }
    }


}
