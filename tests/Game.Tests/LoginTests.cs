/*
 * Drives the game's login window through the test harness: each test opens it with OpenLogin, acts
 * on UI paths with "click" and "type" commands, checks the texts and message boxes that result,
 * and ends with CloseLogin so the next test starts from the same state. Text reads a label or
 * input field, AssertMessage waits for a message box and dismisses it, and Register fills the
 * registration panel and returns the account it typed. NewName builds account names from the
 * clock. J4 and J6 reach the lobby through GameHarness.LoginToLobby, after the login window is
 * closed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// From the login window through region choice, registration, login and role creation.
[Collection("Game")]
public class LoginTests
{
    // The login window as the game opens it (over the lobby when the lobby is already up), with its region list.
    static void OpenLogin()
    {
        GameHarness.StartGame();
        if (UIRootMgr.Instance.GetOpenWindow<Window_Login>(WinName.Window_Login) == null) GameSDKBridge.Instance.OpenLoginWindow();
        // Waits until the verification spinner is gone and at least one server region has arrived;
        // the region tests read that list, so the test fails here if it never fills.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Login/VertifyLoading") == null && ServerAreaInfo.ServerList.Count > 0));
        // after a login the window offers the saved token ("开始游戏"); switch to typing an account
        if (GameHarness.Find("LoginPassport/VerifyToken") != null) GameHarness.Do("click LoginPassport/VerifyToken/BtnSwitchUser");
    }

    // Leaves the login window open only when there is no lobby yet (it is the start state).
    static void CloseLogin()
    {
        Window_Login login = UIRootMgr.Instance.GetOpenWindow<Window_Login>(WinName.Window_Login);
        // Closes the window only when a lobby exists behind it.
        if (login != null && LobbySceneMainUIMgr.Instance != null) login.CloseWindow();
    }

    static string Text(string path)
    {
        GameObject go = GameHarness.Find(path);
        // The failure message carries the path and a dump of the screen.
        Assert.True(go != null, path + "\n" + GameHarness.Screen());
        // Reads a Text label if the object has one, otherwise an InputField, so the path must hold
        // one of the two.
        return go.GetComponent<Text>() != null ? go.GetComponent<Text>().text : go.GetComponent<InputField>().text;
    }

    // The game's message box shows this text; OK closes it.
    static void AssertMessage(string text)
    {
        // The box can appear only after a server reply, so frames are stepped until it shows.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_MessageBox/Bg/TextContent") != null), GameHarness.Screen());
        Assert.Equal(text, Text("Window_MessageBox/Bg/TextContent"));
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        // After OK the box must be gone at once, without stepping more frames.
        Assert.Null(GameHarness.Find("Window_MessageBox"));
    }

    static string Register(string account, string password, string confirm)
    {
        // Starts from the account panel's register button, so the account panel must be showing;
        // after a refused attempt the register panel is still open and these clicks go to it
        // again.
        GameHarness.Do("click LoginPassport/VerifyAccount/BtnRegister");
        GameHarness.Do("type RegisterPanel/AccountInput " + account);
        GameHarness.Do("type RegisterPanel/PasswordInput " + password);
        GameHarness.Do("type RegisterPanel/ConfirmPasswordInput " + confirm);
        GameHarness.Do("click RegisterPanel/BtnRegister");
        return account;
    }

    static string NewName(string prefix)
    {
        // Appends the clock's ticks modulo 10,000,000 (up to seven digits), so ticks ending in
        // 1234567 give "reg1234567".
        return prefix + (DateTime.Now.Ticks % 10000000);
    }

    [Fact]
    public void J2_ChooseServerRegion()
    {
        OpenLogin();
        GameHarness.Do("click LoginPassport/BtnSwitchServer");
        Assert.NotNull(UIRootMgr.Instance.GetOpenWindow<Window_ChooseServer>(WinName.Window_ChooseServer));
        Assert.Equal("Local", Text("Window_ChooseServer/CurServer/TextServer"));
        Assert.Equal("Local", Text("Window_ChooseServer/Scroller/RootItem/Part_ItemServer(Clone)/TextServer"));
        GameHarness.Do("click Window_ChooseServer/Scroller/RootItem/Part_ItemServer(Clone)/BtnChoose");
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<Window_ChooseServer>(WinName.Window_ChooseServer));
        // Choosing the only region stores its id, 1, under CurRegionId; the -1 default makes a
        // missing key fail the check.
        Assert.Equal(1, PlayerPrefs.GetInt("CurRegionId", -1));
        // The login panel shows the chosen region with the "(推荐)" suffix.
        Assert.Equal("Local(推荐)", Text("LoginPassport/TextCurServer"));
        CloseLogin();
    }

    [Fact]
    public void J3_RegisterRefusesEmptyOrBadInputThenRegisters()
    {
        OpenLogin();
        // An empty account is refused before the password is checked.
        Register("", "secret12", "secret12");
        AssertMessage("账号格式错误");
        // A three-character password is refused as badly formed.
        Register(NewName("reg"), "123", "123");
        AssertMessage("密码格式错误");
        // The two passwords differ by one character.
        Register(NewName("reg"), "secret12", "secret13");
        AssertMessage("两次密码输入不一致");
        string account = Register(NewName("reg"), "secret12", "secret12");
        // A successful registration returns to the account panel with both fields filled in
        // (checked on the next two lines).
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("LoginPassport/VerifyAccount") != null), GameHarness.Screen());
        Assert.Equal(account, Text("LoginPassport/VerifyAccount/AccountInput"));
        Assert.Equal("secret12", Text("LoginPassport/VerifyAccount/PasswordInput"));
        // The same account a second time is refused by the server.
        Register(account, "secret12", "secret12");
        AssertMessage("该账号已被注册");
        // The register panel stays open after that refusal, so it is closed by hand.
        GameHarness.Do("click RegisterPanel/BtnExit");
        CloseLogin();
    }

    [Fact]
    public void J4_LoginWithWrongPasswordOrEmptyFieldIsRefusedThenReachesTheLobby()
    {
        OpenLogin();
        GameHarness.Do("type LoginPassport/VerifyAccount/AccountInput nobody1");
        // A "type" with no text leaves the password empty, which is refused as badly formed before
        // anything is sent.
        GameHarness.Do("type LoginPassport/VerifyAccount/PasswordInput");
        GameHarness.Do("click LoginPassport/VerifyAccount/BtnLogin");
        AssertMessage("密码格式错误");
        GameHarness.Do("type LoginPassport/VerifyAccount/PasswordInput wrongpass");
        GameHarness.Do("click LoginPassport/VerifyAccount/BtnLogin");
        // A well-formed but unknown account and password are refused by the server.
        AssertMessage("账号或密码错误");
        CloseLogin();

        GameHarness.LoginToLobby();
        GamePlayer player = PlayerPrefsBridge.Instance.PlayerData;
        Assert.StartsWith("团长", player.Name);
        Assert.Equal(player.Name, Text("Panel_LobbyUI/TextPlayerName"));
        // A fresh player starts with 1000 gold.
        Assert.Equal("1000", Text("TopRoleInfo/TextGold"));
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<Window_Login>(WinName.Window_Login));
    }

    [Fact]
    public void J5_ResetPasswordAndFindAccountBySmsCode()
    {
        OpenLogin();
        string account = Register(NewName("rst"), "secret12", "secret12");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("LoginPassport/VerifyAccount") != null), GameHarness.Screen());
        GameHarness.Do("click LoginPassport/VerifyAccount/BtnFindAccount");
        // The reset window takes over the account just registered.
        Assert.Equal(account, Text("Window_ResetPassword/PasswordPart/AccountInput"));
        GameHarness.Do("click Window_ResetPassword/TBtnOk");
        // Confirming without a code is refused first.
        AssertMessage("请输入验证码");
        // "138" is too short to pass as a phone number.
        GameHarness.Do("type Window_ResetPassword/PhoneInput 138");
        GameHarness.Do("click Window_ResetPassword/GetCodeTBtn");
        AssertMessage("请输入正确的手机号");
        GameHarness.Do("type Window_ResetPassword/PhoneInput 13800000000");
        GameHarness.Do("click Window_ResetPassword/GetCodeTBtn");
        // The code button turns non-interactive once the code request has gone through, so the
        // wait ends only after the server answered.
        Assert.True(GameHarness.StepUntil(() => !GameHarness.Find("Window_ResetPassword/GetCodeTBtn").GetComponent<TextButton>().interactable), GameHarness.Screen());
        GameHarness.Do("type Window_ResetPassword/CodeInput 1234");
        GameHarness.Do("type Window_ResetPassword/PasswordPart/PasswordInput newpass1");
        GameHarness.Do("type Window_ResetPassword/PasswordPart/ConfirmPasswordInput newpass1");
        GameHarness.Do("click Window_ResetPassword/TBtnOk");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_ResetPassword>(WinName.Window_ResetPassword) == null), GameHarness.Screen());
        // After the reset the login panel holds the new password.
        Assert.Equal("newpass1", Text("LoginPassport/VerifyAccount/PasswordInput"));
        // the old password no longer logs in
        GameHarness.Do("type LoginPassport/VerifyAccount/PasswordInput secret12");
        GameHarness.Do("click LoginPassport/VerifyAccount/BtnLogin");
        AssertMessage("账号或密码错误");

        // find the account: no account is bound to this phone
        GameHarness.Do("click LoginPassport/VerifyAccount/BtnFindAccount");
        // Switches the window from password reset to looking up accounts by phone.
        GameHarness.Do("click Window_ResetPassword/TBtnTabAccount");
        GameHarness.Do("type Window_ResetPassword/PhoneInput 13800000000");
        GameHarness.Do("click Window_ResetPassword/GetCodeTBtn");
        Assert.True(GameHarness.StepUntil(() => !GameHarness.Find("Window_ResetPassword/GetCodeTBtn").GetComponent<TextButton>().interactable), GameHarness.Screen());
        GameHarness.Do("type Window_ResetPassword/CodeInput 1234");
        GameHarness.Do("click Window_ResetPassword/TBtnOk");
        // The list text is empty until the server answers.
        Assert.True(GameHarness.StepUntil(() => Text("Window_ResetPassword/TextAccountList") != ""), GameHarness.Screen());
        Assert.Equal("该手机号没有绑定账号", Text("Window_ResetPassword/TextAccountList"));
        GameHarness.Do("click Window_ResetPassword/BtnClose");
        // Closing the reset window returns to the account panel.
        Assert.NotNull(GameHarness.Find("LoginPassport/VerifyAccount/BtnLogin"));
        CloseLogin();
    }

    [Fact]
    public void J6_CreateRoleRefusesIllegalNames()
    {
        GameHarness.LoginToLobby();
        Assert.StartsWith("团长", PlayerPrefsBridge.Instance.PlayerData.Name);
        // the window EnterGame opens when the account has no role
        UIRootMgr.Instance.OpenWindow<Window_CreateRole>(WinName.Window_CreateRole, CloseUIEvent.None).OpenWindow(false);
        // The first click starts the story, and the second, once its continue tip shows, moves on
        // to naming.
        GameHarness.Do("click Window_CreateRole/StoryBgBtn");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_CreateRole/Root_StartStory/ContinueTipsText") != null), GameHarness.Screen());
        GameHarness.Do("click Window_CreateRole/StoryBgBtn");
        Assert.Equal("请为你的队伍取一个响亮的名字", Text("Window_CreateRole/NameRoot/NameTipsText"));
        // Each pair is an input and the refusal it gets: empty, seven letters (too long), a
        // hyphen, and a blocked word, which is reported as disallowed characters.
        foreach (string[] c in new[] { new[] { "", "请输入想要创建的名称" }, new[] { "abcdefg", "名字过长" },
            new[] { "a-b", "名字含有不允许的字符" }, new[] { "FUCKer", "名字含有不允许的字符" } })
        {
            GameHarness.Do("type Window_CreateRole/NameRoot/NameInputField " + c[0]);
            GameHarness.Do("click Window_CreateRole/NameRoot/OkTBtn");
            AssertMessage(c[1]);
            // The naming panel stays open after each refusal, so the next case can type again.
            Assert.NotNull(GameHarness.Find("Window_CreateRole/NameRoot"));
        }
        UIRootMgr.Instance.GetOpenWindow<Window_CreateRole>(WinName.Window_CreateRole).CloseWindow();
        // the name window (nothing here opens it) sends a good name and closes on the server's answer
        UIRootMgr.Instance.OpenWindow<Window_CreatName>(WinName.Window_CreatName).OpenWindow();
        GameHarness.Do("type Window_CreatName/Bg/NameInput 骑士团");
        GameHarness.Do("click Window_CreatName/Bg/BtnOk");
        AssertMessage("名称创建成功");
        // The name window closes once the server confirms the name.
        Assert.Null(GameHarness.Find("Window_CreatName"));
    }
}
