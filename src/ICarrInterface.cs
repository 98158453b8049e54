/*
 * Read-only lookup contracts for configuration tables, one interface per table type. Each exposes
 * getters that find a row by index, sort, type, level or string key. Some also return the whole
 * table as a list, or as a dictionary keyed by a column. Most getters carry NoCopy in their name.
 * A few interfaces declare no members at all, so implementing them adds no obligations.
 */
using System.Collections.Generic;

/* Auto Generate. Please don't edit me*/

public interface ICAchieveRewardFetcher
{
    CAchieveReward GetLastAchieveRewardNoCopy(int point);

    List<CAchieveReward> GetAchieveRewardAllNoCopy();
}

/// <summary>
/// The two GetCAchievementNoCopy overloads differ in key: one takes a table index, the other a
/// CAchievement.ConEnum condition kind plus its condition parameter.
/// </summary>
public interface ICAchievementFetcher
{
    CAchievement GetCAchievementNoCopy(int idx);

    CAchievement GetCAchievementNoCopy(CAchievement.ConEnum type, int conParm);

    List<CAchievement> GetAchievementsAllNoCopy();
}

public interface ICAttSpellFetcher
{
    CAttSpell GetCAttSpellNoCopy(int idx);
}

public interface ICBattleSettingFetcher
{
    CBattleSetting GetCBattleSettingNoCopy(int idx);
}

/// <summary>
/// The two GetCBookCareerByIdxNoCopy overloads differ by arity. One takes an index alone, the other
/// a species plus a career index. GetCBookCareerListNoCopy returns every row for a species, while
/// GetCBookCareerBySpeciesNoCopy returns a single row.
/// </summary>
public interface ICBookCareerFetcher
{
    CBookCareer GetCBookCareerNoCopy(int species, int careerSort);

    CBookCareer GetCBookCareerByIdxNoCopy(int idx);

    List<CBookCareer> GetCBookCareerListNoCopy(int species);

    CBookCareer GetCBookCareerByIdxNoCopy(int species, int careerIdx);

    CBookCareer GetCBookCareerBySpeciesNoCopy(int species);
}

public interface ICBookEventFetcher
{
    CBookEvent GetCBookEventByIdNoCopy(int idx);

    CBookEvent GetCBookEventBySortNoCopy(int sort);

    List<CBookEvent> GetCBookEventAllNoCopy();
}

public interface ICBookFoodFetcher
{
    List<CBookFood> GetCBookFoodAllNoCopy();
}

/// <summary>
/// Declares no members.
/// </summary>
public interface ICBroadcastFetcher
{
}

/// <summary>
/// Sort lookups come in two shapes: a list of every row for a career sort, or one row named as the
/// first. Lookup by career type offers only the single-row form.
/// </summary>
public interface ICCareerFetcher
{
    CCareer GetCCareerByNoCopy(int idx);

    List<CCareer> GetCCareerBySortNoCopy(int careerSort);

    CCareer GetFirstCCareerBySortNoCopy(int careerSort);

    CCareer GetFirstCCareerByTypeNoCopy(int careerType);
}

public interface ICCareerBlessFetcher
{
    CCareerBless GetCCareerBlessNoCopy(int idx);
}

public interface ICCareerPassLevelFetcher
{
    /// <summary>
    /// Keyed by the pass type (1..3), not by a table index.
    /// </summary>
    CCareerPassLevel GetCCareerPassLevelNoCopy(int careerType);
}

public interface ICCareerResultFetcher
{
    CCareerResult GetCCareerResultByNoCopy(int idx);
}

public interface ICCommodityFetcher
{
    CCommodity GetCCommodityNoCopy(int idx);
}

public interface ICCupRaceFetcher
{
    CCupRace GetCCupRaceByIdNoCopy(int idx);

    CCupRace GetCCupRaceBySortNoCopy(int sort);

    List<CCupRace> GetCCupRaceAllNoCopy();
}

/// <summary>
/// GetDecorateAdd returns an int computed from a CDecorate.DecorateEnum kind and a TBigInteger
/// argument, not a row.
/// </summary>
public interface ICDecorateFetcher
{
    CDecorate GetDecorateNoCopyBySort(int sort);

    CDecorate GetDecorateNoCopy(int idx);

    int GetDecorateAdd(CDecorate.DecorateEnum decorateEnum, TBigInteger decorateBinary);

    List<CDecorate> GetDecorateAllNoCopy();
}

/// <summary>
/// The list lookup is keyed by CDevelopRace.DevelopEnum and has no NoCopy suffix.
/// </summary>
public interface ICDevelopRaceFetcher
{
    CDevelopRace GetCDevelopRaceNoCopy(int idx);

    List<CDevelopRace> GetCDevelopRaceList(CDevelopRace.DevelopEnum type);
}

public interface ICDialogFetcher
{
    CDialog GetCDialogByNoCopy(int idx);
}

/// <summary>
/// GetCDoubleRaceByType takes a CDoubleRace.DoubleRaceEnum and, unlike its siblings, has no NoCopy
/// suffix.
/// </summary>
public interface ICDoubleRaceFetcher
{
    CDoubleRace GetCDoubleRaceByIdNoCopy(int idx);

    CDoubleRace GetCDoubleRaceBySortNoCopy(int sort);

    CDoubleRace GetCDoubleRaceByType(CDoubleRace.DoubleRaceEnum type);
}

public interface ICEncyclopediasFetcher
{
    /// <summary>
    /// Returns only the rows whose Catalog flag equals the argument.
    /// </summary>
    List<CEncyclopedias> GetCEncyclopediasAllNoCopy(bool catalog);

    CEncyclopedias GetCEncyclopediasNoCopy(CEncyclopedias.FuncEnum funcEnum);

    /// <summary>
    /// Returns the body pages as a dictionary keyed by Page.
    /// </summary>
    Dictionary<int, CEncyclopedias> GetCEncyclopediasPageAllNoCopy();
}

public interface ICErrorStatusFetcher
{
    CErrorStatus GetCErrorStatusByNoCopy(int idx);
}

public interface ICExpeditionFetcher
{
    CExpedition GetCExpeditionNoCopy(int idx);

    List<CExpedition> GetCExpeditionAllNoCopy();
}

public interface ICFoodFetcher
{
    CFood GetCFoodByNoCopy(int idx);

    List<CFood> GetCFoodAllNoCopy();
}

public interface ICFoodFruitFetcher
{
    CFoodFruit GetCFoodFruitNoCopy(int idx);
}

public interface ICFoodKitchenFetcher
{
    CFoodKitchen GetCFoodKitchenNoCopy(int level);
}

/// <summary>
/// Both methods take a plant kind from CFoodSeed.PlantEnum. The first adds a level, the second an
/// index.
/// </summary>
public interface ICFoodPlantLevelFetcher
{
    CFoodPlantLevel GetCFoodPlantLevelNoCopy(CFoodSeed.PlantEnum type, int level);

    CFoodPlantLevel GetNextUnLockLevelNoCopy(CFoodSeed.PlantEnum type, int index);
}

/// <summary>
/// The all-rows form returns a dictionary keyed by int rather than a list.
/// </summary>
public interface ICFoodPotFetcher
{
    CFoodPot GetCFoodPotNoCopy(int idx);

    Dictionary<int, CFoodPot> GetCFoodPotAllNoCopy();
}

/// <summary>
/// Besides index lookup, a recipe can be found from an int array of color values.
/// </summary>
public interface ICFoodRecipeFetcher
{
    CFoodRecipe GetCFoodRecipeNoCopy(int idx);

    CFoodRecipe GetFoodRecipeNoCopy(int[] colorValues);
}

public interface ICFoodSeedFetcher
{
    CFoodSeed GetCFoodSeedNoCopy(int idx);
}

public interface ICGuessFetcher
{
    CGuess GetCGuessNoCopy(int idx);
}

public interface ICGuideStepFetcher
{
    CGuideStep GetGuideStepNoCopy(int step);
}

/// <summary>
/// Rows are fetched by sort. GetHeroPrefixSize returns an int count instead of a row.
/// </summary>
public interface ICHeroPrefixFetcher
{
    CHeroPrefix GetCHeroPrefixByNoCopy(int sort);

    int GetHeroPrefixSize();
}

public interface ICHeroWrapFetcher
{
    CHeroWrap GetCHeroWrapNoCopy(int id);
}

/// <summary>
/// GetItemsAll returns a list and has no NoCopy suffix.
/// </summary>
public interface ICItemFetcher
{
    CItem GetCItemByNoCopy(int idx);

    /// <summary>
    /// Looks up the recruit item by hero species rather than by item index.
    /// </summary>
    CItem GetRecruitItemBySpeiceNoCopy(int speices);

    List<CItem> GetItemsAll();
}

public interface ICLevelUpFetcher
{
    CHeroLevelUp GetCLevelUpByNoCopy(int level);
}

/// <summary>
/// Keyed by string. The second method returns a string directly instead of the row.
/// </summary>
public interface ICLobbyDialogueFetcher
{
    CLobbyDialogue GetCLobbyDialogueByNoCopy(string key);

    string GetCLobbyDialogStrNoCopy(string key);
}

public interface ICLootFetcher
{
    CLoot GetCLootByNoCopy(int id);
}

public interface ICMailFetcher
{
    CMail GetCMailNoCopy(int idx);
}

public interface ICMapDataFetcher
{
    CMapData GetCMapDataNoCopy(int mapIdx);
}

public interface ICMapEventFetcher
{
    CMapEvent GetCMapEventNoCopy(int idx);
}

public interface ICMedalFetcher
{
    CMedal GetCMedalNoCopy(int idx);

    List<CMedal> GetCMedalAllNoCopy();
}

public interface ICMindTreeMapFetcher
{
    CMindTreeMap GetCMindTreeMapNoCopy(int id);
}

public interface ICModuleOpenFetcher
{
    /// <summary>
    /// Keyed by the module function, not by a table index.
    /// </summary>
    CModuleOpen GetCModuleOpenNoCopy(CModuleOpen.FunctionEnum function);
}

/// <summary>
/// Declares no members.
/// </summary>
public interface ICNatureFetcher
{
}

/// <summary>
/// Rows are filtered by a PVELoggerType plus a description type. The Random-named variant returns
/// one row for the same pair instead of the list.
/// </summary>
public interface ICPVEDialogueFetcher
{
    CPVEDialogue GetCPVEDialogueNoCopy(int idx);

    List<CPVEDialogue> GetCPVEDialogueByTypeNoCopy(PVELoggerType ty, int descType);

    CPVEDialogue GetCPVEDialogueByTypeNoCopyRandom(PVELoggerType ty, int descType);
}

public interface ICPrestigeFetcher
{
    CPrestige GetCPrestigeNoCopy(int idx);

    /// <summary>
    /// The two-argument overload looks up by prestige type and level.
    /// </summary>
    CPrestige GetCPrestigeNoCopy(int prestigeType, int level);

    /// <summary>
    /// Maps an int key to a list of rows, so several rows can share one key.
    /// </summary>
    Dictionary<int, List<CPrestige>> GetCPrestigeDictNoCopy();
}

public interface ICPrestigeQuestFetcher
{
    CPrestigeQuest GetCPrestigeQuestNoCopy(int idx);

    /// <summary>
    /// Returns the quests whose Map is the given travel region.
    /// </summary>
    List<CPrestigeQuest> GetCPrestigeQuestByTravelId(int travelIdx);
}

public interface ICRaceHistoryFetcher
{
    CRaceHistory GetCRaceHistoryNoCopy(int idx);

    List<CRaceHistory> GetCRaceHistoryAllNoCopy();
}

/// <summary>
/// GetMonthRechargeByNoCopy takes no argument and returns a single row. The other two return all
/// rows, or one row by index.
/// </summary>
public interface ICRechargeFetcher
{
    CRecharge GetMonthRechargeByNoCopy();

    List<CRecharge> GetCRechargesByNoCopy();

    CRecharge GetCRechargeByNoCopy(int idx);
}

public interface ICRecruitMapFetcher
{
    CRecruitMap GetCRecruitMapNoCopy(int idx);

    List<CRecruitMap> GetCRecruitMapAllNoCopy();
}

public interface ICSeasonPassFetcher
{
    CSeasonPass GetCSeasonPassNoCopy(int id);
}

public interface ICSeasonPassLevelFetcher
{
    /// <summary>
    /// Looks up the level reached with the given exp rather than by table index.
    /// </summary>
    CSeasonPassLevel GetCSeasonPassLevelByExpNoCopy(int exp);
}

public interface ICServerSettingFetcher
{
    CServerSetting GetCServerSettingNoCopy(int idx);
}

/// <summary>
/// GetSpeciesTypeAll returns int type values rather than rows.
/// </summary>
public interface ICSpeciesFetcher
{
    CSpecies GetCSpeciesByNoCopy(int type);

    List<int> GetSpeciesTypeAll();

    List<CSpecies> GetCSpeciesAllNoCopy();
}

public interface ICSpellBookFetcher
{
    CSpellBook GetCSpellBookNoCopy(int idx);

    List<CSpellBook> GetCSpellBookAllNoCopy();
}

public interface ICSpellFetcher
{
    CSpell GetCSpellNoCopy(int id);
}

public interface ICSubSpellFetcher
{
    CSubSpell GetSubSpellNoCopy(int id);
}

public interface ICTeamLevelUpFetcher
{
    CTeamLevelUp GetCTeamLevelUpByNoCopy(int level);
}

/// <summary>
/// Declares no members.
/// </summary>
public interface ICTitleFetcher
{
}

public interface ICTowerFetcher
{
    /// <summary>
    /// Keyed by tower level rather than a table index.
    /// </summary>
    CTower GetCTowerNoCopy(int towerLevel);
}

/// <summary>
/// A single lookup needs both a CTrain.TrainEnum and a level. The dictionary returned by
/// GetCTrainAllNoCopy is keyed by the enum alone, so it holds one CTrain per kind.
/// </summary>
public interface ICTrainFetcher
{
    CTrain GetCTrainNoCopy(CTrain.TrainEnum type, int level);

    Dictionary<CTrain.TrainEnum, CTrain> GetCTrainAllNoCopy();
}

public interface ICTrainSpMapFetcher
{
    CTrainSpMap GetCTrainSpMapNoCopy(int idx);
}

public interface ICTrainSpMemberFetcher
{
    CTrainSpMember GetCTrainSpMemberNoCopy(int idx);
}

public interface ICTravelEventFetcher
{
    CTravelEvent GetCTravelEventNoCopy(int id);
}

/// <summary>
/// Offers a row by id, the full row list, or just the int ids.
/// </summary>
public interface ICTravelFetcher
{
    CTravel GetCTravelNoCopy(int id);

    List<CTravel> GetCTravelAllNoCopy();

    List<int> GetCTravelIdAll();
}

public interface ICTravelSmallEventFetcher
{
    CTravelSmallEvent GetCTravelSmallEventNoCopy(int id);
}

public interface ICTravelSpecEventFetcher
{
    CTravelSpecEvent GetCTravelSpecEventNoCopy(int idx);
}

public interface ICWeatherFetcher
{
    CWeather GetCWeatherNoCopy(int id);

    /// <summary>
    /// Takes a weather type, not a table index.
    /// </summary>
    string GetCWeatherName(int type);
}

public interface ICWorkFetcher
{
    CWork GetCWorkNoCopy(int idx);

    List<CWork> GetAllCWorkNoCopy();
}

/// <summary>
/// GetWorkGroupByCareerNoCopy selects a group from a CWork together with an int-to-int map named
/// careerNumMap.
/// </summary>
public interface ICWorkGroupFetcher
{
    CWorkGroup GetCWorkGroupNoCopy(int idx);

    List<CWorkGroup> GetCWorkGroupListNoCopy(int workSort);

    CWorkGroup GetWorkGroupByCareerNoCopy(CWork work, Dictionary<int, int> careerNumMap);
}

public interface ICareerEventFetcher
{
    CCareerEvent GetCCareerEventByNoCopy(int id);
}

/// <summary>
/// Both methods take a career type and a level. One returns a single row, the other a list.
/// </summary>
public interface ICareerLevelFetcher
{
    CCareerLevel GetCareerLevelNoCopy(int careerType, int careerLevel);

    List<CCareerLevel> GetCCareerLevelListNoCopy(int careerType, int level);
}

public interface IGameConstFetcher
{
    /// <summary>
    /// Keyed by the Name of the row.
    /// </summary>
    CGameConst GetGameConstNoCopy(string key);
}

public interface IHeroFetcher
{
    CHero GetCHeroNoCopy(int idx);
}
