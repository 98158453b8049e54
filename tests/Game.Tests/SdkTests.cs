using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J36 local notifications, J8 identification, J33 ads and sign-in, J5 phone binding: the SDK parts, through their stand-ins and the login server.
[Collection("Game")]
public class SdkTests
{
    static string TextOf(string path)
    {
        GameObject go = GameHarness.Find(path);
        Assert.True(go != null, path + "\n" + GameHarness.Screen());
        return go.GetComponent<Text>().text;
    }

    // J36: going to the background schedules the player's notification through the plug-in stand-in,
    // coming back cancels it (on a phone: the notifications are registered only there).
    [Fact]
    public void PauseSchedulesAndResumeCancelsTheNotification()
    {
        GameHarness.LoginToLobby();
        EnviormentType env = PlatformUtils.EnviormentTy;
        PlatformUtils.EnviormentTy = EnviormentType.Android;
        try
        {
            GameHarness.Do("pause");
            LocalNotification.Notification n = Assert.Single(LocalNotification.Scheduled);
            Assert.Equal("打坐完成", n.Title);
            Assert.Contains(PlayerPrefsBridge.Instance.PlayerData.Name, n.Message);
            GameHarness.Do("resume");
            Assert.Empty(LocalNotification.Scheduled);
        }
        finally
        {
            PlatformUtils.EnviormentTy = env;
        }
    }

    // J8: an adult's name and ID go to the login server's /Identify; its answer closes the window and
    // the success message runs the caller's callback.
    [Fact]
    public void IdentifyPassesAnAdultThroughTheServer()
    {
        GameHarness.StartGame();
        bool passed = false;
        UIRootMgr.Instance.OpenWindow<Window_Identify>(WinName.Window_Identify).OpenWindow("tester", () => passed = true, false);
        GameHarness.Do("type Window_Identify/Bg/NameInput 张三");
        GameHarness.Do("type Window_Identify/Bg/IDInput 110101199001011234");
        GameHarness.Do("click Window_Identify/Bg/BtnOk");

        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Identify>(WinName.Window_Identify) == null), GameHarness.Screen());
        Assert.Equal("实名认证成功", TextOf("Window_MessageBox/Bg/TextContent"));
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        Assert.True(passed);
    }

    // J7 (exit half): without a channel group, the SDK exit asks through the game's own window; OK quits
    // (AppSetting has no channel setter, so the channel sign-in half is not switched on here).
    [Fact]
    public void SdkExitAsksAndOkQuits()
    {
        GameHarness.StartGame();
        GameSDKBridge.Instance.SDKExit();
        Assert.Equal("确定要退出游戏吗？", TextOf("Window_ExitGame/Bg/TextContent"));
        GameHarness.Do("click Window_ExitGame/Bg/BtnOk");
        Assert.True(Application.QuitRequested);
        GameHarness.Do("click Window_ExitGame/Bg/BtnCancel");
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<Window_ExitGame>(WinName.Window_ExitGame));
    }

    // J33: no window of this fragment hosts Panel_AdsPlay, so the test hosts it in the lobby as a window
    // would. The ad's direct-reward path (no ad SDK off the phone) claims the server's diamonds; the
    // daily sign-in with the default reply rewards nothing.
    [Fact]
    public void AdsPanelDirectRewardClaimsTheServersDiamonds()
    {
        GameHarness.LoginToLobby();
        TLoader loader = AssetsLoader.Instance.LoadAssetSync(AssetsLoader.GetBundleName(BundleType.WindowBundle), "Panel_AdsPlay", typeof(GameObject));
        GameObject obj = Object.Instantiate(loader.ResultObjTo<GameObject>(), GameHarness.Find("Panel_LobbyUI").transform);
        obj.name = "Panel_AdsPlay";
        Panel_AdsPlay panel = UIExtend.CheckAddComponent<Panel_AdsPlay>(obj);
        panel.OpenPanel();
        string diamond = PlayerPrefsBridge.Instance.PlayerData.Diamond.ToString();
        try
        {
            GameHarness.Server.SetReply((short)SymmetricEnum.AdsPlaySuccess, "@ i32:AddDiamond\n30");
            panel.BtnEvt_OpenAD();
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("DropTips/RootDrop/Part_ItemGoodsDrop(Clone)/BtnFrame/TextNum") != null
                && TextOf("DropTips/RootDrop/Part_ItemGoodsDrop(Clone)/BtnFrame/TextNum") == "30"), GameHarness.Screen());
        }
        finally
        {
            GameHarness.Server.SetReply((short)SymmetricEnum.AdsPlaySuccess, null);
        }

        // 非自有渠道：签到按钮
        Assert.Equal("签到", TextOf("Panel_LobbyUI/Panel_AdsPlay/BtnSign/TextBtn"));
        GameHarness.Do("click Panel_LobbyUI/Panel_AdsPlay/BtnSign");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_MessageBox") != null), GameHarness.Screen());
        Assert.Equal("签到成功", TextOf("Window_MessageBox/Bg/TextContent"));
        Assert.Equal("已签到", TextOf("Panel_LobbyUI/Panel_AdsPlay/BtnSign/TextBtn"));
        Assert.Equal("0", TextOf("DropTips/RootDrop/Part_ItemGoodsDrop(Clone)/BtnFrame/TextNum"));
        Assert.Equal(diamond, PlayerPrefsBridge.Instance.PlayerData.Diamond.ToString());
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        panel.ClosePanel();
        Object.Destroy(obj);
    }

    // J5: nothing in this fragment opens Window_BindPhone, so the test opens it through UIRootMgr. A code
    // from the login server's /SMSVerifyCode, then /BindPassport binds the phone to the account.
    [Fact]
    public void BindPhoneBindsThroughTheLoginServer()
    {
        GameHarness.LoginToLobby();
        UIRootMgr.Instance.OpenWindow<Window_BindPhone>(WinName.Window_BindPhone).OpenWindow(true);
        GameHarness.Do("type Window_BindPhone/Bg/PhoneInput 13800138000");
        GameHarness.Do("click Window_BindPhone/Bg/GetCodeTBtn");
        Assert.True(GameHarness.StepUntil(() => TextOf("Window_BindPhone/Bg/GetCodeTBtn/TextBtn").EndsWith("秒")), GameHarness.Screen());
        GameHarness.Do("type Window_BindPhone/Bg/CodeInput 123456");
        GameHarness.Do("click Window_BindPhone/Bg/BindBtn");

        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_BindPhone>(WinName.Window_BindPhone) == null), GameHarness.Screen());
        Assert.Equal("绑定手机成功", TextOf("Window_MessageBox/Bg/TextContent"));
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        Assert.Equal(System.DateTime.Now.Month, PlayerPrefsBridge.Instance.PlayerData.MobileMonth);

        // 登录服按手机号找回账号：已绑定的账号在列
        string found = null;
        LoadDataFromHTTPS.Instance.HttpsPassportForget("13800138000", "123456", 1, data => found = ((HttpsOutData)data).body.ToJson());
        Assert.True(GameHarness.StepUntil(() => found != null));
        Assert.Contains(PlayerPrefsBridge.Instance.PlayerPassportAccount, found);
    }
}
