using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J18-J22 races: opened from the lobby by typed clicks, showing what the server stand-in replies.
[Collection("Game")]
public class RaceTests
{
    [Fact]
    public void J22_RaceListShowsTheServersRaces()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click BtnRaceList");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RaceList/ScrollView/RootItem/Part_ItemRace") != null), GameHarness.Screen());
        string screen = GameHarness.Screen();
        System.IO.File.WriteAllText("/tmp/races/screen.txt", screen);
        Assert.Contains("人类锦标赛", screen);
        Assert.Contains("比赛中", screen);
        GameHarness.Do("click Window_RaceList/BtnBack");
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<Window_RaceList>(WinName.Window_RaceList));
    }
}
