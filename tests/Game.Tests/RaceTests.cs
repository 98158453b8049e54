/*
 * Opens the race windows (grade, cup, double and develop races, race history and race guessing)
 * from a logged-in lobby, either by clicks or by calling UIRootMgr and LobbySceneMainUIMgr
 * directly. Each test waits with StepUntil for rows built from GameHarness.Server replies, then
 * checks text through an exact Text component or a substring of the GameHarness.Screen() dump. The
 * cup race tests replace the PullCupRace reply and reset it to null in a finally block, and the
 * develop race test changes MaxTeamLevel and restores it the same way, so that a failed assertion
 * still undoes the change.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J18-J22 races: opened from the lobby by typed clicks, showing what the server stand-in replies.
[Collection("Game")]
public class RaceTests
{
    /// <summary>
    /// J18: the junior grade race window, its stage, rank and a team name, then the point rank list
    /// pulled when BtnPointRank is clicked.
    /// </summary>
    [Fact]
    public void J18_GradeRaceShowsTheJuniorStageAndItsRank()
    {
        GameHarness.LoginToLobby();
        // the grade race's tip row has no condition (never raised), so it is opened the way the tips and race windows open it
        LobbySceneMainUIMgr.Instance.OpenGradeRace();
        // StepUntil lets frames run until the window is open, rather than checking only once right
        // after the call.
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_GradeRaceJunior>(WinName.Window_GradeRaceJunior) != null), GameHarness.Screen());
        // One Screen() dump holds all visible text, so each Contains checks a value without tying
        // it to a label's path.
        string screen = GameHarness.Screen();
        Assert.Contains("所在阶段：排位赛", screen);
        Assert.Contains("当前排名：2", screen);
        Assert.Contains("蓝队长", screen);
        GameHarness.Do("click Window_GradeRaceJunior/BtnPointRank");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RaceRank/ScrollView/RootItem/Part_ItemRacePointRank(Clone)") != null), GameHarness.Screen());
        screen = GameHarness.Screen();
        Assert.Contains("红队长", screen);
        Assert.Contains("2/0", screen);
        GameHarness.Do("click Window_RaceRank/BtnClose");
        // Closes through the big grade race window's back button; the assertion checks that this
        // outer window is gone.
        GameHarness.Do("click WindowBig_GradeRace/BtnBack");
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<WindowBig_GradeRace>(WinName.WindowBig_GradeRace));
    }

    /// <summary>
    /// J19: the cup race in its point stage under the default reply, then again under a reply whose
    /// fight time has passed.
    /// </summary>
    [Fact]
    public void J19_CupRaceFromTheRaceListShowsThePointStage()
    {
        GameHarness.LoginToLobby();
        // the race list has no lobby button: it is opened as the race windows' back buttons open it
        UIRootMgr.Instance.OpenWindow<Window_RaceList>(WinName.Window_RaceList, CloseUIEvent.CloseAll).OpenWindow();
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RaceList/ScrollView/RootItem/Part_ItemRace(Clone)") != null), GameHarness.Screen());
        Assert.Contains("人类锦标赛", GameHarness.Screen());
        GameHarness.Do("click Window_RaceList/ScrollView/RootItem/Part_ItemRace(Clone)/BtnEnter");
        // With the default reply the cup race is in its point stage, so PanelMyRaceInfo is built;
        // the knockout test checks that the same panel is absent.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_CupRace/PanelRaceInfo/PanelMyRaceInfo") != null), GameHarness.Screen());
        string screen = GameHarness.Screen();
        Assert.Contains("我的排名：3", screen);
        Assert.Contains("我的积分：120", screen);
        Assert.Contains("下个对手：红队长", screen);
        GameHarness.Do("click Window_CupRace/PanelRaceInfo/PanelMyRaceInfo/BtnPointRank");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RaceRank/ScrollView/RootItem/Part_ItemRacePointRank(Clone)") != null), GameHarness.Screen());
        Assert.Contains("5/0", GameHarness.Screen());
        GameHarness.Do("click Window_RaceRank/BtnClose");
        GameHarness.Do("click Window_CupRace/BtnChampionList");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_CupRaceChampionList/ScrollView/RootItem/Part_ChampionRankItem(Clone)") != null), GameHarness.Screen());
        screen = GameHarness.Screen();
        Assert.Contains("第2届", screen);
        Assert.Contains("蓝队长", screen);
        GameHarness.Do("click Window_CupRaceChampionList/BtnClose");
        // Back in the race list, which stays open for the second entry below.
        GameHarness.Do("click Window_CupRace/BtnBack");
        // the point stage's fights ended 5 s ago: the panel shows, waiting for the stage's end
        long end = AppTimer.CurTimeStampMsSecond - 5000;
        // Only the second line is interpolated; the reply's Stage is 1 here, against 2 in
        // KnockoutCupRace.
        GameHarness.Server.SetReply((short)SymmetricEnum.PullCupRace, "#frame 1 28\n@ i16:Sort\tu8:Stage\ti64:Fresh\ti64:a\ti64:b\ti64:c\ti64:d\tu8:e\tu8:f\tu8:g\tu8:h\n"
            + $"1\t1\t4102444900000\t{end}\t{end + 60000}\t4102444800000\t4102444800000\t0\t0\t0\t0\n#frame 1 29\n"
            + "@ i16:Sort\tu8:a\tbool:b\tu8:c\ti64:d\ti16:e\tu8:f\tu8:g\ti32:h\tutf:i\ti32:j\n1\t0\t1\t1\t0\t120\t3\t1\t4\t红队长\t2\n#frame 0 29\n");
        try
        {
            // Entering the cup race again pulls it again, and this time it gets the reply set
            // above.
            GameHarness.Do("click Window_RaceList/ScrollView/RootItem/Part_ItemRace(Clone)/BtnEnter");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_CupRace/PanelRaceInfo/PanelMyRaceInfo") != null), GameHarness.Screen());
            // Lets one unit of time pass before the end-time title is read.
            GameHarness.Do("wait 1");
            Assert.Equal("距离比斗结束时间：", GameHarness.Find("Window_CupRace/PanelRaceInfo/PanelMyRaceInfo/TextTitleEndTime").GetComponent<Text>().text);
            GameHarness.Do("click Window_CupRace/BtnBack");
        }
        finally
        {
            // In finally, so the replaced PullCupRace reply is cleared even when an assertion
            // inside the try block fails.
            GameHarness.Server.SetReply((short)SymmetricEnum.PullCupRace, null);
        }
        // The race list is closed after the finally, and the assertion then checks that no cup
        // race window is left open.
        GameHarness.Do("click Window_RaceList/BtnBack");
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<Window_CupRace>(WinName.Window_CupRace));
    }

    // J19's knockout stage: this run's PullCupRace (29) puts the cup race in its knockout stage
    // (SnapshotCupRace with stage 2, then SnapshotCupRaceKnockoutStage 30: grade 0, all 3 battles
    // fought, my group 0); the group (sym_34) and its battles (sym_35) come from the stand-in.
    const string KnockoutCupRace = "#frame 1 28\n"
        + "@ i16:CupRaceSort\tu8:CurStage\ti64:NextFreshTime\ti64:a\ti64:b\ti64:c\ti64:d\tu8:CurLoopCount\tu8:NextLoopCount\tu8:EquipCount\tu8:ReserveCount\n"
        + "1\t2\t4102444900000\t4102444800000\t4102444800000\t4102444800000\t4102444800000\t0\t0\t0\t0\n"
        + "#frame 1 30\n@ i16:CupRaceSort\tu8:CurCupGrade\tu8:CupRaceBattleNum\ti64:KnockoutNexBattleTime\ti8:MyCupGrade\ti8:MyTeamIndex\n"
        + "1\t0\t3\t4102444800000\t0\t0\n#frame 0 29\n";

    /// <summary>
    /// J19 knockout: the group's vs tree and its names and marks, then the battle report list and a
    /// full replay of one battle.
    /// </summary>
    [Fact]
    public void J19_CupRaceKnockoutShowsTheGroupAndReplaysItsBattle()
    {
        GameHarness.LoginToLobby();
        // Set before the race list opens, so that the first PullCupRace of this run already gets
        // the knockout reply.
        GameHarness.Server.SetReply((short)SymmetricEnum.PullCupRace, KnockoutCupRace);
        try
        {
            UIRootMgr.Instance.OpenWindow<Window_RaceList>(WinName.Window_RaceList, CloseUIEvent.CloseAll).OpenWindow();
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RaceList/ScrollView/RootItem/Part_ItemRace(Clone)") != null), GameHarness.Screen());
            GameHarness.Do("click Window_RaceList/ScrollView/RootItem/Part_ItemRace(Clone)/BtnEnter");
            // PanelKnockout's VsTree is built in place of PanelMyRaceInfo, which the next line
            // checks is absent.
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_CupRace/PanelRaceInfo/PanelKnockout/VsTree") != null), GameHarness.Screen());
            Assert.Null(GameHarness.Find("Window_CupRace/PanelRaceInfo/PanelMyRaceInfo"));
            string screen = GameHarness.Screen();
            Assert.Contains("16强第1组", screen);
            Assert.Contains("已结束", screen);
            Assert.Equal("团长", GameHarness.Find("Window_CupRace/PanelRaceInfo/PanelKnockout/VsTree/OutPlayer/BtnPlayer/TextName").GetComponent<Text>().text);
            Assert.Equal("红队长", GameHarness.Find("Window_CupRace/PanelRaceInfo/PanelKnockout/VsTree/Player1/BtnPlayer/TextName").GetComponent<Text>().text);
            // MarkOut is present under Player1 and absent under Player0, so these two checks
            // together show which side of the group is marked.
            Assert.NotNull(GameHarness.Find("Window_CupRace/PanelRaceInfo/PanelKnockout/VsTree/Player1/MarkOut"));
            Assert.Null(GameHarness.Find("Window_CupRace/PanelRaceInfo/PanelKnockout/VsTree/Player0/MarkOut"));

            GameHarness.Do("click Window_CupRace/PanelRaceInfo/PanelKnockout/BtnBattleReport");
            // The report rows are built only after the battle data arrives, so StepUntil waits for
            // the first row.
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RaceBattlePlayBack/Bg/RootItem/Part_RacePlayBack(Clone)") != null), GameHarness.Screen());
            screen = GameHarness.Screen();
            Assert.Contains("第三场", screen);
            Assert.Contains("绿队长", screen);
            GameHarness.Do("click Window_RaceBattlePlayBack/Bg/RootItem/Part_RacePlayBack(Clone)/BtnRePlay");
            // The second argument, 20f, gives StepUntil room for the replay to run until EndTBtn
            // appears.
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Battle/EndRoot/EndTBtn") != null, 20f), GameHarness.Screen());
            // BattleText holds the replay's battle log; Contains checks for one damage line in it.
            Assert.Contains("300点伤害", GameHarness.Find("Window_Battle/BattleDescScroll/BattleText").GetComponent<Text>().text);
            GameHarness.Do("click Window_Battle/EndRoot/EndTBtn");
            Assert.Null(GameHarness.Find("Window_Battle"));
            GameHarness.Do("click Window_RaceBattlePlayBack/Bg/BtnClose");
            Assert.Null(GameHarness.Find("Window_RaceBattlePlayBack"));
            // Both back clicks stay inside the try, so the knockout reply is still in place while
            // the windows close.
            GameHarness.Do("click Window_CupRace/BtnBack");
            GameHarness.Do("click Window_RaceList/BtnBack");
        }
        finally
        {
            GameHarness.Server.SetReply((short)SymmetricEnum.PullCupRace, null);
        }
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<Window_CupRace>(WinName.Window_CupRace));
    }

    /// <summary>
    /// J22: race history through the honor window, then race guessing through the shop, each
    /// showing rows from server replies.
    /// </summary>
    [Fact]
    public void J22_RaceHistoryAndRaceGuessShowTheServersData()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click BtnBookHero");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("WindowBig_Honor/BtnRaceRecord") != null), GameHarness.Screen());
        GameHarness.Do("click WindowBig_Honor/BtnRaceRecord");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RaceHistory/ScrollView/RootItem/Part_ItemRaceHistory(Clone)") != null), GameHarness.Screen());
        string screen = GameHarness.Screen();
        Assert.Contains("获得3次锦标赛冠军", screen);
        Assert.Contains("夺冠次数：3", screen);
        // Returns to the lobby before BtnShop is clicked, since the shop is opened from there.
        GameHarness.Do("click WindowBig_Honor/BtnBack");

        GameHarness.Do("click BtnShop");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("WindowBig_Shop/BtnRaceGuess") != null), GameHarness.Screen());
        GameHarness.Do("click WindowBig_Shop/BtnRaceGuess");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RaceGuess/ScrollView/RootItem/Part_ItemRaceGuess(Clone)") != null), GameHarness.Screen());
        screen = GameHarness.Screen();
        Assert.Contains("红队长", screen);
        Assert.Contains("8进4", screen);
        Assert.Contains("竞猜成功：2/5", screen);
        GameHarness.Do("click WindowBig_Shop/BtnBack");
        // IsInMainLobby confirms that the shop's back button led all the way back to the lobby.
        Assert.True(LobbySceneMainUIMgr.Instance.IsInMainLobby, GameHarness.Screen());
    }

    /// <summary>
    /// J21: with the team level forced to 2, the develop race choice offers the junior group, and
    /// choosing it shows that group's rank, points and a stage name.
    /// </summary>
    [Fact]
    public void J21_DevelopRaceIsChosenAndShowsTheGroup()
    {
        GameHarness.LoginToLobby();
        // the team has reached level 2, whose next level asks for the junior develop race
        DevelopAccessor develop = PlayerPrefsBridge.Instance.DevelopAccessor;
        // Saved so that the finally block can restore the team level that later tests expect.
        int teamLevel = develop.MaxTeamLevel;
        develop.MaxTeamLevel = 2;
        try
        {
            GameHarness.Do("click BtnDevelop");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("BtnDevelopRace") != null), GameHarness.Screen());
            GameHarness.Do("click BtnDevelopRace");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_DevelopRaceChoose/Root/Part_0") != null), GameHarness.Screen());
            string screen = GameHarness.Screen();
            Assert.Contains("少年组新秀赛", screen);
            Assert.Contains("初级评定·简单", screen);
            // No third choice row, Part_2, is built for this team level.
            Assert.Null(GameHarness.Find("Window_DevelopRaceChoose/Root/Part_2"));
            GameHarness.Do("click Window_DevelopRaceChoose/Root/Part_0/BtnChoose");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_DevelopRace/RaceInfo/PanelRaceInfo") != null), GameHarness.Screen());
            screen = GameHarness.Screen();
            Assert.Contains("所在小组：初级评定·简单", screen);
            Assert.Contains("小组排名：2", screen);
            Assert.Contains("我的积分：3", screen);
            Assert.Contains("山道伏击", screen);
            GameHarness.Do("click Window_DevelopRace/BtnBack");
            GameHarness.Do("click Window_HeroDevelop/BtnBack");
        }
        finally
        {
            develop.MaxTeamLevel = teamLevel;
            // Brings the UI back to the lobby even if an assertion left windows open, so that the
            // final IsInMainLobby check can hold.
            LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        }
        Assert.True(LobbySceneMainUIMgr.Instance.IsInMainLobby, GameHarness.Screen());
    }

    /// <summary>
    /// J20: the double race's group stage, a rival's line-up, the change-group window, the first
    /// round's reports, the knockout window and the champion list.
    /// </summary>
    [Fact]
    public void J20_DoubleRaceShowsItsGroupStage()
    {
        GameHarness.LoginToLobby();
        // the race list has no lobby button: it is opened as the race windows' back buttons open it
        UIRootMgr.Instance.OpenWindow<Window_RaceList>(WinName.Window_RaceList, CloseUIEvent.CloseAll).OpenWindow();
        // Waits on the screen text because the needed row is the double race, not simply the first
        // row to appear.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Screen().Contains("王者双败赛")), GameHarness.Screen());
        // the third row is the double race (sort 11)
        GameHarness.Do("click Window_RaceList/ScrollView/RootItem/Part_ItemRace(Clone)#3/BtnEnter");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_DoubleGroupRace/PanelPointRank/RootItem/Part_ChampionGroupPointRank(Clone)") != null), GameHarness.Screen());
        string screen = GameHarness.Screen();
        Assert.Contains("A组积分榜", screen);
        Assert.Contains("绿队长", screen);
        Assert.Contains("比赛进程：第二轮", screen);
        // the leader of the group is another player: his line-up comes from the server
        GameHarness.Do("click Window_DoubleGroupRace/PanelPointRank/RootItem/Part_ChampionGroupPointRank(Clone)/BtnName");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RaceOtherPlayer/TextName") != null), GameHarness.Screen());
        Assert.Equal("蓝队长", GameHarness.Find("Window_RaceOtherPlayer/TextName").GetComponent<Text>().text);
        GameHarness.Do("click Window_RaceOtherPlayer/BtnClose");
        GameHarness.Do("click Window_DoubleGroupRace/BtnChangeGroup");
        // The change-group window is checked at once, with no StepUntil, for at least one hero
        // row.
        Assert.NotNull(GameHarness.Find("Window_DoubleRaceChangeFormat/EquipHeros/RootItem/Part_HeroGroupItem(Clone)"));
        GameHarness.Do("click Window_DoubleRaceChangeFormat/BtnClose");
        // the group's battle reports of the first round, pulled from the server
        GameHarness.Do("click Window_DoubleGroupRace/PanelVsInfo/BtnBattleReport");
        string play = "Window_DoubleGroupBattlePlay/Bg/ScrollView/Content/Round0/RootItem/Part_DoubleRacePlayBack(Clone)";
        // Waiting for a "#4" row makes sure the round's report rows are built before the checks,
        // and Round1 stays absent because only the first round is pulled.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find(play + "#4") != null), GameHarness.Screen());
        Assert.Equal("胜", GameHarness.Find(play + "/TextResultL").GetComponent<Text>().text);
        Assert.Null(GameHarness.Find("Window_DoubleGroupBattlePlay/Bg/ScrollView/Content/Round1"));
        GameHarness.Do("click Window_DoubleGroupBattlePlay/Bg/BtnClose");
        GameHarness.Do("click WindowBig_DoubleRace/BtnKnockoutRace");
        // The knockout window is checked right after the click, with no StepUntil.
        Assert.NotNull(UIRootMgr.Instance.GetOpenWindow<Window_DoubleKnockoutRace>(WinName.Window_DoubleKnockoutRace));
        GameHarness.Do("click WindowBig_DoubleRace/BtnChampionList");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_DoubleRaceChampionList/ScrollView/RootItem/Part_ChampionRankItem(Clone)") != null), GameHarness.Screen());
        Assert.Contains("绿队长", GameHarness.Screen());
        GameHarness.Do("click Window_DoubleRaceChampionList/BtnClose");
        GameHarness.Do("click WindowBig_DoubleRace/BtnBack");
        GameHarness.Do("click Window_RaceList/BtnBack");
        // The big window's back button leads to the race list, and its own back button leads back
        // to the lobby, which the final assertion checks.
        Assert.True(LobbySceneMainUIMgr.Instance.IsInMainLobby, GameHarness.Screen());
    }
}
