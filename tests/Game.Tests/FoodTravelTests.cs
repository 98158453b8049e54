using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J25 food, J26 travel: opened from the lobby by typed clicks, driven by the stand-in server's replies.
[Collection("Game")]
public class FoodTravelTests
{
    // The seed pull answers with five potato seeds and a potato on plot 0 of the dry land, sown long ago.
    const string PullSeeds = "#frame 1 8\n@ bool:IsAll\tu8:LootType\ti16:Count\ti32:Idx\ti32:Num\ntrue\t4\t1\t1701100001\t5\n"
        + "#frame 1 9\n@ u8:PlantType\tu8:Grids\tu8:Key\tu8:Pos\tu8:HarvestNum\ti32:SeedIdx\ti64:LastHarvestTime\tu8:Dels\n1\t1\t0\t0\t0\t1701100001\t0\t0\n"
        + "#frame 0 7\n";

    static string Text(string path)
    {
        return GameHarness.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void FarmHarvestsAndTheKitchenCooksTheFruit()
    {
        GameHarness.LoginToLobby();
        GameHarness.Server.SetReply((short)SymmetricEnum.PullInfo, PullSeeds);
        try
        {
            GameHarness.Do("click Panel_LobbyUI/LobbyScrollView/Content/BtnFarm");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_FoodPlant/AreaClick/Part_ItemFoodPlant0/BtnHarvest") != null), GameHarness.Screen());
            Assert.Equal("可收获", Text("Window_FoodPlant/AreaClick/Part_ItemFoodPlant0/Process/TextTime"));

            GameHarness.Do("click Window_FoodPlant/AreaClick/Part_ItemFoodPlant0/BtnHarvest");
            Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.GetFoodFruitNum(1701200001) == 3), GameHarness.Screen());
            Assert.True(GameHarness.StepUntil(() => Text("Window_FoodPlant/AreaClick/Part_ItemFoodPlant0/Process/TextNum") == "1/3"), GameHarness.Screen());
            GameHarness.Do("click Window_FoodPlant/BtnBack");

            GameHarness.Do("click Panel_LobbyUI/LobbyScrollView/Content/BtnFoodProduce");
            Assert.NotNull(UIRootMgr.Instance.GetOpenWindow<Window_FoodKitchen>(WinName.Window_FoodKitchen));
            GameHarness.Do("click Window_FoodKitchen/RootFruit/Part_ItemFruit(Clone)/BtnFrame");
            Assert.Equal("预计做出：烤土豆", Text("Window_FoodKitchen/TextRecipe"));
            GameHarness.Do("click Window_FoodKitchen/TBtnCook");
            // Three potatoes make up to three dishes: more than the batch minimum, so the count is asked.
            Assert.NotNull(UIRootMgr.Instance.GetOpenWindow<Window_BatchProduceFood>(WinName.Window_BatchProduceFood));
            GameHarness.Do("click Window_BatchProduceFood/BtnAddNum");
            Assert.Equal("2", Text("Window_BatchProduceFood/TextNum"));
            GameHarness.Do("click Window_BatchProduceFood/BtnProduce");
            Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_BatchProduceFood>(WinName.Window_BatchProduceFood) == null), GameHarness.Screen());
            Assert.Equal(2, PlayerPrefsBridge.Instance.GetFoodNum(1701000001));
            Assert.Equal("请放入食材", Text("Window_FoodKitchen/TextRecipe"));
            GameHarness.Do("click Window_FoodKitchen/BtnClose");

            // The food book (nothing in the lobby opens WindowBig_FoodProduce): its second tab, then a dish's recipes.
            UIRootMgr.Instance.OpenWindow<WindowBig_FoodProduce>(WinName.WindowBig_FoodProduce).OpenWindow();
            GameHarness.Do("click WindowBig_FoodProduce/BtnTitle1");
            Assert.Equal("烤土豆", Text("Window_FoodBook/ScrollView/Content/Part_ItemFoodBook(Clone)/TextName"));
            GameHarness.Do("click Window_FoodBook/ScrollView/Content/Part_ItemFoodBook(Clone)/BtnDetial");
            Assert.Equal("土豆", Text("Window_BookFoodDetial/Bg/Grid/Part_ItemFoodRecipe(Clone)/TextName"));
            GameHarness.Do("click Window_BookFoodDetial/Bg/BtnOk");
            GameHarness.Do("click WindowBig_FoodProduce/BtnBack");
        }
        finally
        {
            GameHarness.Server.SetReply((short)SymmetricEnum.PullInfo, null);
        }
    }

    // A potato seed dragged from the bag onto the empty plot 1 asks where to sow; on yes the server's reply sows it there.
    [Fact]
    public void ASeedDraggedOntoAPlotIsSown()
    {
        GameHarness.LoginToLobby();
        GameHarness.Server.SetReply((short)SymmetricEnum.PullInfo, PullSeeds);
        try
        {
            GameHarness.Do("click Panel_LobbyUI/LobbyScrollView/Content/BtnFarm");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_FoodPlant/RootItem/Part_InvenItem(Clone)/BtnFrame") != null), GameHarness.Screen());
            Assert.Null(GameHarness.Find("Window_FoodPlant/AreaClick/Part_ItemFoodPlant1/Process"));
            GameHarness.Do("drag Window_FoodPlant/RootItem/Part_InvenItem(Clone)/BtnFrame Window_FoodPlant/AreaClick/Part_ItemFoodPlant1");
            Assert.Equal("是否播种到2号位", Text("Window_MessageBox/Bg/TextContent"));
            GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_FoodPlant/AreaClick/Part_ItemFoodPlant1/Process/TextNum") != null), GameHarness.Screen());
            Assert.Equal("0/3", Text("Window_FoodPlant/AreaClick/Part_ItemFoodPlant1/Process/TextNum"));
            Assert.Equal(4, PlayerPrefsBridge.Instance.GetFoodSeedInfoByIdx(1701100001).CurNum);
            GameHarness.Do("click Window_FoodPlant/BtnBack");
        }
        finally
        {
            GameHarness.Server.SetReply((short)SymmetricEnum.PullInfo, null);
        }
    }

    // Lobby → 新生院 (a hero recruited as the hero tests do) → 游历 → 王都近郊: the travel starts, its first
    // event card finishes it; the prestige quest under way there (清剿山贼) has its dialog and battle, then
    // the finish window shows the travel's rewards.
    [Fact]
    public void TravelRunsItsEventAndShowsTheRewards()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click Panel_LobbyUI/LobbyScrollView/Content/BtnDevelop");
        if (PlayerPrefsBridge.Instance.DevelopAccessor.DevelopHeroList.Count == 0)
        {
            GameHarness.Do("click Window_HeroDevelop/BtnDevelopFinish");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_HeroDevelopFinish/Bg/BtnOk") != null), GameHarness.Screen());
            GameHarness.Do("click Window_HeroDevelopFinish/Bg/BtnOk");
            GameHarness.Do("click Window_ChooseRecruitMap/RootCard/Card0/BtnPanel");
            GameHarness.Do("click Window_RecruitHero/Bg/BtnRecruit");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_HeroInfo/TextHeroName") != null), GameHarness.Screen());
        }
        // a prestige quest under way there, as SnapshotPrestigeQuest brings it (the player's own quests come back at the end)
        PrestigeQuestProgress quests = PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest;
        PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest = new PrestigeQuestProgress { CurQuest = 1807000001 };
        GameHarness.Do("click Window_HeroDevelop/BtnTravel");
        Assert.Equal("商会声望达到老主顾解锁", Text(TravelItem("矮人矿山") + "/Lock/TextLock").Trim());
        // the chosen event's result here brings a potato as well (the reply of sym_26 with an extra drop)
        string replies = System.IO.Path.Combine(GameHarness.RepoRoot, "stubs", "Server", "replies");
        GameHarness.Server.SetReply((short)SymmetricEnum.TravelSelect, System.IO.File.ReadAllText(System.IO.Path.Combine(replies, "sym_26.txt"))
            .Replace("\t1\t0\t0", "\t1\t0\t1\n@ u8:Type\ti32:Idx\ti32:Amount\n3\t1701000001\t1"));
        GameHarness.Do("click " + TravelItem("王都近郊") + "/BtnEnter");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TravelMap/TravelEventRoot/BtnContinue") != null), GameHarness.Screen());
        Assert.Equal("6级", Text("Window_TravelMap/HeroListRoot/HeroPos0/TextLevel"));

        GameHarness.Do("click Window_TravelMap/TravelEventRoot/BtnReward");
        Assert.Equal("土豆", Text("Window_TravelRewards/Bg/TextName"));
        GameHarness.Do("click Window_TravelRewards/Bg/BtnOk");
        Assert.Null(GameHarness.Find("Window_TravelRewards"));
        GameHarness.Do("click Window_TravelMap/TravelEventRoot/BtnContinue");
        Assert.Equal("遭遇强盗", Text("Window_TravelMap/TravelEventRoot/EventCard/RootCard/EventCard0/BtnPanel/TextName"));
        GameHarness.Do("click Window_TravelMap/TravelEventRoot/EventCard/RootCard/EventCard0/BtnPanel");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TravelEventFinish/Bg/BtnOk") != null), GameHarness.Screen());
        // A random event on the way: helping the child finishes it.
        Assert.Equal("路边有个孩子在哭泣", Text("Window_RandomEvent/Bg/TextDesc"));
        GameHarness.Do("click Window_RandomEvent/Bg/BtnYes");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_RandomEventResult/TextSort") != null), GameHarness.Screen());
        Assert.Equal("NO.1 迷路的孩子", Text("Window_RandomEventResult/TextSort"));
        GameHarness.Do("click Window_RandomEventResult/BtnMask");
        Assert.Null(GameHarness.Find("Window_RandomEvent"));
        Assert.Equal("　　委托人对你们的表现很满意", Text("Window_TravelEventFinish/Bg/TextDesc"));
        Assert.NotNull(GameHarness.Find("Window_TravelEventFinish/Bg/RootItem/Part_ItemGoodsDrop(Clone)"));
        GameHarness.Do("click Window_TravelEventFinish/Bg/BtnOk");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_QuestDialog/BtnMask") != null), GameHarness.Screen());
        Assert.Equal("奉命前来剿灭你们！", Text("Window_QuestDialog/TextTitle"));
        GameHarness.Do("click Window_QuestDialog/BtnMask");
        Assert.Equal("山贼", Text("Window_QuestDialog/TextHeroName"));
        GameHarness.Do("click Window_QuestDialog/BtnMask");
        Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest.CurQuest == 0), GameHarness.Screen());
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TravelFinish/Bg/RootItem/Part_ItemGoodsDrop(Clone)") != null), GameHarness.Screen());
        Assert.Equal("王都近郊", Text("Window_TravelFinish/Bg/TextName"));
        GameHarness.Do("click Window_TravelFinish/Bg/BtnOk");
        GameHarness.StepUntil(() => GameHarness.Find("Window_TravelFinish") == null, 1);

        // 迷雾森林 opens at kingdom prestige 2, which the honor room pulls (sym_92). The server starts it (sym_24 for
        // that place) and answers the chosen card with a fight (强盗拦路): the battle of sym_16 plays, leaving it
        // finishes the travel.
        GameHarness.Do("click Window_TravelList/BtnBack");
        GameHarness.Do("click Panel_LobbyUI/LobbyScrollView/Content/BtnBookHero");
        Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.PrestigeAccessor.IsInit), GameHarness.Screen());
        GameHarness.Do("click WindowBig_Honor/BtnBack");
        GameHarness.Server.SetReply((short)SymmetricEnum.TravelStart, System.IO.File.ReadAllText(System.IO.Path.Combine(replies, "sym_24.txt")).Replace("1801000001", "1801000002"));
        GameHarness.Server.SetReply((short)SymmetricEnum.TravelSelect, System.IO.File.ReadAllText(System.IO.Path.Combine(replies, "sym_16.txt"))
            + "#frame 0 26\n@ u8:State\tbool:IsBattle\ti32:SmallEventId\tu8:DropsAll\tu8:Type\ti32:Idx\ti32:Amount\tu8:Heroes\ti32:Pos\tu8:DropsAdd\n2\ttrue\t1804000002\t1\t3\t1701000001\t1\t1\t0\t0\n");
        try
        {
            GameHarness.Do("click Panel_LobbyUI/LobbyScrollView/Content/BtnDevelop");
            GameHarness.Do("click Window_HeroDevelop/BtnTravel");
            GameHarness.Do("click " + TravelItem("迷雾森林") + "/BtnEnter");
            // the map window keeps its cards turned up from the last travel
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TravelMap/TravelEventRoot/EventCard/RootCard/EventCard0/BtnPanel") != null), GameHarness.Screen());
            Assert.Equal("迷雾森林", Text("Window_TravelMap/BtnTitle/Enable/TextEnable"));
            GameHarness.Do("click Window_TravelMap/TravelEventRoot/EventCard/RootCard/EventCard0/BtnPanel");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Battle/EndRoot/EndTBtn") != null, 20f), GameHarness.Screen());
            GameHarness.Do("click Window_Battle/EndRoot/EndTBtn");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TravelEventFinish/Bg/BtnOk") != null), GameHarness.Screen());
            // this result brings nothing: the last result's potato is not shown again
            Assert.Null(GameHarness.Find("Window_TravelEventFinish/Bg/RootItem/Part_ItemGoodsDrop(Clone)"));
            GameHarness.Do("click Window_TravelEventFinish/Bg/BtnOk");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TravelFinish/Bg/TextName") != null), GameHarness.Screen() + FrameLoop.LastException);
            Assert.Equal("迷雾森林", Text("Window_TravelFinish/Bg/TextName"));
            GameHarness.Do("click Window_TravelFinish/Bg/BtnOk");
        }
        finally
        {
            GameHarness.Server.SetReply((short)SymmetricEnum.TravelStart, null);
            GameHarness.Server.SetReply((short)SymmetricEnum.TravelSelect, null);
        }
        PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest = quests;
    }

    // The travel list's entry of that name (its order follows the prestige levels that other tests may have raised).
    static string TravelItem(string name)
    {
        string item = "Window_TravelList/ScrollView/Scroller/Content/Part_ItemTravel(Clone)#";
        for (int n = 1; GameHarness.Find(item + n) != null; n++)
        {
            if (Text(item + n + "/TextName") == name) return item + n;
        }
        Assert.Fail(GameHarness.Screen());
        return null;
    }
}
