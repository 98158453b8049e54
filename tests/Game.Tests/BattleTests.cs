using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Battle playback (J15). The fight is reached from the dungeon's script (setBattle sends
// EnterPVE); the stand-in answers with the record (sym_16: the start, then SnapshotBattleResult).
[Collection("Game")]
public class BattleTests
{
    static string Log()
    {
        return GameHarness.Find("Window_Battle/BattleDescScroll/BattleText").GetComponent<Text>().text;
    }

    static void WaitForEnd()
    {
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Battle/EndRoot/EndTBtn") != null, 20f), GameHarness.Screen());
    }

    [Fact]
    public void J15_ABattlePlaysFromTheRecordEndsAndReplays()
    {
        DungeonTests.OpenDungeon();
        DungeonTests.ClickPlace(0);
        GameHarness.Do("click Window_DungeonPlace/Bg/RootItem/BtnOption0");
        DungeonTests.ClickPlace(1);
        GameHarness.Do("click Window_DungeonDialog/BtnMask");
        WaitForEnd();
        Assert.Equal("见习骑士队", GameHarness.Find("Window_Battle/MyPlayerNameRoot/TextPlayerName").GetComponent<Text>().text);
        Assert.Contains("第1回合", Log());
        Assert.Contains("300点伤害", Log());
        // the attack's sub-spell plays: the bandit's hp bar falls by the damage that floats over him
        string enemy = "Window_Battle/EnemyRoot/Part_BattleRole(Clone)/Root/";
        Assert.Equal("0/300", GameHarness.Find(enemy + "HpScrollTool/TextHp").GetComponent<Text>().text);
        Assert.Equal("-300", GameHarness.Find(enemy + "SkillTextRoot/Part_DmgText(Clone)").GetComponent<Text>().text);
        Assert.Equal("战斗胜利", GameHarness.Find("Window_Battle/EndRoot/RootEndText/TextEnd").GetComponent<Text>().text);
        GameHarness.Do("click Window_Battle/EndRoot/EndTBtn");
        Assert.Null(GameHarness.Find("Window_Battle"));
        Assert.Null(BattleMgr.Instance.CurRecord);
        // the win branch of the fight shows the camp
        Assert.True(DungeonTests.Place(2).activeSelf);

        // replay: the stand-in sends the saved record (sym_38, here with the bandits' chief entering when the
        // bandit falls: the log names him); a replay can be sped up
        GameHarness.Server.SetReply((short)SymmetricEnum.ReplayBattle, System.IO.File.ReadAllText(System.IO.Path.Combine(GameHarness.RepoRoot, "stubs", "Server", "replies", "sym_38.txt"))
            .Replace("1201001001\t山贼\t0\t0\t300\t300\t\n", "1201001002\t山贼头目\t0\t0\t500\t500\t\n")
            .Replace("山贼\t0\t0\t1\n", "山贼\t0\t0\t2\n@ i32:HeroIdx\tbutf:Name\tu8:HeroType\ti32:BookCareer\ti32:Hp\ti32:MaxHp\n1201001001\t山贼\t0\t0\t300\t300\n")
            .Replace("9001\t3\n", "9001\t5\n")
            .Replace("200\t4\t300\n", "200\t4\t300\n@ u8:Type\tu8:DescType\tu8:ValueNum\tu8:Key\tutf:Value\tu8:Key\tutf:Value\n28\t1\t2\t0\t200\t1\t201\n29\t1\t2\t0\t200\t1\t201\n"));
        BattleMgr.Instance.ReplayBattle(9001, PVESaveEnum.Mongo);
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Battle/TBtnUpSpeed") != null), GameHarness.Screen());
        GameHarness.Do("click Window_Battle/TBtnUpSpeed");
        Assert.Equal(GameConstUtils.num_battle_up_speed, Time.timeScale);
        WaitForEnd();
        Assert.Contains("300点伤害", Log());
        Assert.Contains("山贼头目上场了", Log());
        GameHarness.Server.SetReply((short)SymmetricEnum.ReplayBattle, null);
        Assert.Equal(1f, Time.timeScale);
        GameHarness.Do("click Window_Battle/EndRoot/EndTBtn");
        Assert.Null(GameHarness.Find("Window_Battle"));
        GameHarness.Do("click Window_DungeonMap/BtnBack");
        Assert.Null(GameHarness.Find("Window_DungeonMap"));
    }

    // J16: a race fight's summary (SnapshotBattleSimpleProcess) plays in Window_SimpleBattle; its
    // play-back button replays the record (sym_38). The develop race's challenge (DevelopRaceChallenge
    // 61) is sent directly: its window belongs to J21.
    const string SimpleBattle = "#frame 1 25\n@ u8:Count\n1\n"
        + "@ bool:Result\ti32:BattleIdx\ti32:BattleSetting\tu8:AtkHeroEnum\tu8:DefierHeroEnum\ti32:AtkerIdx\ti32:DefierIdx\tutf:Atker\tutf:Defier\ti32[]:AtkerHeros\ti32[]:DefierHeros\ti32[]:ProcessKeys\n"
        + "1\t9001\t1601000002\t0\t0\t1\t2\t团长\t对手\t1307000002\t1307000001\t99800600,50700000\n";

    [Fact]
    public void J16_ASimpleBattlePlaysAndItsRecordReplays()
    {
        GameHarness.LoginToLobby();
        GameHarness.Server.SetReply((short)SymmetricEnum.DevelopRaceChallenge, SimpleBattle);
        bool ended = false;
        BattleMgr.Instance.SetSimpleBattleEndCallback(() => ended = true);
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DevelopRaceChallenge());
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_SimpleBattle/BtnBack") != null), GameHarness.Screen());
        string screen = GameHarness.Screen();
        Assert.Contains("团长", screen);
        Assert.Contains("对手", screen);
        Assert.Contains("胜利", screen);

        GameHarness.Do("click Window_SimpleBattle/ScrollView/Viewport/Content/Part_SimpleBattleItem(Clone)/BtnPlayBack");
        WaitForEnd();
        Assert.Contains("300点伤害", Log());
        GameHarness.Do("click Window_Battle/EndRoot/EndTBtn");
        GameHarness.Do("click Window_SimpleBattle/BtnBack");
        Assert.True(ended);
        Assert.Null(GameHarness.Find("Window_SimpleBattle"));
        GameHarness.Server.SetReply((short)SymmetricEnum.DevelopRaceChallenge, null);
    }

    // The trial choice has no opener in this fragment: it is opened through UIRootMgr as its caller
    // would; choosing sends TrialBattlePVE (128), answered with an EnterPVE record (sym_128).
    [Fact]
    public void TrialBattleChoosePlaysTheChosenTrial()
    {
        GameHarness.LoginToLobby();
        UIRootMgr.Instance.OpenWindow<Window_TrialBattleChoose>(WinName.Window_TrialBattleChoose).OpenWindow(0);
        Assert.Equal("力量试炼", GameHarness.Find("Window_TrialBattleChoose/Root/Part_0/TextRaceName").GetComponent<Text>().text);
        GameHarness.Do("click Window_TrialBattleChoose/Root/Part_0/BtnChoose");
        WaitForEnd();
        Assert.Equal("试练学员", GameHarness.Find("Window_Battle/MyPlayerNameRoot/TextPlayerName").GetComponent<Text>().text);
        Assert.Contains("200点伤害", Log());
        Assert.Equal("战斗胜利", GameHarness.Find("Window_Battle/EndRoot/RootEndText/TextEnd").GetComponent<Text>().text);
        GameHarness.Do("click Window_Battle/EndRoot/EndTBtn");
        Assert.Null(GameHarness.Find("Window_Battle"));
        GameHarness.Do("click Window_TrialBattleChoose/BtnClose");
        Assert.Null(GameHarness.Find("Window_TrialBattleChoose"));
    }
}
