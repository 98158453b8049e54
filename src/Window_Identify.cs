/*
 * Collects a real name and identity number and checks them locally. It then sends them with an
 * open id to a remote identity check and runs a caller-supplied action once that check succeeds.
 * OpenWindow builds the view wrapper on first use and opens the window, and Init resets the
 * inputs, picks the notice text for the register or login case and wires both buttons.
 * BtnEvt_Submmit stops at the first failing check with a message box and only then calls Identify.
 * The open id and success action stay in fields until the asynchronous reply arrives.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using UnityEngine;

public class Window_Identify : WindowBase
{
    ViewObj mViewObj;
    Action mOnIdentifySuccess;

    string mOpenId = string.Empty;

    public Window_Identify()
    {
    
    }
    /// <summary>
    /// The view wrapper is created on the first open and reused afterwards; Init runs after OpenWin
    /// on each open, so every open starts with empty inputs and the latest callback.
    /// </summary>
    public void OpenWindow(string openId, Action onIdentifySuccess, bool isRegisterLogin)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init(openId, onIdentifySuccess, isRegisterLogin);
    }
    void Init(string openId, Action onIdentifySuccess, bool isRegisterLogin)
    {
        mViewObj.BtnQuit.TextBtn.text = "退出";
        if (isRegisterLogin)
        {
            mViewObj.TextTips.text = "根据版署《关于防止未成年人沉迷网络游戏的通知》要求，网络游戏用户需要使用有效身份证进行实名认证才能注册账号。";
        }
        else
        {
            mViewObj.TextTips.text = "您的通行证尚未进行实名认证，根据版署《关于防止未成年人沉迷网络游戏的通知》要求，网络游戏用户需要使用有效身份证进行实名认证才能登录游戏。";
        }
        // Quitting closes the window; in the register case it also clears the stored passport
        // account and password and, if the login window and its panel exist, refreshes that
        // panel's inputs.
        mViewObj.BtnQuit.SetOnAduioClick(() =>
        {
            CloseWindow(CloseActionType.None);
            if (isRegisterLogin)
            {
                Panel_LoginPassport.PassportAccount = string.Empty;
                Panel_LoginPassport.PassportPassword = string.Empty;
                var tWindowLogin = UIRootMgr.Instance.GetOpenWindow<Window_Login>(WinName.Window_Login);
                if (tWindowLogin != null && tWindowLogin.mLoginPanel != null)
                {
                    tWindowLogin.mLoginPanel.FreshInput();
                }
            }
        });
        mViewObj.BtnOk.SetOnAduioClick(BtnEvt_Submmit);
        mOpenId = openId;
        mOnIdentifySuccess = onIdentifySuccess;
        mViewObj.IDInput.text = string.Empty;
        mViewObj.NameInput.text = string.Empty;
    }
    void BtnEvt_Submmit()
    {
        var tPassportName = mViewObj.NameInput.text;
        if (string.IsNullOrEmpty(tPassportName))
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("请输入真实姓名", Color.black);
            return;
        }
        var tPassportId = mViewObj.IDInput.text;
        if (string.IsNullOrEmpty(tPassportId))
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("请输入真实身份证号码", Color.black);
            return;
        }
        // Only 15- and 18-character numbers get past this check, the two lengths CalculateAge can
        // read a birth date from.
        if(tPassportId.Length != 15 && tPassportId.Length != 18)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("请输入有效身份证号码", Color.black);
            return;
        }
        // The characters are not checked for digits, so a non-numeric ID of the right length makes
        // DateTime.Parse throw, which is reported as an invalid ID.
        int tAge;
        try
        {
            tAge = CalculateAge(tPassportId);
        }
        catch (FormatException)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("请输入有效身份证号码", Color.black);
            return;
        }
        // The age limit is enforced before any request, so an ID that reads as under 18 never
        // reaches Identify.
        if(tAge < 18)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("认证失败，输入身份信息未满18岁", Color.black);
            return;
        }
        Identify(mOpenId, tPassportId, tPassportName);
    }
    void Identify(string openId, string id, string name)
    {
        // Runs when the request completes and clears the loading flag first. A set wwwErr shows
        // the transport error, and a positive errCode shows the server's errMsg; otherwise the
        // window closes and a success box is shown with mOnIdentifySuccess handed to it.
        Action<object> OnIdentify = (httpsData) =>
        {
            var tHttpsData = (HttpsOutData)httpsData;
            UIRootMgr.Instance.IsLoading = false;
            if (string.IsNullOrEmpty(tHttpsData.wwwErr))
            {
                if(tHttpsData.errCode > 0)
                {
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(tHttpsData.errMsg);
                }
                else
                {
                    CloseWindow(CloseActionType.None);
                    UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(mOnIdentifySuccess, LangMgr.GetText("实名认证成功"));
                }
            }
            else
            {
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(tHttpsData.wwwErr);
            }
        };
        // The loading flag raised here is cleared only inside OnIdentify.
        UIRootMgr.Instance.IsLoading = true;
        LoadDataFromHTTPS.Instance.Identify("YOUR_APP_ID", "YOUR_APP_KEY", openId, name, id, OnIdentify);
    }


    /// <summary>  
    /// 根据身份证号计算年龄  
    /// </summary>  
    /// <param name="identityCard">身份证号</param>  
    /// <returns>年龄</returns>  
    public static int CalculateAge(string identityCard)
    {
        // An 18-character number reads characters 6-13 as YYYYMMDD and a 15-character one reads
        // characters 6-11 as YYMMDD with "19" prefixed, both rebuilt as YYYY-MM-DD; any other
        // length leaves the string empty for DateTime.Parse.
        string birthDate = string.Empty;
        if (identityCard.Length == 18)
        {
            birthDate = identityCard.Substring(6, 4) + "-" + identityCard.Substring(10, 2) + "-" + identityCard.Substring(12, 2);
        }
        if (identityCard.Length == 15)
        {
            birthDate = "19" + identityCard.Substring(6, 2) + "-" + identityCard.Substring(8, 2) + "-" + identityCard.Substring(10, 2);
        }
        DateTime birthDay = DateTime.Parse(birthDate);
        DateTime nowDateTime = DateTime.Now;
        // The year difference drops by one when this year's birthday has not come yet: born in
        // June and checked in May eighteen years later gives 18, then 17.
        int age = nowDateTime.Year - birthDay.Year;
        //再考虑月、天的因素
        if (nowDateTime.Month < birthDay.Month || (nowDateTime.Month == birthDay.Month && nowDateTime.Day < birthDay.Day))
        {
            age--;
        }
        return age;
    }
    /// <summary>
    /// Holds the window's controls, each looked up by name in the view passed in.
    /// </summary>
    public class ViewObj
    {
        public Text TextTitle;
        public InputField NameInput;
        public Text TextTitleName;
        public InputField IDInput;
        public Text TextTitleId;
        public Text TextSecurty;
        public TextButton BtnOk;
        public TextButton BtnQuit;
        public Text TextTips;
        public ViewObj(UIViewBase view)
        {
            if (TextTitle != null)
            {
                return;
            }
            TextTitle = view.GetCommon<Text>("TextTitle");
            NameInput = view.GetCommon<InputField>("NameInput");
            TextTitleName = view.GetCommon<Text>("TextTitleName");
            IDInput = view.GetCommon<InputField>("IDInput");
            TextTitleId = view.GetCommon<Text>("TextTitleId");
            TextSecurty = view.GetCommon<Text>("TextSecurty");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            BtnQuit = view.GetCommon<TextButton>("BtnQuit");
            TextTips = view.GetCommon<Text>("TextTips");
        }
    }
}
