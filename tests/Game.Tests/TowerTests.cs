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

    // The tower opens when the dungeon map 1901000001 has been reached: the lobby shows its tip.
    static void OpenTowerFromTheLobbyTip()
    {
        GameHarness.LoginToLobby();
        GameConditionMgr.CheckModuleOpen(CModuleOpen.ConditionEnum.DungeonMap, () => Panel_ModuleOpen.CurGuideMapIdx = 1901000001);
        ClickModuleOpenTip("新功能：爬塔");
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
