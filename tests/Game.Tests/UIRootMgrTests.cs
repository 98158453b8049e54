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
        bool loginWasOpen = root.GetOpenWindow<Window_Login>(WinName.Window_Login) != null;
        Window_ServerNotice notice = root.OpenWindow<Window_ServerNotice>(WinName.Window_ServerNotice);
        notice.OpenWindow();

        Window_ExitGame exit = root.OpenWindowWithHide<Window_ExitGame>(WinName.Window_ExitGame, new[] { WinName.Window_ServerNotice });
        exit.OpenWindow();
        Assert.False(notice.gameObject.activeSelf);
        exit.CloseWindow(CloseActionType.OpenHide);
        Assert.True(notice.gameObject.activeSelf);
        Assert.Null(root.GetOpenWindow<Window_ExitGame>(WinName.Window_ExitGame));

        root.MessageBox.ShowInfo_OnlyOk("提示");
        root.OpenWindow<Window_ExitGame>(WinName.Window_ExitGame, CloseUIEvent.CloseAll).OpenWindow();
        Assert.Null(root.GetOpenWindow<Window_ServerNotice>(WinName.Window_ServerNotice));
        Assert.True(root.MessageBox.gameObject.activeSelf);

        root.MessageBox.CloseWindow();
        root.GetOpenWindow<Window_ExitGame>(WinName.Window_ExitGame).CloseWindow();
        if (loginWasOpen) GameSDKBridge.Instance.OpenLoginWindow();
    }
}
