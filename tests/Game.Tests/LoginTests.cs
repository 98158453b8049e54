using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 5: login window, region choice, registration, login, role creation.
[Collection("Game")]
public class LoginTests
{
    [Fact]
    public void J4_LoginReachesTheLobby()
    {
        GameHarness.LoginToLobby();
        Assert.NotNull(LobbySceneMainUIMgr.Instance);
    }
}
