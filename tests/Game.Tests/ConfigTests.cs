/*
 * Checks the config table pipeline. DataWriter turns a text table (an "@" header of type:Name
 * columns, then tab-separated rows) into bytes, ConfigHelper.Init loads those bytes under the MD5
 * of the table name, and each table's Fetcher answers lookups. One test loads small hand-written
 * tables to pin down the lookup rules. The other compares every shipped binary with its
 * regenerated source, loads it whole and probes each fetcher once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

// ConfigHelper is one instance for the whole run: these tests reload tables, so they run alone
// and leave the shipped tables loaded.
[CollectionDefinition("ConfigTables", DisableParallelization = true)]
public class ConfigTablesCollection { }

/// <summary>
/// Joining this collection keeps these tests from running while others read ConfigHelper.
/// </summary>
[Collection("ConfigTables")]
public class ConfigTests
{
    static string GameDataDir
    {
        // Built from AssetsRoot, so it depends on LoadShipped having set the root first.
        get { return Path.Combine(AssetsLoader.AssetsRoot, "Bundles", AssetsLoader.GetBundleName(BundleType.GameDataBundle)); }
    }

    static void LoadShipped()
    {
        // Walks up from the test binary's folder to the first ancestor that contains
        // Assets/Bundles. If none is found, AssetsRoot keeps its previous value.
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Bundles")))
            {
                AssetsLoader.AssetsRoot = Path.Combine(d.FullName, "Assets");
                break;
            }
        }
        AssetsLoader.LoadGameData();
    }

    static void Load(string table, string source)
    {
        // Encodes the text table with DataWriter, then loads the result as bytes.
        Load(table, DataWriter.Write(source, true));
    }

    static void Load(string table, byte[] bytes)
    {
        BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
        // Tables are registered under the MD5 of their name, the same key that names the shipped
        // .bytes files.
        ConfigHelper.Instance.Init(TUtils.MDEncode(table), reader);
        // Checks that Init consumed every byte, so a column the reader skips or over-reads fails
        // here.
        Assert.Equal(bytes.Length, reader.BaseStream.Position);
    }

    [Fact]
    public void WrittenTableAnswersByIdxNameAndCompositeKeyFirstRowWinsAndEmptyAnswersNothing()
    {
        try
        {
            Load("Guess", "@ i32:Idx utf:Name\n7\t冠军竞猜\n8\t晋级竞猜");
            Assert.Equal("晋级竞猜", CGuess.Fetcher.GetCGuessNoCopy(8).Name);
            // An Idx that is absent answers null rather than throwing.
            Assert.Null(CGuess.Fetcher.GetCGuessNoCopy(9));

            Load("SpellAction", "@ i32:Idx utf:Name u8:Aim u8:Action u8:Curve f32:Delay f32:Time f32:PlayEffectTime utf:Desc utf:ActionMisc\n"
                + "1\thit\t1\t2\t0\t0\t0.25\t0\t抖动\t3|4\n2\thit\t1\t0\t0\t0\t9\t0\t重名\t");
            // Both rows are named "hit". The name lookup returns the first row, whose Time is
            // 0.25, not 9.
            SpellAction act = SpellAction.SpellActionFetcher.GetSpellActionByNoCopy("hit");
            Assert.Equal(0.25f, act.Time);
            // A utf column keeps "3|4" as one raw string and does not split it.
            Assert.Equal("3|4", act.ActionMisc);

            Load("CareerLevel", "@ i32:Idx utf:Name u8:Level u8:Type i32[]:AtkSpellPool\n"
                + "1\t法师一阶\t1\t2\t11,12\n2\t战士二阶\t2\t1\t13\n3\t重复\t1\t2\t99");
            // The key is passed as (Type, Level). (2, 1) finds row 1 (Level 1, Type 2). Row 3
            // repeats that key, but row 1's pool 11,12 wins.
            Assert.Equal(new List<int> { 11, 12 }, CCareerLevel.Fetcher.GetCareerLevelNoCopy(2, 1).AtkSpellPool);
            // (1, 2) finds row 2 (Level 2, Type 1), whose pool is 13.
            Assert.Equal(new List<int> { 13 }, CCareerLevel.Fetcher.GetCareerLevelNoCopy(1, 2).AtkSpellPool);

            Load("Guess", "@ i32:Idx utf:Name\n");
            // Reloading Guess with a header and no rows replaces the earlier rows instead of
            // merging with them, so idx 8 is gone.
            Assert.Null(CGuess.Fetcher.GetCGuessNoCopy(8));
        }
        finally
        {
            // Runs even when an assert fails, so the later tests see the shipped tables and not
            // the hand-written ones.
            LoadShipped();
        }
    }

    [Fact]
    public void ShippedTablesMatchTheirSourcesLoadWholeAndEveryFetcherAnswers()
    {
        LoadShipped();
        string[] sources = Directory.GetFiles(GameDataDir, "*.txt");
        // Pins the number of shipped text tables at 72, so an added or lost table fails here.
        Assert.Equal(72, sources.Length);
        foreach (string source in sources)
        {
            string table = Path.GetFileNameWithoutExtension(source);
            byte[] binary = File.ReadAllBytes(Path.Combine(GameDataDir, TUtils.MDEncode(table) + ".bytes"));
            // Each binary must equal, byte for byte, what DataWriter makes from its text source,
            // which shows that the shipped bytes match their sources.
            Assert.Equal(DataWriter.Write(File.ReadAllText(source, Encoding.UTF8), true), binary);
            Load(table, binary);
        }

        // One lookup per fetcher, using ids and keys the shipped tables are expected to hold.
        object[] rows =
        {
            CHero.Fetcher.GetCHeroNoCopy(GameConstUtils.id_monster_default),
            CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(GameConstUtils.max_level),
            CItem.Fetcher.GetCItemByNoCopy(GameConstUtils.id_recruit_item),
            CItem.Fetcher.GetRecruitItemBySpeiceNoCopy(2),
            CPVEDialogue.Fetcher.GetCPVEDialogueByTypeNoCopyRandom(PVELoggerType.DmgCommon, 1),
            CDialog.Fetcher.GetCDialogByNoCopy(1903000002),
            CLobbyDialogue.Fetcher.GetCLobbyDialogueByNoCopy("desc_travel_rule"),
            CMindTreeMap.Fetcher.GetCMindTreeMapNoCopy(CMapData.Fetcher.GetCMapDataNoCopy(1901000001).MapID),
            CLoot.Fetcher.GetCLootByNoCopy(GameConstUtils.id_first_charge_reward),
            CErrorStatus.Fetcher.GetCErrorStatusByNoCopy(930020005),
            CGameConst.Fetcher.GetGameConstNoCopy("name_npc"),
            CRecharge.RechargeFetcher.GetMonthRechargeByNoCopy(),
            CCareerEvent.Fetcher.GetCCareerEventByNoCopy(1302000001),
            CCareerLevel.Fetcher.GetCareerLevelNoCopy(1, 1),
            CCareerResult.Fetcher.GetCCareerResultByNoCopy(1303000001),
            CCareer.Fetcher.GetCCareerByNoCopy(1301000001),
            CGuideStep.Fetcher.GetGuideStepNoCopy((int)GuideStepNum._1),
            SpellAction.SpellActionFetcher.GetSpellActionByNoCopy("normalAtkAct"),
            SpellEffect.SpellEffectFetcher.GetSpellEffectByNoCopy("normalAtkEf"),
            CSpecies.Fetcher.GetCSpeciesByNoCopy(1),
            CFood.Fetcher.GetCFoodByNoCopy(1701000001),
            CTeamLevelUp.Fetcher.GetCTeamLevelUpByNoCopy(1),
            CHeroPrefix.Fetcher.GetCHeroPrefixByNoCopy(0),
            CSpell.Fetcher.GetCSpellNoCopy(GameConstUtils.id_normal_attack_spell),
            CSubSpell.Fetcher.GetSubSpellNoCopy(GameConstUtils.id_dizzy_spell),
            CBattleSetting.Fetcher.GetCBattleSettingNoCopy(GameConstUtils.id_grade_race_battle_setting),
            CHeroWrap.Fetcher.GetCHeroWrapNoCopy(1205000001),
            CWeather.Fetcher.GetCWeatherNoCopy(1606000001),
            CFoodKitchen.Fetcher.GetCFoodKitchenNoCopy(1),
            CFoodPot.Fetcher.GetCFoodPotNoCopy(1703100001),
            CFoodFruit.Fetcher.GetCFoodFruitNoCopy(1701200001),
            CFoodSeed.Fetcher.GetCFoodSeedNoCopy(1701100001),
            CFoodPlantLevel.Fetcher.GetCFoodPlantLevelNoCopy(CFoodSeed.PlantEnum.ShiDi, 1),
            CTravel.Fetcher.GetCTravelNoCopy(1801000001),
            CTravelEvent.Fetcher.GetCTravelEventNoCopy(1802000001),
            CTravelSmallEvent.Fetcher.GetCTravelSmallEventNoCopy(1804000002),
            CBookCareer.Fetcher.GetCBookCareerBySpeciesNoCopy(3),
            CCupRace.Fetcher.GetCCupRaceBySortNoCopy(1),
            CServerSetting.Fetcher.GetCServerSettingNoCopy(1),
            CMail.Fetcher.GetCMailNoCopy(2105000001),
            CDoubleRace.Fetcher.GetCDoubleRaceBySortNoCopy(1),
            CDevelopRace.Fetcher.GetCDevelopRaceNoCopy(1323000001),
            CSpellBook.Fetcher.GetCSpellBookNoCopy(1104000001),
            CBookEvent.Fetcher.GetCBookEventBySortNoCopy(1),
            CTrain.Fetcher.GetCTrainNoCopy(CTrain.TrainEnum.HouseWork, 1),
            CWork.Fetcher.GetCWorkNoCopy(1208000001),
            CWorkGroup.Fetcher.GetCWorkGroupNoCopy(1209000001),
            CExpedition.Fetcher.GetCExpeditionNoCopy(GameConstUtils.id_expedition),
            CPrestigeQuest.Fetcher.GetCPrestigeQuestNoCopy(1807000001),
            CPrestige.Fetcher.GetCPrestigeNoCopy(1, 1),
            CAttSpell.Fetcher.GetCAttSpellNoCopy(1103000001),
            CCommodity.Fetcher.GetCCommodityNoCopy(2102000001),
            CGuess.Fetcher.GetCGuessNoCopy(1324000001),
            CMedal.Fetcher.GetCMedalNoCopy(0),
            CAchievement.Fetcher.GetCAchievementNoCopy(CAchievement.ConEnum.FoodPlant, 0),
            CAchieveReward.Fetcher.GetLastAchieveRewardNoCopy(150),
            CRaceHistory.Fetcher.GetCRaceHistoryNoCopy(GameConstUtils.id_race_history_champion_race),
            CRecruitMap.Fetcher.GetCRecruitMapNoCopy(1206000001),
            CDecorate.Fetcher.GetDecorateNoCopyBySort(1),
            CFoodRecipe.Fetcher.GetFoodRecipeNoCopy(new int[GameConstUtils.max_food_cook_color]),
            CCareerBless.Fetcher.GetCCareerBlessNoCopy(1304000001),
            CCareerPassLevel.Fetcher.GetCCareerPassLevelNoCopy(3),
            CEncyclopedias.Fetcher.GetCEncyclopediasNoCopy(CEncyclopedias.FuncEnum.Travel),
            CMapEvent.Fetcher.GetCMapEventNoCopy(1902000003),
            CModuleOpen.Fetcher.GetCModuleOpenNoCopy(CModuleOpen.FunctionEnum.Tower),
            CSeasonPass.Fetcher.GetCSeasonPassNoCopy(2006000001),
            CSeasonPassLevel.Fetcher.GetCSeasonPassLevelByExpNoCopy(150),
            CTower.Fetcher.GetCTowerNoCopy(1),
            CTrainSpMap.Fetcher.GetCTrainSpMapNoCopy(1327000001),
            CTrainSpMember.Fetcher.GetCTrainSpMemberNoCopy(1328000001),
            CTravelSpecEvent.Fetcher.GetCTravelSpecEventNoCopy(1805000001),
        };
        // Every probe must find its row. A null points to a missing row or a fetcher that fails to
        // index its table.
        Assert.All(rows, Assert.NotNull);
        // The food book is checked through its all-rows list, which must not be empty.
        Assert.NotEmpty(CBookFood.Fetcher.GetCBookFoodAllNoCopy());
    }
}
