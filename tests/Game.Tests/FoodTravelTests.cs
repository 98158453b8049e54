using UnityEngine;
using Xunit;

// J25 food, J26 travel: opened from the lobby by typed clicks, driven by the stand-in server's replies.
[Collection("Game")]
public class FoodTravelTests
{
    [Fact]
    public void KitchenOpensFromTheLobby()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click LobbySceneMainUIMgr/Panel_LobbyUI/LobbyScrollView/Content/BtnFoodProduce");
        System.IO.File.WriteAllText("/tmp/tw/screen.txt", GameHarness.Screen());
        Assert.NotNull(UIRootMgr.Instance.GetOpenWindow<Window_FoodKitchen>(WinName.Window_FoodKitchen));
    }
}
