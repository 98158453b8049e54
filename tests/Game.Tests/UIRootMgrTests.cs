/*
 * Two tests drive UIRootMgr directly through the shared harness. The first checks the window
 * rules: OpenWindowWithHide hides the listed windows and CloseWindow with OpenHide shows them
 * again, and opening with CloseAll closes the notice while the message box stays up. The second
 * logs in, opens windows through UIRootMgr with their own OpenWindow arguments, answers one
 * request with a set server reply, and checks the texts the windows compute. Each test puts the
 * game back the way it found it: the login window or the main lobby, and the server's default
 * reply.
 */
using System.Collections.Generic;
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
        // The tests of the "Game" collection share one game, so the login window's state is noted
        // here and restored at the end.
        bool loginWasOpen = root.GetOpenWindow<Window_Login>(WinName.Window_Login) != null;
        Window_ServerNotice notice = root.OpenWindow<Window_ServerNotice>(WinName.Window_ServerNotice);
        notice.OpenWindow();

        // The array names the windows to hide while the exit window is up; here only the notice,
        // which the next assertion finds inactive.
        Window_ExitGame exit = root.OpenWindowWithHide<Window_ExitGame>(WinName.Window_ExitGame, new[] { WinName.Window_ServerNotice });
        exit.OpenWindow();
        Assert.False(notice.gameObject.activeSelf);
        // Closing with OpenHide is what brings the hidden notice back. The window is then no
        // longer reported as open.
        exit.CloseWindow(CloseActionType.OpenHide);
        Assert.True(notice.gameObject.activeSelf);
        Assert.Null(root.GetOpenWindow<Window_ExitGame>(WinName.Window_ExitGame));

        // The message box goes up before the CloseAll open, so the check after it shows that
        // CloseAll spares the box but closes the notice.
        root.MessageBox.ShowInfo_OnlyOk("提示");
        root.OpenWindow<Window_ExitGame>(WinName.Window_ExitGame, CloseUIEvent.CloseAll).OpenWindow();
        Assert.Null(root.GetOpenWindow<Window_ServerNotice>(WinName.Window_ServerNotice));
        Assert.True(root.MessageBox.gameObject.activeSelf);

        // Both are closed so that later tests do not start with them on screen.
        root.MessageBox.CloseWindow();
        root.GetOpenWindow<Window_ExitGame>(WinName.Window_ExitGame).CloseWindow();
        if (loginWasOpen) GameSDKBridge.Instance.OpenLoginWindow();
    }

    /// <summary>
    /// Reads the Text component at a harness path, without the screen dump that the other test
    /// files add on failure.
    /// </summary>
    static string Text(string path)
    {
        return GameHarness.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    // The windows that nothing in the program opens (and the knockout battle play, whose knockout stage the
    // stand-in's race never reaches): each opens through UIRootMgr with its own OpenWindow and shows what it computes.
    [Fact]
    public void WindowsThatNothingOpensOpenThroughUIRootMgr()
    {
        GameHarness.LoginToLobby();
        UIRootMgr root = UIRootMgr.Instance;
        root.OpenWindow<Window_SpecialEvent>(WinName.Window_SpecialEvent).OpenWindow();
        GameHarness.Do("click Window_SpecialEvent/Scroller/RootTravel/Part_ItemTravelSpecialEvent(Clone)/Bg");
        Assert.Equal("特殊事件完成度：0/1", Text("Window_TravelSpecialEventDetial/Bg/TextFinish"));
        root.OpenWindow<Window_SpecialEventSchedule>(WinName.Window_SpecialEventSchedule).OpenWindow(1801000001);
        Assert.Equal("护送商队", Text("Window_SpecialEventSchedule/Bg/RootEvent/Part_SpecialEvent(Clone)/TextEvent"));
        // the special event's choice: the server's answer (a success with two roast potatoes) shows the reward
        GameHarness.Server.SetReply((short)SymmetricEnum.TravelSpecEventSelect, "@ bool:IsDiscard\tbool:IsSuccess\tu8:Goods\tu8:Type\ti32:Idx\ti32:Amount\nfalse\ttrue\t1\t3\t1701000001\t2\n");
        root.OpenWindow<Window_SpecialQuest>(WinName.Window_SpecialQuest).OpenWindow(1805000001);
        // BtnYes sends TravelSpecEventSelect; the reply set just above answers it, and the reward
        // window shows that reply's goods.
        GameHarness.Do("click Window_SpecialQuest/Bg/BtnYes");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_SpecialQuestReward/Bg/RootItem/Part_ItemGoodsDrop(Clone)") != null), GameHarness.Screen());
        Assert.Equal("　　商队平安抵达，送上了谢礼", Text("Window_SpecialQuestReward/Bg/TextDesc"));
        // Cleared at once so that later requests get the server's default reply again.
        GameHarness.Server.SetReply((short)SymmetricEnum.TravelSpecEventSelect, null);
        root.OpenWindow<Window_TravelAssemHero>(WinName.Window_TravelAssemHero).OpenWindow(1801000001);
        root.OpenWindow<Window_GradeRace>(WinName.Window_GradeRace).OpenWindow();
        root.OpenWindow<Window_GradeRaceRank>(WinName.Window_GradeRaceRank).OpenWindow();
        root.OpenWindow<Window_CupRaceRank>(WinName.Window_CupRaceRank).OpenWindow();
        root.OpenWindow<Window_CreatName>(WinName.Window_CreatName).OpenWindow();
        root.OpenWindow<Window_AdvanceScheme>(WinName.Window_AdvanceScheme).OpenWindow();
        root.OpenWindow<Window_ChooseMapAndRecruitHero>(WinName.Window_ChooseMapAndRecruitHero).OpenWindow(0);
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.RecruitHero, null); // its handler is GameClient's, kept after closing
        root.OpenWindow<Window_TransferCareerChoose>(WinName.Window_TransferCareerChoose).OpenWindow(CCareer.Fetcher.GetCCareerBySortNoCopy(1), null);
        root.OpenWindow<Window_TransferPromChoose>(WinName.Window_TransferPromChoose).OpenWindow(new List<int> { 1304000001, 1304000002 }, null);
        // the first knockout round's three games between two players, the left one winning the first
        Dictionary<int, DoubleRaceResultInfo> results = new Dictionary<int, DoubleRaceResultInfo>();
        // This gives three keys for round 0, group 0, games 0 to 2. Result is true only for i ==
        // 0, so the left player wins the first game; BattleIdx runs 1, 2 and 3.
        for (int i = 0; i < 3; i++) results[DoubleRaceItem.GetKnockoutBattleKey(0, 0, i)] = new DoubleRaceResultInfo { Result = i == 0, BattleIdx = i + 1 };
        List<PlayerItem> players = new List<PlayerItem> { new PlayerItem { Idx = 1001, Name = "红队长" }, new PlayerItem { Idx = 1002, Name = "蓝队长" } };
        root.OpenWindow<Window_DoubleKnockoutBattlePlay>(WinName.Window_DoubleKnockoutBattlePlay).OpenWindow(results, players, 0, true);
        // The first playback row shows the left player's win from game 0.
        Assert.Equal("胜", Text("Window_DoubleKnockoutBattlePlay/Bg/ScrollView/Content/Part_DoubleKnockoutBattlePlay(Clone)/RootItem/Part_RacePlayBack(Clone)/TextResultL"));
        Assert.Equal("招募次数：5/5", Text("Window_ChooseMapAndRecruitHero/Bg/TextRecruitNum"));
        Assert.Equal("力量祝福", Text("Window_TransferPromChoose/Bg/Root/Item0/BtnItem/TextName"));
        // These windows show nothing checked here; the loop only asserts that each is still in
        // UIRootMgr's open list.
        foreach (WinName open in new[] { WinName.Window_TravelAssemHero, WinName.Window_GradeRace, WinName.Window_GradeRaceRank, WinName.Window_CupRaceRank,
            WinName.Window_CreatName, WinName.Window_AdvanceScheme, WinName.Window_TransferCareerChoose })
            Assert.NotNull(root.GetOpenListWindow(open));
        // Turning to the main lobby leaves the next test of the collection at its usual start.
        LobbySceneMainUIMgr.Instance.TurnToMainLobby();
    }
}
