using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Heroes, from the lobby's training (新生院) button: recruit (J10), hero info and rename (J11),
// train and passive study (J12), career transfer (J13). Each test recruits the hero it uses (stand-in reply sym_8).
[Collection("Game")]
public class HeroTests
{
    /// <summary>
    /// Lobby button that opens the training screen; RecruitFromLobby clicks it first.
    /// </summary>
    const string Develop = "Panel_LobbyUI/LobbyScrollView/Content/BtnDevelop";

    /// <summary>
    /// Failure message for the assertions: the printed screen followed by the frame loop's last
    /// recorded exception, so a failed wait shows both what was on screen and what threw.
    /// </summary>
    static string Why()
    {
        return GameHarness.Screen() + FrameLoop.LastException;
    }

    /// <summary>
    /// Reads the Text of the object at a path with no wait, so callers first step until objects
    /// that come from a server reply exist.
    /// </summary>
    static string TextOf(string path)
    {
        return GameHarness.Find(path).GetComponent<Text>().text;
    }

    // Lobby → 新生院 → 培养完成 → 选择地图 → 招募: the server's reply brings the hero, and the training
    // screen shows it with its info.
    static void RecruitFromLobby()
    {
        // After the first test the lobby already exists and this returns at once, so later tests
        // recruit further heroes into the same logged-in account.
        GameHarness.LoginToLobby();
        GameHarness.Do("click " + Develop);
        // The training screen opens over frames, so the test steps until its finish button exists
        // before clicking it.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_HeroDevelop/BtnDevelopFinish") != null), Why());
        GameHarness.Do("click Window_HeroDevelop/BtnDevelopFinish");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_HeroDevelopFinish/Bg/BtnOk") != null), Why());
        // These clicks chain without waits: each Do runs one frame after its command, and the next
        // window is expected to be open by then.
        GameHarness.Do("click Window_HeroDevelopFinish/Bg/BtnOk");
        GameHarness.Do("click Window_ChooseRecruitMap/RootCard/Card0/BtnPanel");
        GameHarness.Do("click Window_RecruitHero/Bg/BtnRecruit");
        // Recruiting waits for the server's reply; the hero info name text is there only once the
        // hero has arrived.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_HeroInfo/TextHeroName") != null), Why());
    }

    static void BackToLobby()
    {
        GameHarness.Do("click Window_HeroDevelop/BtnBack");
        // The training screen must be gone right after the back click, which keeps the lobby as
        // the next test's starting point.
        Assert.Null(GameHarness.Find("Window_HeroDevelop"));
    }

    [Fact]
    public void J10_RecruitAHeroFromTheChosenMap()
    {
        RecruitFromLobby();
        Assert.Null(GameHarness.Find("Window_RecruitHero"));
        Assert.Equal("亚瑟", TextOf("Window_HeroInfo/TextHeroName"));
        // The level is searched in the whole screen dump that Why returns rather than in one text
        // object.
        Assert.Contains("等级 6级", Why());
        BackToLobby();
    }

    [Fact]
    public void J11_HeroInfoShowsTheHeroAndRenamesIt()
    {
        RecruitFromLobby();
        Assert.Equal("种族：人类", TextOf("Window_HeroInfo/RootPanel/Panel_HeroBaseInfo(Clone)/TextSpecies"));
        Assert.Equal("当前职业：无", TextOf("Window_HeroInfo/RootPanel/Panel_HeroBaseInfo(Clone)/TextCareer"));
        // Opens the spell tab, then the first innate spell's button, whose info window names it.
        GameHarness.Do("click Window_HeroInfo/BtnSpell");
        GameHarness.Do("click Window_HeroInfo/RootPanel/Panel_HeroSpellInfo(Clone)/RootOrigin/Part_ItemSpell(Clone)/BtnSpell");
        Assert.Equal("普通攻击", TextOf("Window_SpellInfo/Bg/TextName"));
        GameHarness.Do("click Window_SpellInfo/Bg/BtnClose");
        GameHarness.Do("click Window_HeroInfo/BtnProm");
        Assert.NotEqual("", TextOf("Window_HeroInfo/RootPanel/Panel_HeroPromInfo(Clone)/TextStr"));
        // an Hp bonus (PromFakeMap, in hundredths) adds to the Hp that the level gives
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(0);
        // The dictionary is replaced rather than edited, so the first read has no bonus; then 500
        // hundredths adds exactly 5 Hp.
        hero.PromFakeMap = new Dictionary<SpellAttributeEnum, int>();
        int hp = (int)hero.GetHeroWithPropertie().Hp;
        hero.PromFakeMap = new Dictionary<SpellAttributeEnum, int> { { SpellAttributeEnum.Hp, 500 } };
        Assert.Equal(hp + 5, (int)hero.GetHeroWithPropertie().Hp);
        GameHarness.Do("click Window_HeroInfo/BtnChangeName");
        GameHarness.Do("type Window_ChangeName/Bg/NameInput 兰斯洛特");
        GameHarness.Do("click Window_ChangeName/Bg/BtnOk");
        // The rename goes to the server; the change-name window closing is the sign that the reply
        // came back.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_ChangeName") == null), Why());
        Assert.Equal("兰斯洛特", TextOf("Window_HeroInfo/TextHeroName"));
        Assert.Equal("改名成功", TextOf("Window_MessageBox/Bg/TextContent"));
        // The success message box is dismissed before the training screen is left.
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        BackToLobby();
    }

    [Fact]
    public void J12_TrainTheHeroSpendsATrainingPointAndLevelsTheTraining()
    {
        RecruitFromLobby();
        GameHarness.Do("click Window_HeroInfo/BtnTrain");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Train/Bg/RootTrain/Part_ItemTrain(Clone)/TBtnTrain") != null), Why());
        // Training points go from 5 to 4 after one training, read from the same text.
        Assert.Equal("训练点：5", TextOf("Window_Train/Bg/TextTrainNum"));
        GameHarness.Do("click Window_Train/Bg/RootTrain/Part_ItemTrain(Clone)/TBtnTrain");
        // The result text changes only when the server's training reply is handled, so it serves
        // as the wait.
        Assert.True(GameHarness.StepUntil(() => TextOf("Window_Train/Bg/TextResult") == "训练完成，属性变化："), Why());
        Assert.Equal("训练点：4", TextOf("Window_Train/Bg/TextTrainNum"));
        Assert.Equal("2级", TextOf("Window_LevelUp/Bg/TextLevel1"));
        // The trailing space is part of the expected text; the match is exact.
        Assert.Equal("看书 ", TextOf("Window_LevelUp/Bg/TextUnlockTrain"));
        // The level-up window is closed before the training window, in the order they were opened.
        GameHarness.Do("click Window_LevelUp/Bg/BtnOk");
        GameHarness.Do("click Window_Train/Bg/BtnClose");
        BackToLobby();
    }

    [Fact]
    public void J13_TransferTheHeroToItsFirstCareer()
    {
        RecruitFromLobby();
        GameHarness.Do("click Window_HeroInfo/BtnTransfer");
        string option = "Window_CareerTransfer/Bg/ContentChoose/RootOption/Part_ItemCareerOption(Clone)";
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find(option) != null), Why());
        Assert.Contains("事件：试炼之路", TextOf("Window_CareerTransfer/Bg/TextScrollView/TextContent"));
        GameHarness.Do("click " + option);
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TransferFinish/Name/TextName") != null), Why());
        Assert.Equal("骑士", TextOf("Window_TransferFinish/Name/TextName"));
        // The finish mask's Button starts out disabled, so the test waits until it is enabled
        // before clicking it.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TransferFinish/BtnMask").GetComponent<Button>().enabled), Why());
        GameHarness.Do("click Window_TransferFinish/BtnMask");
        // Dismissing the finish mask also closes the career-transfer window.
        Assert.Null(GameHarness.Find("Window_CareerTransfer"));
        // the transfer snapshot's achievement count is taken (it needs the Transfer achievement row)
        Assert.Equal(1, PlayerPrefsBridge.Instance.AchieveAccessor.Transfer);
        Assert.NotNull(GameHarness.Find("Window_HeroInfo/BtnFeed"));
        BackToLobby();
    }

    // J12: feeding. The game allows it only to a hero that has its career and is below the team's level:
    // the transfer (as J13) is answered here also with the develop snapshot raising the team level to 10
    // and a food snapshot bringing one 烤土豆; the feed reply (sym_10) levels the hero to 7.
    [Fact]
    public void J12_FeedTheTransferredHeroAFood()
    {
        RecruitFromLobby();
        string transfer = System.IO.File.ReadAllText(System.IO.Path.Combine(GameHarness.RepoRoot, "stubs", "Server", "replies", "sym_12.txt"));
        GameHarness.Server.SetReply((short)SymmetricEnum.CareerTransferSelect,
            "#frame 1 12\n@ u8:MaxTeamLevel\tu8:HistoryTeamLv\ti32:TravelStamina\ti64:TravelLastStaminaTime\ti16[]:DevelopHeroList\tu8:Conditions\n10\t10\t100\t{Now}\t0\t0\n"
            + "#frame 1 8\n@ bool:IsAll\tu8:LootType\ti16:Count\ti32:GoodsIdx\ti32:Num\n0\t3\t1\t1701000001\t1\n" + transfer);
        // The finally block puts the default reply back even when an assertion fails, so later
        // tests get the stock transfer answer.
        try
        {
            GameHarness.Do("click Window_HeroInfo/BtnTransfer");
            string option = "Window_CareerTransfer/Bg/ContentChoose/RootOption/Part_ItemCareerOption(Clone)";
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find(option) != null), Why());
            GameHarness.Do("click " + option);
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_TransferFinish/BtnMask") != null
                && GameHarness.Find("Window_TransferFinish/BtnMask").GetComponent<Button>().enabled), Why());
            GameHarness.Do("click Window_TransferFinish/BtnMask");
            GameHarness.Do("click Window_HeroInfo/BtnFeed");
            Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_FeedHero/Bg/FoodInfo/BtnFeed") != null), Why());
            Assert.Equal("烤土豆", TextOf("Window_FeedHero/Bg/FoodInfo/TextName"));
            // Level 6 is the recruited hero's level before feeding.
            Assert.Equal("6", TextOf("Window_FeedHero/Bg/TextLevel"));
            GameHarness.Do("click Window_FeedHero/Bg/FoodInfo/BtnFeed");
            // The level-up tip appears somewhere on screen, so the whole dump is searched until it
            // shows.
            Assert.True(GameHarness.StepUntil(() => GameHarness.Screen().Contains("的等级提升至7级")), Why());
            Assert.Equal("7", TextOf("Window_FeedHero/Bg/TextLevel"));
            Assert.Equal(1, PlayerPrefsBridge.Instance.AchieveAccessor.Feed);
            Assert.Equal("食物可通过厨房制作获得", TextOf("Window_FeedHero/Bg/TextTips"));
            GameHarness.Do("click Window_FeedHero/Bg/BtnClose");
            Assert.Null(GameHarness.Find("Window_FeedHero"));
            BackToLobby();
        }
        finally
        {
            // Passing null clears the override.
            GameHarness.Server.SetReply((short)SymmetricEnum.CareerTransferSelect, null);
        }
    }

    // J12: a hero's first passive spell is learnt for potential after the player confirms the cost.
    [Fact]
    public void J12_StudyTheFirstPassiveSpellForPotential()
    {
        RecruitFromLobby();
        GameHarness.Do("click Window_HeroInfo/BtnSpell");
        string slot = "Window_HeroInfo/RootPanel/Panel_HeroSpellInfo(Clone)/RootPassive/Part_ItemSpell(Clone)";
        // The first passive slot shows a learn button until the spell is studied.
        GameHarness.Do("click " + slot + "/BtnLearn");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_MessageBox/Bg/TextContent") != null), Why());
        Assert.Equal("当前拥有100玉石,是否花费10玉石领悟被动技能?", TextOf("Window_MessageBox/Bg/TextContent"));
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        // After the confirm, the slot's learn button gives way to a spell button once the server
        // answers.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find(slot + "/BtnSpell") != null), Why());
        // The hero at inventory position 0 must hold exactly this one spell book.
        Assert.Equal(new[] { 1104000003 }, PlayerPrefsBridge.Instance.GetHeroByPosInInventory(0).SpellBooks.ToArray());
        BackToLobby();
    }
}
