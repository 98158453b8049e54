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

    // J23 招工: today's game is 招工 (PullTowerInfo, after the day's refresh), its NPC groups come with
    // PullTowerGame; three heroes are put on the slots (drag, double-click, drag), the start is confirmed
    // and the server's score (sym_123) shows on the results window after the animation.
    [Fact]
    public void ZhaoGongPlaysAndShowsTheServersScore()
    {
        GameHarness.LoginToLobby();
        GameHarness.Server.SetReply(8, ThreeHeroes);
        GameHarness.Server.SetReply(114, System.IO.File.ReadAllText(System.IO.Path.Combine(GameHarness.RepoRoot, "stubs", "Server", "replies", "sym_114.txt")).Replace("\n0\t0\t0\t2\t1\t0\t0\n", "\n2\t0\t0\t2\t1\t0\t0\n"));
        GameHarness.Server.SetReply(115, "@ i32[]:UsedHeroList\tu8:NpcNum\n\t3\n@ u8:NpcIdx\ti32[]:BookCareers\n0\t1307000002\n1\t1307000003\n2\t1307000006\n");
        try
        {
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_RecruitHero(0, 0), true);
            Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.GetHeroByPosInInventory(3) != null), GameHarness.Screen());
            PlayerPrefsBridge.Instance.TowerAccessor.NextFreshTime = 0;
            OpenTowerFromTheLobbyTip();
            GameHarness.Do("click Window_Tower/Panel_TowerInfo/BtnDevelopTower");
            const string Inven = "Window_TowerZhaoGong/RootInventory/Panel_HeroInventory(Clone)/RootItem/Part_HeroInvenItem(Clone)#";
            const string Slot = "Window_TowerZhaoGong/RootHeroItem/Part_ItemTowerHeroCareer(Clone)#";
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find(Inven + "3/BtnFrame") != null), GameHarness.Screen());
            Assert.Equal("劳动阵容", Text("Window_TowerZhaoGong/TextTitleGroup"));
            GameHarness.Do("drag " + Inven + "1/BtnFrame " + Slot + "1/BtnFrame");
            Assert.Equal("6级", Text(Slot + "1/BtnFrame/TextLevel"));
            GameHarness.Do("doubleclick " + Inven + "2/BtnFrame");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find(Slot + "2/BtnFrame/Frame") != null), GameHarness.Screen());
            GameHarness.Do("drag " + Inven + "3/BtnFrame " + Slot + "3/BtnFrame");
            Assert.Equal("小队准备完毕，是否开始招工？", Text("Window_MessageBox/Bg/TextContent"));
            GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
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
            GameHarness.Server.SetReply(8, null);
            GameHarness.Server.SetReply(114, null);
            GameHarness.Server.SetReply(115, null);
            PlayerPrefsBridge.Instance.TowerAccessor.NextFreshTime = 0;
        }
    }

    // J24: the special training opens when one rating has been passed: its lobby tip opens the start
    // page. (No request of this client starts a special training or brings its map: see the report.)
    [Fact]
    public void SpecialTrainingOpensFromItsLobbyTip()
    {
        GameHarness.LoginToLobby();
        // (the dungeon's end may have passed the rating already: then its tip is the queued one)
        GameConditionMgr.CheckModuleOpen(CModuleOpen.ConditionEnum.FinishDevelop, () => Panel_ModuleOpen.DevelopEnd = 1);
        ClickModuleOpenTip("新功能：集体训练");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_SpTrainStart/TextRemainNum") != null), GameHarness.Screen());
        Assert.Equal("今日剩余特训次数：" + GameConstUtils.train_sp_daily_max, Text("Window_SpTrainStart/TextRemainNum"));
        Assert.NotNull(UIRootMgr.Instance.GetOpenWindow<WindowBig_SpTrain>(WinName.WindowBig_SpTrain));
        UIRootMgr.Instance.GetOpenWindow<WindowBig_SpTrain>(WinName.WindowBig_SpTrain).CloseWindow();
        LobbySceneMainUIMgr.Instance.TurnToMainLobby();
    }
}
