using Xunit;

// The window rules the UI rests on: hidden windows come back with OpenHide, CloseAll spares the message box.
[Collection("Game")]
public class UIRootMgrTests
{
    [Fact]
    public void OpenHideRestoresHiddenWindowsAndCloseAllSparesTheMessageBox()
    {
        GameHarness.StartGame();
        UIRootMgr root = UIRootMgr.Instance;
        Window_Login login = root.GetOpenWindow<Window_Login>(WinName.Window_Login);

        Window_ServerNotice notice = root.OpenWindowWithHide<Window_ServerNotice>(WinName.Window_ServerNotice, new[] { WinName.Window_Login });
        notice.OpenWindow();
        Assert.False(login.gameObject.activeSelf);
        notice.CloseWindow(CloseActionType.OpenHide);
        Assert.True(login.gameObject.activeSelf);
        Assert.Null(root.GetOpenWindow<Window_ServerNotice>(WinName.Window_ServerNotice));

        root.MessageBox.ShowInfo_OnlyOk("提示");
        root.OpenWindow<Window_ServerNotice>(WinName.Window_ServerNotice, CloseUIEvent.CloseAll).OpenWindow();
        Assert.Null(root.GetOpenWindow<Window_Login>(WinName.Window_Login));
        Assert.True(root.MessageBox.gameObject.activeSelf);

        root.MessageBox.CloseWindow();
        GameSDKBridge.Instance.OpenLoginWindow();
        Assert.NotNull(root.GetOpenWindow<Window_Login>(WinName.Window_Login));
        Assert.Null(root.GetOpenWindow<Window_ServerNotice>(WinName.Window_ServerNotice));
    }
}
