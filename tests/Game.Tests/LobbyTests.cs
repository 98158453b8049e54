/*
 * Drives the lobby through GameHarness: each test logs in, sends "click" commands by hierarchy
 * path and reads Text components found the same way. The first test checks the top info against
 * PlayerData, opens and closes the system and daily activity windows, then sets a Ping reply on
 * GameHarness.Server and steps frames until the banner shows its text. The second moves between
 * the tower's function guide and its list, then clears one bit in FinishGuideStep so that the
 * lobby shows the kitchen guide, which a click finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lobby (J9) and the guide (J35).
[Collection("Game")]
public class LobbyTests
{
    /// <summary>
    /// Fails with the path and the GameHarness.Screen() dump when the object is missing, so a
    /// failure shows what was on screen instead of a bare null reference.
    /// </summary>
    static string Text(string path)
    {
        GameObject go = GameHarness.Find(path);
        Assert.True(go != null, path + "\n" + GameHarness.Screen());
        return go.GetComponent<Text>().text;
    }

    [Fact]
    public void J9_LobbyShowsTopInfoAndOpensSystemAndDailyActivity()
    {
        GameHarness.LoginToLobby();
        GamePlayer player = PlayerPrefsBridge.Instance.PlayerData;
        Assert.Equal(player.Name, Text("Panel_LobbyUI/TextPlayerName"));
        Assert.Equal(((int)player.Gold).ToString(), Text("TopRoleInfo/TextGold"));
        Assert.Equal(((int)player.Diamond).ToString(), Text("TopRoleInfo/TextDiamond"));

        GameHarness.Do("click Panel_MainDownBtn/BtnSystem");
        Assert.Equal(player.Name, Text("Window_System/TextName"));
        Assert.Equal(((int)player.PlayerIdx).ToString(), Text("Window_System/TextPlayerId"));
        GameHarness.Do("click Window_System/BtnClose");
        Assert.Null(GameHarness.Find("Window_System"));

        GameHarness.Do("click Panel_MainDownBtn/BtnActivity");
        Assert.NotNull(UIRootMgr.Instance.GetOpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity));
        Assert.Equal("飞艇", Text("Window_DailyActivity/BtnTitle/TextDisable"));
        GameHarness.Do("click Window_DailyActivity/BtnBack");
        Assert.Null(GameHarness.Find("Window_DailyActivity"));

        // a marquee from the server (SnapshotBanner, here with the heartbeat's answer) runs in the lobby's banner
        GameHarness.Server.SetReply((short)SymmetricEnum.Ping, "#frame 1 70\n@ i32:RepeatNum\tutf:Context\ti32:MinOffsetTime\n1\t今晚八点维护\t60\n#frame 0 0\n");
        // The Find check comes first so that Text's own assertion is not hit on frames before the
        // banner exists; StepUntil keeps stepping until both parts hold.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_UpTips/Part_BannerTips/Root/TextContent") != null
            && Text("Window_UpTips/Part_BannerTips/Root/TextContent") == "今晚八点维护"), GameHarness.Screen());
        // Sets the Ping reply back to null, as the other tests do after their replies, so that the
        // marquee reply is set only for this test.
        GameHarness.Server.SetReply((short)SymmetricEnum.Ping, null);
    }

    [Fact]
    public void J35_GuidePointsAtTheKitchenAndFuncGuideTurnsPages()
    {
        GameHarness.LoginToLobby();
        // the function guide of the tower (the lobby opens the tower as its new-function tip does, see TowerTests)
        LobbySceneMainUIMgr.Instance.PanelLobby.OpenTower();
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Tower") != null), GameHarness.Screen());
        // BtnQA opens the function guide at the tower's own page, which the next line checks is
        // page 5.
        GameHarness.Do("click Window_Tower/BtnQA");
        Assert.Equal("第5页", Text("Window_FuncGuide/TextPage"));
        GameHarness.Do("click Window_FuncGuide/TBtnToList");
        Assert.Null(GameHarness.Find("Window_FuncGuide"));
        // The list's first row is the recruiting guide; opening it starts the guide again at page
        // 1.
        Assert.Equal("招募英雄", Text("Window_FuncGuideList/ScrollView/Content/Part_ItemFuncGuide(Clone)/BtnFunc/TextBtn"));
        GameHarness.Do("click Window_FuncGuideList/ScrollView/Content/Part_ItemFuncGuide(Clone)/BtnFunc");
        Assert.Equal("第1页", Text("Window_FuncGuide/TextPage"));
        GameHarness.Do("click Window_FuncGuide/BtnClose");
        LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        Assert.Null(GameHarness.Find("Window_Tower"));

        // the kitchen step not yet done (a new account has no guide bits): back in the lobby the guide shows it
        PlayerPrefsBridge.Instance.PlayerData.FinishGuideStep &= ~(1L << (int)GuideStepNum._17);
        // Returning to the lobby again makes the guide check its steps, and it now finds step 17
        // unfinished.
        LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        Assert.Equal("去厨房烹饪食物吧", Text("Window_Guide/TextGuide"));
        GameHarness.Do("click Content/BtnFoodProduce");
        Assert.Null(GameHarness.Find("Window_Guide"));
        // The kitchen click both closes the guide and sets step 17's bit, so the last return to
        // the lobby shows no guide.
        Assert.True(Window_Guide.IsStepFinished((int)GuideStepNum._17));
        Assert.NotNull(UIRootMgr.Instance.GetOpenWindow<Window_FoodKitchen>(WinName.Window_FoodKitchen));
        LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        Assert.Null(GameHarness.Find("Window_Guide"));
    }
}
