/*
 * Runs the channel-specific login screen: it shows the buttons for the current ChannelGroup,
 * starts an SDK login through GameSDKBridge, and waits for the server's PassportLogin reply.
 * OpenWindow must be used to show it, since it builds the view wrapper and then calls Init, which
 * registers the network handler. When the reply arrives, the handler unregisters itself, stores
 * the passport token, tells the open Window_Login that platform login succeeded, and closes this
 * window. The static CanAutoLogin flag survives between openings and decides whether login starts
 * without a tap.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Window_PlatformLogin : WindowBase
{
    /// <summary>
    /// BtnEvt_Login always resets this to true, so YiJie and OPPO auto-login on every opening; only
    /// the YingYongBao auto path clears it.
    /// </summary>
    public static bool CanAutoLogin = true;

    private ViewObj mViewObj;
    private string mAccount;
    private string mPassword;
    
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init();
    }

    private void Init()
    {
        mViewObj.VertifyLoading.SetActive(false);
        GameClient.Instance.RegisterNetCodeHandler(NetCode_S.PassportLogin, S2C_PassportLogin);
        mViewObj.BtnLoginNormal.gameObject.SetActive(AppSetting.ChannelGroup == ChannelGroupType.YiJie || AppSetting.ChannelGroup == ChannelGroupType.OPPO);
        mViewObj.BtnLoginQQ.gameObject.SetActive(AppSetting.ChannelGroup == ChannelGroupType.YingYongBao);
        mViewObj.BtnLoginWX.gameObject.SetActive(AppSetting.ChannelGroup == ChannelGroupType.YingYongBao);
        if (AppSetting.ChannelGroup == ChannelGroupType.YiJie || AppSetting.ChannelGroup == ChannelGroupType.OPPO)
        {
            UIExtend.SetOnAduioClick(mViewObj.BtnLoginNormal, delegate
            {
                BtnEvt_Login(string.Empty);
            });
            
            if (CanAutoLogin)
            {
                BtnEvt_Login(string.Empty);
            }
        }
        else if (AppSetting.ChannelGroup == ChannelGroupType.YingYongBao)
        {
            string saveLoginType = PlayerPrefs.GetString("YingYongBaoLoginType", string.Empty);
            // YingYongBao auto-refreshes only when a login type was saved earlier, then clears
            // CanAutoLogin so reopening does not repeat it until a button press.
            if (CanAutoLogin && saveLoginType.Length > 0)
            {
                GameSDKBridge.Instance.FreshLoginRet();
                CanAutoLogin = false;
            }

            UIExtend.SetOnAduioClick(mViewObj.BtnLoginQQ, delegate
            {
                BtnEvt_Login("qq");
            });
            
            UIExtend.SetOnAduioClick(mViewObj.BtnLoginWX, delegate
            {
                BtnEvt_Login("wx");
            });
                    
        }
    }

    public void BtnEvt_Login(string loginType)
    {
        // Only a non-empty YingYongBao login type is remembered, for the auto path in Init.
        if (AppSetting.ChannelGroup == ChannelGroupType.YingYongBao && loginType.Length > 0)
        {
            PlayerPrefs.SetString("YingYongBaoLoginType", loginType);
            PlayerPrefs.Save();
        }
        CanAutoLogin = true;
        // Stays in loading state until S2C_PassportLogin clears it.
        UIRootMgr.Instance.IsLoading = true;
        GameSDKBridge.Instance.Login(loginType);
    }

    private void S2C_PassportLogin(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        // Registering null removes the handler, so a repeated reply is not processed by this
        // closed window.
        GameClient.Instance.RegisterNetCodeHandler(NetCode_S.PassportLogin, null);
        NetPacket.S2C_PassportLogin p = MessageBridge.Instance.S2C_PassportLogin(ios);
        Panel_LoginPassport.PassportToken = p.Token;

        Window_Login loginWindow = UIRootMgr.Instance.GetOpenWindow<Window_Login>(WinName.Window_Login);
        loginWindow.TurnPlatformLoginSuccess();
        CloseWindow(CloseActionType.None);
    }

    public class ViewObj
    {
        public GameObject VertifyLoading;
        public Button BtnLoginNormal;
        public Button BtnLoginQQ;
        public Button BtnLoginWX;

        public ViewObj(UIViewBase view)
        {
            if (VertifyLoading != null)
            {
                return;
            }

            VertifyLoading = view.GetCommon<GameObject>("VertifyLoading");
            BtnLoginNormal = view.GetCommon<Button>("BtnLoginNormal");
            BtnLoginQQ = view.GetCommon<Button>("BtnLoginQQ");
            BtnLoginWX = view.GetCommon<Button>("BtnLoginWX");
        }
    }
}
