using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J36 local notifications, J8 identification: the SDK parts, through their stand-ins and the login server.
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
}
