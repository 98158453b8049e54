using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J23 tower, J24 special training: opened from the lobby's new-function tips, driven by the stand-in
// server's replies.
[Collection("Game")]
public class TowerTests
{
    static string Text(string path)
    {
        return GameHarness.Find(path).GetComponent<Text>().text;
    }

    // The tower opens when the dungeon map 1901000001 has been reached: the lobby shows its tip. The tip
    // shows once in a game (the function is new only once): a later test opens the tower as the tower
    // games' results window reopens it.
    static bool sTowerTipTaken;
    static void OpenTowerFromTheLobbyTip()
    {
        GameHarness.LoginToLobby();
        if (sTowerTipTaken)
        {
            UIRootMgr.Instance.OpenWindow<Window_Tower>(WinName.Window_Tower, CloseUIEvent.CloseAll).OpenWindow();
        }
        else
        {
            GameConditionMgr.CheckModuleOpen(CModuleOpen.ConditionEnum.DungeonMap, () => Panel_ModuleOpen.CurGuideMapIdx = 1901000001);
            ClickModuleOpenTip("新功能：爬塔");
            sTowerTipTaken = true;
        }
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Tower/Panel_TowerInfo/BgInfo0") != null), GameHarness.Screen());
    }

    // Back in the lobby the queued tips show (another test may have queued one: the dungeon opens the
    // special training); the tips are clones of one name: the one of this function is found by its text.
    static void ClickModuleOpenTip(string name)
    {
        LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        GameObject tip = null;
        Assert.True(GameHarness.StepUntil(() =>
        {
            foreach (Text text in GameHarness.Find("Panel_ModuleOpen/RootModuleOpen").GetComponentsInChildren<Text>())
            {
                if (text.text == name) tip = text.transform.parent.gameObject;
            }
            return tip != null;
        }), GameHarness.Screen());
        tip.GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void TowerShowsItsInfoRewardSearchReportsAndRanks()
    {
        OpenTowerFromTheLobbyTip();
        Assert.Equal("楼层高度：1", Text("Window_Tower/Panel_TowerInfo/BgInfo0/TextTowerIndex"));
        Assert.Equal("建设进度：5/10", Text("Window_Tower/Panel_TowerInfo/BgInfo0/TextProgress"));
        Assert.Equal("被抢金币：30", Text("Window_Tower/Panel_TowerInfo/BgInfo1/TextLoseGold"));
        GameHarness.Do("click Window_Tower/Panel_TowerInfo/BtnGetReward");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("DropTips/RootDrop/Part_ItemGoodsDrop(Clone)/BtnFrame/TextNum") != null
            && Text("DropTips/RootDrop/Part_ItemGoodsDrop(Clone)/BtnFrame/TextNum") == "70"), GameHarness.Screen());

        // Search a player by name: the found player's tower replaces the own one until 返回.
        GameHarness.Do("click Window_Tower/Panel_TowerInfo/BtnSearch0");
        GameHarness.Do("type Window_TowerSearch/Bg/NameInput 小明");
        GameHarness.Do("click Window_TowerSearch/Bg/BtnOk");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TowerSearch") == null), GameHarness.Screen());
        Assert.Equal("小明的通天塔", Text("Window_Tower/Panel_TowerInfo/BgInfo0/TextTitle_XinXi"));
        Assert.Equal("楼层高度：2", Text("Window_Tower/Panel_TowerInfo/BgInfo0/TextTowerIndex"));
        Assert.Equal("掠夺(0/5)", Text("Window_Tower/Panel_TowerInfo/BtnDevelopTower/TextBtn"));
        GameHarness.Do("click Window_Tower/Panel_TowerInfo/BtnGetReward");
        Assert.Equal("我的信息", Text("Window_Tower/Panel_TowerInfo/BgInfo0/TextTitle_XinXi"));
        // The battle reports of the own tower.
        GameHarness.Do("click Window_Tower/Panel_TowerInfo/BtnBattleReport");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TowerBattleReport/Bg/RootItem/Part_TowerPlayBack(Clone)") != null), GameHarness.Screen());
        Assert.Equal("小明", Text("Window_TowerBattleReport/Bg/RootItem/Part_TowerPlayBack(Clone)/TextNameL"));
        Assert.Equal("胜", Text("Window_TowerBattleReport/Bg/RootItem/Part_TowerPlayBack(Clone)/TextResultL"));
        GameHarness.Do("click Window_TowerBattleReport/Bg/BtnClose");
        Assert.Null(GameHarness.Find("Window_TowerBattleReport"));
        // The ranks: the tower list is pulled (nobody ranked yet), then the ZhaoGong tab (value 4) is scored.
        GameHarness.Do("click Window_Tower/BtnRank");
        Assert.True(GameHarness.StepUntil(() => Text("Window_TowerRank/Bg/TextTitle_Num") == "楼层"), GameHarness.Screen());
        Assert.Equal("暂无人入榜", Text("Window_TowerRank/Bg/TextNull"));
        GameHarness.Do("click Window_TowerRank/Bg/BtnRank3");
        Assert.True(GameHarness.StepUntil(() => Text("Window_TowerRank/Bg/TextTitle_Num") == "分数"), GameHarness.Screen());
        GameHarness.Do("click Window_TowerRank/Bg/BtnClose");
        Assert.Null(GameHarness.Find("Window_TowerRank"));
        GameHarness.Do("click Window_Tower/BtnBack");
        Assert.Null(GameHarness.Find("Window_Tower"));
    }

    // Three heroes at inventory positions 1..3 (not in training), brought by a RecruitHero reply.
    const string ThreeHeroes = "#frame 1 11\n@ u8:Count\n3\n"
        + "@ i32:Pos\ti32:HeroIdx\n1\t1201000001\n@ u8:CurLevel\tu8:TrainNum\ti16:CurExp\tbutf:Name\ti16[]:Nature\ti32[]:CareerList\ti32[]:AtkSpellList\ti32[]:SpellBooks\ti32[]:TalentBooks\tu8:PromFakeMap\tu8:TalentMap\n6\t0\t0\t甲\t1,2,3,4\t\t1101000010\t\t\t0\t0\n"
        + "@ i32:Pos\ti32:HeroIdx\n2\t1201000001\n@ u8:CurLevel\tu8:TrainNum\ti16:CurExp\tbutf:Name\ti16[]:Nature\ti32[]:CareerList\ti32[]:AtkSpellList\ti32[]:SpellBooks\ti32[]:TalentBooks\tu8:PromFakeMap\tu8:TalentMap\n6\t0\t0\t乙\t1,2,3,4\t\t1101000010\t\t\t0\t0\n"
        + "@ i32:Pos\ti32:HeroIdx\n3\t1201000001\n@ u8:CurLevel\tu8:TrainNum\ti16:CurExp\tbutf:Name\ti16[]:Nature\ti32[]:CareerList\ti32[]:AtkSpellList\ti32[]:SpellBooks\ti32[]:TalentBooks\tu8:PromFakeMap\tu8:TalentMap\n6\t0\t0\t丙\t1,2,3,4\t\t1101000010\t\t\t0\t0\n"
        + "#frame 0 8\n";

    // Three heroes are recruited (a RecruitHero reply), today's game is set (PullTowerInfo, after the day's
    // refresh) with its data (PullTowerGame), and the tower's develop button opens the game.
    static void OpenTodaysTowerGame(TowerGameEnum game, string pullTowerGame)
    {
        GameHarness.LoginToLobby();
        GameHarness.Server.SetReply((short)SymmetricEnum.RecruitHero, ThreeHeroes);
        GameHarness.Server.SetReply((short)SymmetricEnum.PullTowerInfo, System.IO.File.ReadAllText(System.IO.Path.Combine(GameHarness.RepoRoot, "stubs", "Server", "replies", "sym_114.txt")).Replace("\n0\t0\t0\t2\t1\t0\t0\n", "\n" + (int)game + "\t0\t0\t2\t1\t0\t0\n"));
        GameHarness.Server.SetReply((short)SymmetricEnum.PullTowerGame, pullTowerGame);
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_RecruitHero(0, 0), true);
        Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.GetHeroByPosInInventory(3) != null), GameHarness.Screen());
        PlayerPrefsBridge.Instance.TowerAccessor.NextFreshTime = 0;
        OpenTowerFromTheLobbyTip();
        GameHarness.Do("click Window_Tower/Panel_TowerInfo/BtnDevelopTower");
    }

    static void ClearTowerGameReplies()
    {
        GameHarness.Server.SetReply((short)SymmetricEnum.RecruitHero, null);
        GameHarness.Server.SetReply((short)SymmetricEnum.PullTowerInfo, null);
        GameHarness.Server.SetReply((short)SymmetricEnum.PullTowerGame, null);
        PlayerPrefsBridge.Instance.TowerAccessor.NextFreshTime = 0;
    }

    // J23 招工: today's game is 招工 (PullTowerInfo, after the day's refresh), its NPC groups come with
    // PullTowerGame; a long press shows a hero's intro; three heroes are put on the slots (drag, double-click, drag), the start is confirmed
    // and the server's score (sym_123) shows on the results window after the animation.
    [Fact]
    public void ZhaoGongPlaysAndShowsTheServersScore()
    {
        try
        {
            OpenTodaysTowerGame(TowerGameEnum.ZhaoGong, "@ i32[]:UsedHeroList\tu8:NpcNum\n\t3\n@ u8:NpcIdx\ti32[]:BookCareers\n0\t1307000002\n1\t1307000003\n2\t1307000006\n");
            const string Inven = "Window_TowerZhaoGong/RootInventory/Panel_HeroInventory(Clone)/RootItem/Part_HeroInvenItem(Clone)#";
            const string Slot = "Window_TowerZhaoGong/RootHeroItem/Part_ItemTowerHeroCareer(Clone)#";
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find(Inven + "3/BtnFrame") != null), GameHarness.Screen());
            Assert.Equal("劳动阵容", Text("Window_TowerZhaoGong/TextTitleGroup"));
            // a long press on a hero shows its intro
            GameHarness.Do("press " + Inven + "1/BtnFrame");
            GameHarness.Do("wait 0.6");
            GameHarness.Do("release " + Inven + "1/BtnFrame");
            Assert.Equal("甲", Text("Window_HeroIntro/Bg/TextName"));
            GameHarness.Do("click Window_HeroIntro/Bg/BtnClose");
            // today's rank, pulled from the server (nobody ranked yet)
            GameHarness.Do("click Window_TowerZhaoGong/BtnRank");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TowerRankToday/Bg/TextNull") != null), GameHarness.Screen());
            Assert.Equal("今日排行榜", Text("Window_TowerRankToday/Bg/TextTitle"));
            GameHarness.Do("click Window_TowerRankToday/Bg/BtnClose");
            GameHarness.Do("drag " + Inven + "1/BtnFrame " + Slot + "1/BtnFrame");
            Assert.Equal("6级", Text(Slot + "1/BtnFrame/TextLevel"));
            GameHarness.Do("doubleclick " + Inven + "2/BtnFrame");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find(Slot + "2/BtnFrame/Frame") != null), GameHarness.Screen());
            GameHarness.Do("drag " + Inven + "3/BtnFrame " + Slot + "3/BtnFrame");
            Assert.Equal("小队准备完毕，是否开始招工？", Text("Window_MessageBox/Bg/TextContent"));
            GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
            // skipping (twice) closes the animation at once and opens the results once
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TowerZhaoGongAni/BtnSkip") != null), GameHarness.Screen());
            GameHarness.Do("click Window_TowerZhaoGongAni/BtnSkip");
            GameHarness.Do("click Window_TowerZhaoGongAni/BtnSkip");
            Assert.Null(GameHarness.Find("Window_TowerZhaoGongAni"));
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TowerGameFinish/Bg/BgDesc/Grid/Part_TowerStatis(Clone)/TextNum3") != null), GameHarness.Screen() + FrameLoop.LastException);
            Assert.Equal("120", Text("Window_TowerGameFinish/Bg/BgDesc/Grid/Part_TowerStatis(Clone)/TextNum3"));
            Assert.Equal("2", Text("Window_TowerGameFinish/Bg/BgDesc/Grid/Part_TowerStatis(Clone)/TextNum0"));
            Assert.Equal("建设进度：+4", Text("Window_TowerGameFinish/Bg/TextProgress"));
            GameHarness.Do("click Window_TowerGameFinish/Bg/BtnOk");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Tower/Panel_TowerInfo/BgInfo0") != null), GameHarness.Screen());
            GameHarness.Do("click Window_Tower/BtnBack");
            Assert.Null(GameHarness.Find("Window_Tower"));
        }
        finally
        {
            ClearTowerGameReplies();
        }
    }

    // J23 挖矿: today's game is 挖矿 (1); PullTowerGame brings the team (heroes 1..3, already on the slots)
    // and two pairs of pits. Each pair turns up and its tiles become clickable when the turn-up ends; one
    // tile of each pair is picked (a blue and a purple ore), and after the last pair turns down the picks
    // go to the server, whose answer opens the results with the client's score.
    [Fact]
    public void DaDiShuPlaysAPickPerPairAndSendsThePicks()
    {
        GameHarness.Server.SetReply((short)SymmetricEnum.TowerDaDiShuFinish, "@ i32:ExpAdd\ti32:SeasonPoint\n3\t0\n");
        try
        {
            OpenTodaysTowerGame(TowerGameEnum.DaDiShu, "@ i32[]:UsedHeroList\ti32[]:CurHeroList\tu8:PitNum\n\t1,2,3\t4\n@ u8:Seq\tu8:Pos\tu8:Type\ti16:Rand\n"
                + "0\t0\t1\t0\n0\t1\t0\t0\n1\t2\t2\t5000\n1\t3\t0\t0\n");
            const string Tile = "Window_TowerDaDiShu/Panel_TowerDaDiShu/RootItem/Part_ItemMining(Clone)#";
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find(Tile + "6/BtnTouch") != null), GameHarness.Screen());
            Assert.Equal("6级", Text("Window_TowerDaDiShu/RootHeroItem/Part_ItemTowerHero(Clone)#3/BtnFrame/TextLevel"));
            Assert.False(GameHarness.Find(Tile + "1/BtnTouch").GetComponent<Button>().enabled);
            GameHarness.Do("click Window_TowerDaDiShu/Panel_TowerDaDiShu/BtnStart");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find(Tile + "1/BtnTouch").GetComponent<Button>().enabled), GameHarness.Screen());
            Assert.False(GameHarness.Find(Tile + "3/BtnTouch").GetComponent<Button>().enabled);
            GameHarness.Do("click " + Tile + "1/BtnTouch");
            Assert.False(GameHarness.Find(Tile + "2/BtnTouch").GetComponent<Button>().enabled);
            Assert.Equal("1", Text("Window_TowerDaDiShu/Panel_TowerDaDiShu/TextNum0"));
            TowerDaDiShu data = PlayerPrefsBridge.Instance.TowerAccessor.DaDiShu;
            int score = data.DiShuList[0].GetScore(data.PromDic) + data.DiShuList[2].GetScore(data.PromDic);
            Assert.True(score > 0);
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find(Tile + "3/BtnTouch").GetComponent<Button>().enabled, 5f), GameHarness.Screen());
            GameHarness.Do("click " + Tile + "3/BtnTouch");
            Assert.Equal("1", Text("Window_TowerDaDiShu/Panel_TowerDaDiShu/TextNum1"));
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TowerGameFinish/Bg/BgDesc/Grid/Part_TowerStatis(Clone)/TextNum3") != null), GameHarness.Screen() + FrameLoop.LastException);
            Assert.Equal(score.ToString(), Text("Window_TowerGameFinish/Bg/BgDesc/Grid/Part_TowerStatis(Clone)/TextNum3"));
            Assert.Equal("1", Text("Window_TowerGameFinish/Bg/BgDesc/Grid/Part_TowerStatis(Clone)/TextNum0"));
            Assert.Equal("建设进度：+3", Text("Window_TowerGameFinish/Bg/TextProgress"));
            GameHarness.Do("click Window_TowerGameFinish/Bg/BtnOk");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Tower/Panel_TowerInfo/BgInfo0") != null), GameHarness.Screen());
            GameHarness.Do("click Window_Tower/BtnBack");
        }
        finally
        {
            ClearTowerGameReplies();
            GameHarness.Server.SetReply((short)SymmetricEnum.TowerDaDiShuFinish, null);
        }
    }

    // The state of a special training as the server would give it through SpTrainAccessor.ReadFrom (no
    // packet of this fragment carries it, and no request starts a training): the hero at inventory
    // position 1 trains on 新兵训练营, whose three members are unlocked (bits 1..3).
    static void GiveSpecialTraining(SpTrainAccessor.TrainSpStatusEnum status, int member, string challenged)
    {
        MemoryStream m = new MemoryStream(DataWriter.Write("@ u8:SpTrainNum\tu8:Status\tu8:WinNum\tu8:ReviveNum\ti32:CurHeroPos\ti32:SpTrainMap\ti32:Member\ti64:NextFreshTime\tutf:Challenged\tu8:MapNum\ti32:MapIdx\tutf:Unlocked\n"
            + "1\t" + (int)status + "\t0\t0\t1\t1327000001\t" + member + "\t2524608000000\t" + challenged + "\t1\t1327000001\t14\n", false));
        PlayerPrefsBridge.Instance.SpTrainAccessor.ReadFrom(new BinaryReader(m), true);
    }

    // J24: the special training opens when one rating has been passed: its lobby tip opens the start
    // page. With a training under way the same window opens its map: the first member is fought (the
    // challenge is answered with a battle record and the win count); after a lost fight (the state the
    // server gives) the challenge offers a revive, then the settlement, which shows the finish.
    [Fact]
    public void SpecialTrainingStartsFightsRevivesAndSettles()
    {
        GameHarness.LoginToLobby();
        // (the dungeon's end may have passed the rating already: then its tip is the queued one)
        GameConditionMgr.CheckModuleOpen(CModuleOpen.ConditionEnum.FinishDevelop, () => Panel_ModuleOpen.DevelopEnd = 1);
        ClickModuleOpenTip("新功能：集体训练");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_SpTrainStart/TextRemainNum") != null), GameHarness.Screen());
        Assert.Equal("今日剩余特训次数：" + GameConstUtils.train_sp_daily_max, Text("Window_SpTrainStart/TextRemainNum"));

        GameHarness.Server.SetReply((short)SymmetricEnum.RecruitHero, ThreeHeroes);
        GameHarness.Server.SetReply((short)SymmetricEnum.TrainSpEnterPVE, File.ReadAllText(Path.Combine(GameHarness.RepoRoot, "stubs", "Server", "replies", "sym_128.txt"))
            + "#frame 0 " + (int)SymmetricEnum.TrainSpEnterPVE + "\n@ i32:TrainSpWinNum\n1\n");
        GameHarness.Server.SetReply((short)SymmetricEnum.TrainSpEnd, "@ i32:TrainSpPoint\ti32:HeroPos\ti32:MapIdx\tu8:DropNum\n10\t1\t1327000001\t0\n");
        try
        {
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_RecruitHero(0, 0), true);
            Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.GetHeroByPosInInventory(1) != null), GameHarness.Screen());
            GiveSpecialTraining(SpTrainAccessor.TrainSpStatusEnum.CanChallege, 0, "0");
            UIRootMgr.Instance.OpenWindow<WindowBig_SpTrain>(WinName.WindowBig_SpTrain, CloseUIEvent.CloseAll).OpenWindow();
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_SpTrainMap/ChallengeInfo/TextEnemyName") != null), GameHarness.Screen());
            Assert.Equal("新兵训练营", Text("Window_SpTrainMap/TextTitleMap"));
            Assert.Equal("擂主：热身", Text("Window_SpTrainMap/ChallengeInfo/TextEnemyName"));
            Assert.True(GameHarness.Find("Window_SpTrainMap/RootHeros/Part_SpTrainHero(Clone)#1/BtnHero").GetComponent<Button>().enabled);
            Assert.False(GameHarness.Find("Window_SpTrainMap/RootHeros/Part_SpTrainHero(Clone)#2/BtnHero").GetComponent<Button>().enabled);

            GameHarness.Do("click Window_SpTrainMap/ChallengeInfo/TBtnChallenge");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Battle/EndRoot/EndTBtn") != null, 20f), GameHarness.Screen());
            Assert.Equal(1, PlayerPrefsBridge.Instance.AchieveAccessor.TrainSpWinNum);
            GameHarness.Do("click Window_Battle/EndRoot/EndTBtn");
            Assert.Null(GameHarness.Find("Window_MessageBox"));

            // Lost at the second member: the challenge offers a revive for the first price (10 diamonds).
            GiveSpecialTraining(SpTrainAccessor.TrainSpStatusEnum.Fail, 1328000001, "2");
            GameHarness.Do("click Window_SpTrainMap/ChallengeInfo/TBtnChallenge");
            Assert.Equal("战斗失败，是否花费10钻石重新挑战？", Text("Window_MessageBox/Bg/TextContent"));
            GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
            GameHarness.Do("wait 0.1");
            Assert.Null(GameHarness.Find("Window_MessageBox"));
            GameHarness.Do("click Window_SpTrainMap/ChallengeInfo/TBtnChallenge");
            Assert.Equal("立即结算", Text("Window_MessageBox/Bg/BtnCancel/TextBtn"));
            GameHarness.Do("click Window_MessageBox/Bg/BtnCancel");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_SpTrainFinish/Bg/TextAddSp") != null), GameHarness.Screen());
            Assert.Equal("获得训练点：10", Text("Window_SpTrainFinish/Bg/TextAddSp"));
            Assert.Equal("特训地点：新兵训练营", Text("Window_SpTrainFinish/Bg/TextTrainMap"));
            Assert.Equal("特训队员：甲", Text("Window_SpTrainFinish/Bg/TextTrainHero"));
            GameHarness.Do("click Window_SpTrainFinish/Bg/TBtnOk");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_SpTrainMap/BtnBack") != null), GameHarness.Screen());
            GameHarness.Do("click Window_SpTrainMap/BtnBack");
            Assert.Null(GameHarness.Find("Window_SpTrainMap"));
        }
        finally
        {
            GameHarness.Server.SetReply((short)SymmetricEnum.RecruitHero, null);
            GameHarness.Server.SetReply((short)SymmetricEnum.TrainSpEnterPVE, null);
            GameHarness.Server.SetReply((short)SymmetricEnum.TrainSpEnd, null);
            PlayerPrefsBridge.Instance.SpTrainAccessor.SpTrainMap = 0;
            LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        }
    }
}
