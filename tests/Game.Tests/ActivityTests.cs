using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J27 work, J28 expedition, J29 prestige, J30 honor, J34 mail: opened from the lobby, answered by the server stand-in.
[Collection("Game")]
public class ActivityTests
{
    static string TextOf(string path)
    {
        return GameHarness.Find(path).GetComponent<Text>().text;
    }

    // J34: the lobby pulls the mail list (SnapshotMail before the PullInfo reply), the window lists it,
    // receiving a mail shows the server's goods and removes the mail.
    [Fact]
    public void MailListsReadsAndReceives()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click LobbySceneMainUIMgr/Panel_LobbyUI/BtnMail");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Mail>(WinName.Window_Mail) != null), GameHarness.Screen());
        Assert.Equal(2, PlayerPrefsBridge.Instance.MailData.MailList.Count);
        // 新邮件在前，选中第一封
        Assert.Equal("每日补给", TextOf("Window_Mail/Panel_Content/TextMailName"));
        Assert.Equal("后勤官", TextOf("Window_Mail/Panel_Content/TextSender"));
        Assert.True(PlayerPrefsBridge.Instance.MailData.MailList[2].IsOpened);

        GameHarness.Do("click Window_Mail/Panel_Content/TBtnReceive");
        Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.MailData.MailList.Count == 1), GameHarness.Screen());
        Assert.Equal("欢迎来到王国", TextOf("Window_Mail/Panel_Content/TextMailName"));
        Assert.True(GameHarness.Find("LobbySceneMainUIMgr/DropTips").activeInHierarchy);

        GameHarness.Do("click Window_Mail/BtnClose");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Mail>(WinName.Window_Mail) == null));
    }
}
