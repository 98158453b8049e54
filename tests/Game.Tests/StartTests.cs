using UnityEngine;
using Xunit;

// J1: the start reads the settings, loads the config tables, adds the managers and shows the login window.
[Collection("Game")]
public class StartTests
{
    [Fact]
    public void StartShowsTheLoginWindowWithTheTablesLoaded()
    {
        GameHarness.StartGame();
        Assert.True(ConfigHelper.IsInited);
        Assert.NotNull(CErrorStatus.Fetcher.GetCErrorStatusByNoCopy(ServerStatusCode.HERO_WARN_MING_ZI_GUO_CHANG));
        Assert.NotNull(GameClient.Instance);
        Assert.Contains("BtnLogin [button \"登录\"]", GameHarness.StartScreen);
        Assert.Contains("TextVersion \"1.0.0\"", GameHarness.StartScreen);
    }
}
