/*
 * Lets the player bind or unbind a phone number on their passport account, confirmed by an SMS
 * code. OpenWindow wires the buttons and Init sets the mode, resets the inputs and resets the
 * countdown. BtnEvt_GetCode sends a code request; its callback stores the send time and the
 * server's sent sequence for the current mode, and Update turns that time into a 60 second
 * countdown on the get-code button. BtnEvt_Bind then requires a code and a stored sequence before
 * calling BindPassport or UnBindPassport. Each of those shows the loading state, reports the
 * result and closes the window on success.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Window_BindPhone : WindowBase {

    /// <summary>
    /// Holds the window's widgets, looked up by name once, the first time OpenWindow runs.
    /// </summary>
    public class ViewObj {
        public Button BtnMask;

        public InputField PhoneInput;
        public InputField CodeInput;
        public TextButton GetCodeTBtn;
        public TextButton BindBtn;

        public Text TextTitle;
        public Text TextTitlePhone;
        public Text TextTitleCode;

        public Button BtnClose;

        public ViewObj(UIViewBase view) {
            // This never returns early in a new object, because the fields start as null.
            if (BtnMask != null) return;
            BtnMask = view.GetCommon<Button>("BtnMask");
            PhoneInput = view.GetCommon<InputField>("PhoneInput");
            CodeInput = view.GetCommon<InputField>("CodeInput");
            GetCodeTBtn = view.GetCommon<TextButton>("GetCodeTBtn");
            BindBtn = view.GetCommon<TextButton>("BindBtn");

            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTitlePhone = view.GetCommon<Text>("TextTitlePhone");
            TextTitleCode = view.GetCommon<Text>("TextTitleCode");

            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }
    
    private ViewObj mViewObj;
    /// <summary>
    /// Millisecond timestamps of the last successful code request per mode; 0 means no countdown is
    /// running.
    /// </summary>
    private long mLastGetUnBindCodeTime;
    private long mLastGetBindCodeTime;
    private bool mIsBind;
    /// <summary>
    /// Sequence numbers returned with the sent code and passed back with the bind or unbind
    /// request; -1 means no code has been received in that mode, which BtnEvt_Bind checks with &lt;
    /// 0.
    /// </summary>
    private int mBindSmsOrder = -1;
    private int mUnBindSmsOrder = -1;

    public void OpenWindow(bool isBindPhone) {
        if (mViewObj == null) {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        mViewObj.GetCodeTBtn.SetOnAduioClick(() => { this.BtnEvt_GetCode(); });
        mViewObj.BindBtn.SetOnAduioClick(() => { this.BtnEvt_Bind(); });
        mViewObj.BtnClose.SetOnAduioClick(() => { this.BtnEvt_Exit(); });

        Init(isBindPhone);
    }

    private void Init(bool isBindPhone) {
        mIsBind = isBindPhone;

        mViewObj.TextTitle.text = isBindPhone ? LangMgr.GetText("绑定手机") : LangMgr.GetText("解绑手机");
        mViewObj.BindBtn.TextBtn.text = isBindPhone ? LangMgr.GetText("绑定") : LangMgr.GetText("解绑");
        // Both countdowns are cleared, so a reopened window starts with an enabled get-code button
        // even if the last request was under 60 seconds ago.
        mLastGetBindCodeTime = 0;
        mLastGetUnBindCodeTime = 0;
        mViewObj.GetCodeTBtn.interactable = true;
        mViewObj.GetCodeTBtn.targetGraphic.color = Color.white;
        mViewObj.GetCodeTBtn.TextBtn.text = "获取验证码";
        mViewObj.CodeInput.text = string.Empty;
        mViewObj.PhoneInput.text = string.Empty;
    }

    public override void FreshConstText() {
        base.FreshConstText();
        mViewObj.TextTitlePhone.text = LangMgr.GetText("手机号");
        mViewObj.TextTitleCode.text = LangMgr.GetText("验证码");

        mViewObj.PhoneInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入手机号");
        mViewObj.CodeInput.placeholder.GetComponent<Text>().text = LangMgr.GetText("请输入验证码");
        mViewObj.GetCodeTBtn.TextBtn.text = LangMgr.GetText("获取验证码");
    }

    private void Update() {
        // Only the countdown for the current mode drives the button; the other timestamp is
        // ignored until the mode matches.
        if (mIsBind && mLastGetBindCodeTime > 0) {
            // Integer division truncates the elapsed seconds. For example, 15,500 ms after the
            // request gives 60 - 15 = 45. At 60,000 ms or more the result is 0 or less and the
            // else branch re-enables the button.
            int lastTime = 60 - (int)((AppTimer.CurTimeStampMsSecond - mLastGetBindCodeTime) / 1000);
            if (lastTime > 0) {
                mViewObj.GetCodeTBtn.interactable = false;
                mViewObj.GetCodeTBtn.targetGraphic.color = Color.grey;
                mViewObj.GetCodeTBtn.TextBtn.text = lastTime.ToString() + "秒";
            }
            else {
                // Zeroing the timestamp stops this branch from running on later frames until a new
                // code is requested.
                mLastGetBindCodeTime = 0;
                mViewObj.GetCodeTBtn.interactable = true;
                mViewObj.GetCodeTBtn.targetGraphic.color = Color.white;
                mViewObj.GetCodeTBtn.TextBtn.text = "获取验证码";
            }
        }
        else if (!mIsBind && mLastGetUnBindCodeTime > 0) {
            int lastTime = 60 - (int)((AppTimer.CurTimeStampMsSecond - mLastGetUnBindCodeTime) / 1000);
            if (lastTime > 0) {
                mViewObj.GetCodeTBtn.interactable = false;
                mViewObj.GetCodeTBtn.targetGraphic.color = Color.grey;
                mViewObj.GetCodeTBtn.TextBtn.text = lastTime.ToString() + "秒";
            }
            else {
                mLastGetUnBindCodeTime = 0;
                mViewObj.GetCodeTBtn.interactable = true;
                mViewObj.GetCodeTBtn.targetGraphic.color = Color.white;
                mViewObj.GetCodeTBtn.TextBtn.text = "获取验证码";
            }
        }
    }

    public void BtnEvt_GetCode() {
        // Fewer than 10 characters aborts only if ShowStatus returns true; otherwise the request
        // is still sent with the short number.
        if (mViewObj.PhoneInput.text.Length < 10) {
            if(UIRootMgr.Instance.MessageBox.ShowStatus(930030010)) return;
        }
        string phoneNum = mViewObj.PhoneInput.text;
        // The mode set in Init picks the SMS type, so the same button serves both binding and
        // unbinding.
        GetSmsCode(PlayerPrefsBridge.Instance.PlayerPassportAccount, phoneNum, mIsBind ? LoadDataFromHTTPS.SmsType.Bind : LoadDataFromHTTPS.SmsType.Unbind);
    }


    private void GetSmsCode(string account, string phoneNum, LoadDataFromHTTPS.SmsType smsType) {

        TDebug.LogFormat("{0} : {1}", account, phoneNum);
        // Runs when the HTTPS request completes. A transport error (wwwErr) and a server error
        // (errCode > 0) each only show a message. Only a parsed success body starts the countdown.
        Action<object> onCompleted = httpsData => {
            HttpsOutData httpsOutData = httpsData as HttpsOutData;
            UIRootMgr.Instance.IsLoading = false;
            if (string.IsNullOrEmpty(httpsOutData.wwwErr)) {
                if (httpsOutData.errCode > 0)
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(httpsOutData.errCode);
                else {
                    try {
                        // The body is serialized back to JSON and mapped onto HttpsSmsCodeMsg; any
                        // failure here falls into the catch below.
                        HttpsSmsCodeMsg msg = JsonMapper.ToObject<HttpsSmsCodeMsg>(httpsOutData.body.ToJson());
                        // mIsBind is read when the reply arrives, not when the request was sent.
                        if (mIsBind) {
                            // Setting the timestamp is what starts the countdown in Update; the
                            // sequence is kept for BtnEvt_Bind.
                            mLastGetBindCodeTime = AppTimer.CurTimeStampMsSecond;
                            mBindSmsOrder = msg.sentSeq;
                            TDebug.LogFormat("Bind Code:{0}", msg.sentSeq);
                        }
                        else {
                            mLastGetUnBindCodeTime = AppTimer.CurTimeStampMsSecond;
                            mUnBindSmsOrder = msg.sentSeq;
                        }
                    }
                    catch {
                        // On a parse failure the timestamp and sequence keep their old values, so
                        // no countdown starts.
                        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("验证码获取失败");
                    }
                }
            }
            else {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("验证码获取失败");
                TDebug.LogErrorFormat("验证码获取失败:{0}", httpsOutData.wwwErr);
            }
            // The loading flag is cleared again here, after every branch has run.
            UIRootMgr.Instance.IsLoading = false;
        };

        // Set before sending so the loading state covers the whole round trip; the callback clears
        // it.
        UIRootMgr.Instance.IsLoading = true;

        LoadDataFromHTTPS.Instance.HttpsSMSVerifyCode(phoneNum, account, smsType, onCompleted);
    }

    private void BindPassport(string account, string phoneNum, string phoneCode, int smsOrder) {

        // Same result handling as the code request, but success records the binding and closes the
        // window.
        Action<object> onCompleted = httpsData => {
            HttpsOutData httpsOutData = httpsData as HttpsOutData;
            UIRootMgr.Instance.IsLoading = false;
            if (string.IsNullOrEmpty(httpsOutData.wwwErr)) {
                if (httpsOutData.errCode > 0)
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(httpsOutData.errCode);
                else {
                    // The month of the current timestamp is stored on the player data as the
                    // binding marker; UnBindPassport stores -1 instead.
                    PlayerPrefsBridge.Instance.PlayerData.MobileMonth = TUtility.ConvertToDateTime(AppTimer.CurTimeStampMsSecond).Month;
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("绑定手机成功");
                    // Closing happens after the success message is queued.
                    this.BtnEvt_Exit();
                }
            }
            else {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("绑定手机失败");
                TDebug.LogErrorFormat("HttpsBindPhone:{0}", httpsOutData.wwwErr);
            }
            UIRootMgr.Instance.IsLoading = false;
        };

        UIRootMgr.Instance.IsLoading = true;

        LoadDataFromHTTPS.Instance.HttpsBindPassport(account, phoneNum, phoneCode, smsOrder, onCompleted);
    }

    private void UnBindPassport(string account, string phoneNum, string phoneCode, int smsOrder) {

        Action<object> onCompleted = httpsData => {
            HttpsOutData httpsOutData = httpsData as HttpsOutData;
            UIRootMgr.Instance.IsLoading = false;
            if (string.IsNullOrEmpty(httpsOutData.wwwErr)) {
                if (httpsOutData.errCode > 0)
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(httpsOutData.errCode);
                else {
                    // -1 marks the phone as unbound on the local player data.
                    PlayerPrefsBridge.Instance.PlayerData.MobileMonth = -1;
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("解绑手机成功");
                    this.BtnEvt_Exit();
                }
            }
            else {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("解绑手机失败");
                TDebug.LogErrorFormat("HttpsUnBindPhone:{0}", httpsOutData.wwwErr);
            }
            UIRootMgr.Instance.IsLoading = false;
        };

        UIRootMgr.Instance.IsLoading = true;

        LoadDataFromHTTPS.Instance.HttpsUnBindPassport(account, phoneNum, phoneCode, smsOrder, onCompleted);
    }


    public void BtnEvt_Bind() {

        // An empty code aborts only if ShowStatus returns true.
        if (mViewObj.CodeInput.text.Length == 0) {
            if(UIRootMgr.Instance.MessageBox.ShowStatus("请输入验证码")) return;
        }

        // Requires that a code was received in the current mode. Init does not reset these
        // sequences, so one received during an earlier opening of the window still passes this
        // check.
        if ((mIsBind && mBindSmsOrder < 0) || (!mIsBind && mUnBindSmsOrder < 0)) {
            if (UIRootMgr.Instance.MessageBox.ShowStatus("请先获取验证码")) {
                TDebug.Log("请先获取验证码");
                return;
            }
        }

        string phoneCode = mViewObj.CodeInput.text;
        string phoneNum = mViewObj.PhoneInput.text;
        string account = PlayerPrefsBridge.Instance.PlayerPassportAccount;
        // The sequence is chosen by mode to match the SMS type the code was requested with.
        int smsOrder = mIsBind ? mBindSmsOrder : mUnBindSmsOrder;

        if (mIsBind) {
            BindPassport(account, phoneNum, phoneCode, smsOrder);
        }
        else {
            UnBindPassport(account, phoneNum, phoneCode, smsOrder);
        }

    }

    public void BtnEvt_Exit() {
        // Used by the close button and by both success callbacks.
        this.CloseWindow(CloseActionType.None);
    }

};
