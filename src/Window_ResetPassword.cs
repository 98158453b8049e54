/*
 * Runs two phone-based flows over HTTPS that share the phone and code inputs: resetting an
 * account's password, and listing the accounts bound to a phone. TurnTo switches mode and clears
 * all code state. BtnEvt_GetCode requests an SMS code, and on success stores its sequence number
 * and start time. Update drives the 60-second resend countdown from that start time. BtnEvt_Ok
 * checks the inputs and sends the stored sequence number with the code to ResetPassword or
 * FindAccount. Each HTTPS call sets the loading flag before sending and clears it first thing in
 * its callback.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 找回密码/找回账号：用手机验证码重置账号密码，或查出手机绑定的账号。登录窗口打开它，关闭时回到登录面板
/// </summary>
public class Window_ResetPassword : WindowBase
{
    public class ViewObj
    {
        public Button BtnClose;
        public Text TextTitle;
        public TextButton TBtnTabPassword;
        public TextButton TBtnTabAccount;

        public Text TextTitlePhone;
        public InputField PhoneInput;
        public Text TextTitleCode;
        public InputField CodeInput;
        public TextButton GetCodeTBtn;

        public GameObject PasswordPart;
        public Text TextTitleAccount;
        public InputField AccountInput;
        public Text TextTitlePassword;
        public InputField PasswordInput;
        public Text TextTitleConfirmPassword;
        public InputField ConfirmPasswordInput;

        public Text TextAccountList;
        public TextButton TBtnOk;

        public ViewObj(UIViewBase view)
        {
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TBtnTabPassword = view.GetCommon<TextButton>("TBtnTabPassword");
            TBtnTabAccount = view.GetCommon<TextButton>("TBtnTabAccount");

            TextTitlePhone = view.GetCommon<Text>("TextTitlePhone");
            PhoneInput = view.GetCommon<InputField>("PhoneInput");
            TextTitleCode = view.GetCommon<Text>("TextTitleCode");
            CodeInput = view.GetCommon<InputField>("CodeInput");
            GetCodeTBtn = view.GetCommon<TextButton>("GetCodeTBtn");

            PasswordPart = view.GetCommon<GameObject>("PasswordPart");
            TextTitleAccount = view.GetCommon<Text>("TextTitleAccount");
            AccountInput = view.GetCommon<InputField>("AccountInput");
            TextTitlePassword = view.GetCommon<Text>("TextTitlePassword");
            PasswordInput = view.GetCommon<InputField>("PasswordInput");
            TextTitleConfirmPassword = view.GetCommon<Text>("TextTitleConfirmPassword");
            ConfirmPasswordInput = view.GetCommon<InputField>("ConfirmPasswordInput");

            TextAccountList = view.GetCommon<Text>("TextAccountList");
            TBtnOk = view.GetCommon<TextButton>("TBtnOk");
        }
    }

    private ViewObj mViewObj;
    private bool mIsFindAccount;        //true:找回账号 false:找回密码
    /// <summary>
    /// Millisecond timestamp of the last successful code request; 0 means no countdown is running,
    /// and Update then leaves the button alone.
    /// </summary>
    private long mLastGetCodeTime;
    private int mSmsOrder = -1;         //验证码序号，获取成功前为-1

    public Window_ResetPassword() { }

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        mViewObj.BtnClose.SetOnAduioClick(BtnEvt_Exit);
        mViewObj.TBtnTabPassword.SetOnAduioClick(() => { TurnTo(false); });
        mViewObj.TBtnTabAccount.SetOnAduioClick(() => { TurnTo(true); });
        mViewObj.GetCodeTBtn.SetOnAduioClick(BtnEvt_GetCode);
        mViewObj.TBtnOk.SetOnAduioClick(BtnEvt_Ok);

        mViewObj.PhoneInput.text = string.Empty;
        // Pre-fills the account from the login panel's stored account; the phone field is always
        // cleared.
        mViewObj.AccountInput.text = Panel_LoginPassport.PassportAccount;
        // Every open starts in reset-password mode with fresh code state.
        TurnTo(false);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.TBtnTabPassword.TextBtn.text = LangMgr.GetText("找回密码");
        mViewObj.TBtnTabAccount.TextBtn.text = LangMgr.GetText("找回账号");
        mViewObj.TextTitlePhone.text = LangMgr.GetText("手机号");
        mViewObj.TextTitleCode.text = LangMgr.GetText("验证码");
        mViewObj.TextTitleAccount.text = LangMgr.GetText("账号");
        mViewObj.TextTitlePassword.text = LangMgr.GetText("新密码");
        mViewObj.TextTitleConfirmPassword.text = LangMgr.GetText("确认密码");
        mViewObj.PhoneInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入手机号");
        mViewObj.CodeInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入验证码");
        mViewObj.AccountInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入账号");
        mViewObj.PasswordInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入密码");
        mViewObj.ConfirmPasswordInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请再次输入密码");
    }

    /// <summary>
    /// 切换找回密码/找回账号，验证码要重新获取
    /// </summary>
    private void TurnTo(bool isFindAccount)
    {
        mIsFindAccount = isFindAccount;
        mSmsOrder = -1;
        // With the countdown cleared Update stops touching the button, which is why the button is
        // reset by hand right here.
        mLastGetCodeTime = 0;
        mViewObj.GetCodeTBtn.interactable = true;
        mViewObj.GetCodeTBtn.TextBtn.text = LangMgr.GetText("获取验证码");
        mViewObj.CodeInput.text = string.Empty;
        mViewObj.PasswordInput.text = string.Empty;
        mViewObj.ConfirmPasswordInput.text = string.Empty;
        mViewObj.TextAccountList.text = string.Empty;

        mViewObj.TextTitle.text = isFindAccount ? LangMgr.GetText("找回账号") : LangMgr.GetText("找回密码");
        mViewObj.TBtnOk.TextBtn.text = isFindAccount ? LangMgr.GetText("查找") : LangMgr.GetText("重置密码");
        mViewObj.PasswordPart.SetActive(!isFindAccount);
        mViewObj.TextAccountList.gameObject.SetActive(isFindAccount);
        // The tab for the current mode is disabled and the other tab is enabled.
        mViewObj.TBtnTabPassword.Enabled = isFindAccount;
        mViewObj.TBtnTabAccount.Enabled = !isFindAccount;
    }

    private void Update()
    {
        // 60秒内不能再次获取验证码
        if (mViewObj != null && mLastGetCodeTime > 0)
        {
            // Remaining seconds are truncated. For example, 15,400 ms since the request gives 15
            // elapsed and 45 left; at 60 s or more the result is 0 or less and the countdown ends.
            int lastTime = 60 - (int)((AppTimer.CurTimeStampMsSecond - mLastGetCodeTime) / 1000);
            if (lastTime > 0)
            {
                mViewObj.GetCodeTBtn.interactable = false;
                mViewObj.GetCodeTBtn.TextBtn.text = lastTime.ToString() + "秒";
            }
            else
            {
                mLastGetCodeTime = 0;
                mViewObj.GetCodeTBtn.interactable = true;
                mViewObj.GetCodeTBtn.TextBtn.text = LangMgr.GetText("获取验证码");
            }
        }
    }

    public void BtnEvt_GetCode()
    {
        // A phone number shorter than 10 characters shows status 930030010; whether the method
        // stops here depends on what ShowStatus returns.
        if (mViewObj.PhoneInput.text.Length < 10)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(930030010)) return;
        }
        // The account is sent only for password reset; find-account sends an empty string.
        string account = mIsFindAccount ? string.Empty : mViewObj.AccountInput.text;
        LoadDataFromHTTPS.SmsType smsType = mIsFindAccount ? LoadDataFromHTTPS.SmsType.ForgetAccount : LoadDataFromHTTPS.SmsType.ResetPassword;

        Action<object> onCompleted = httpsData =>
        {
            HttpsOutData httpsOutData = httpsData as HttpsOutData;
            UIRootMgr.Instance.IsLoading = false;
            // Checks run in order: a transport error first, then a positive server errCode, and
            // only then is the body parsed.
            if (!string.IsNullOrEmpty(httpsOutData.wwwErr))
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("验证码获取失败");
                TDebug.LogErrorFormat("验证码获取失败:{0}", httpsOutData.wwwErr);
            }
            else if (httpsOutData.errCode > 0)
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(httpsOutData.errCode);
            }
            else
            {
                try
                {
                    HttpsSmsCodeMsg msg = JsonMapper.ToObject<HttpsSmsCodeMsg>(httpsOutData.body.ToJson());
                    // The sequence number and the countdown are only set on success, so a failed
                    // request leaves the button usable and mSmsOrder unchanged.
                    mSmsOrder = msg.sentSeq;
                    mLastGetCodeTime = AppTimer.CurTimeStampMsSecond;
                }
                catch
                {
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("验证码获取失败");
                }
            }
        };
        UIRootMgr.Instance.IsLoading = true;
        LoadDataFromHTTPS.Instance.HttpsSMSVerifyCode(mViewObj.PhoneInput.text, account, smsType, onCompleted);
    }

    public void BtnEvt_Ok()
    {
        // The code must be non-empty and a code must have been obtained in this mode; both early
        // returns depend on ShowStatus's return value.
        if (mViewObj.CodeInput.text.Length == 0)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus("请输入验证码")) return;
        }
        if (mSmsOrder < 0)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus("请先获取验证码")) return;
        }
        // Find-account needs only the phone, the code and the sequence number; it skips the
        // password checks below.
        if (mIsFindAccount)
        {
            FindAccount(mViewObj.PhoneInput.text, mViewObj.CodeInput.text, mSmsOrder);
            return;
        }

        string account = mViewObj.AccountInput.text;
        string password = mViewObj.PasswordInput.text;
        // The mismatch check always returns, and it runs before the format checks.
        if (password != mViewObj.ConfirmPasswordInput.text)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetByCnText("两次密码输入不一致"), Color.black);
            return;
        }
        if (!GameUtils.validateUserName(account))
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOGIN_WARN_PASSPORT_USERNAME_FORMAT_ERROR)) return;
        }
        if (!GameUtils.validatePassword(password))
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOGIN_WARN_PASSPORT_PASSWD_FORMAT_ERROR)) return;
        }
        // The code is sent together with the sequence number from the successful request.
        ResetPassword(account, password, mViewObj.CodeInput.text, mSmsOrder);
    }

    private void ResetPassword(string account, string password, string phoneCode, int smsOrder)
    {
        Action<object> onCompleted = httpsData =>
        {
            HttpsOutData httpsOutData = httpsData as HttpsOutData;
            UIRootMgr.Instance.IsLoading = false;
            if (!string.IsNullOrEmpty(httpsOutData.wwwErr))
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("重置密码失败");
                TDebug.LogErrorFormat("HttpsResetPassword:{0}", httpsOutData.wwwErr);
            }
            else if (httpsOutData.errCode > 0)
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(httpsOutData.errCode);
            }
            else
            {
                // 新密码填入登录面板，旧票据作废
                Panel_LoginPassport.PassportAccount = account;
                Panel_LoginPassport.PassportPassword = password;
                Panel_LoginPassport.PassportToken = string.Empty;
                UIRootMgr.Instance.Window_UpTips.InitTips(LangMgr.GetText("密码重置成功"), Color.green);
                // After a successful reset the window closes and the login panel comes back with
                // the new credentials.
                BtnEvt_Exit();
            }
        };
        UIRootMgr.Instance.IsLoading = true;
        LoadDataFromHTTPS.Instance.HttpsResetPassword(account, password, phoneCode, smsOrder, onCompleted);
    }

    private void FindAccount(string phoneNum, string phoneCode, int smsOrder)
    {
        Action<object> onCompleted = httpsData =>
        {
            HttpsOutData httpsOutData = httpsData as HttpsOutData;
            UIRootMgr.Instance.IsLoading = false;
            if (!string.IsNullOrEmpty(httpsOutData.wwwErr))
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("找回账号失败");
                TDebug.LogErrorFormat("HttpsPassportForget:{0}", httpsOutData.wwwErr);
            }
            else if (httpsOutData.errCode > 0)
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(httpsOutData.errCode);
            }
            else
            {
                try
                {
                    HttpsFindAccountMsg msg = JsonMapper.ToObject<HttpsFindAccountMsg>(httpsOutData.body.ToJson());
                    // Accounts are shown one per line; an empty list shows a "no bound account"
                    // message instead.
                    mViewObj.TextAccountList.text = msg.AccountList.Count > 0 ? string.Join("\n", msg.AccountList.ToArray()) : LangMgr.GetText("该手机号没有绑定账号");
                }
                catch
                {
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("找回账号失败");
                }
            }
        };
        UIRootMgr.Instance.IsLoading = true;
        LoadDataFromHTTPS.Instance.HttpsPassportForget(phoneNum, phoneCode, smsOrder, onCompleted);
    }

    public void BtnEvt_Exit()
    {
        // The window is closed with CloseActionType.None before the login window is looked up.
        CloseWindow(CloseActionType.None);
        // 登录窗口打开本窗口时隐藏了中间面板，关闭时重新显示登录面板
        Window_Login login = UIRootMgr.Instance.GetOpenWindow<Window_Login>(WinName.Window_Login);
        // When no login window is open, closing this window shows nothing else.
        if (login != null)
        {
            login.TurnToLogin();
        }
    }
}
