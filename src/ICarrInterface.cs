using System.Collections.Generic;

/* Auto Generate. Please don't edit me*/

public interface ICAchieveRewardFetcher
{
    CAchieveReward GetLastAchieveRewardNoCopy(int point);

    List<CAchieveReward> GetAchieveRewardAllNoCopy();
}

public interface ICAchievementFetcher
{
    CAchievement GetCAchievementNoCopy(int idx);

    /// <summary>
    /// This overload looks up by condition type and its parameter rather than by table index.
    /// </summary>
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

public interface ICBookCareerFetcher
{
    CBookCareer GetCBookCareerNoCopy(int species, int careerSort);

    CBookCareer GetCBookCareerByIdxNoCopy(int idx);

    List<CBookCareer> GetCBookCareerListNoCopy(int species);

    /// <summary>
    /// The two-argument overload takes species together with careerIdx.
    /// </summary>
    CBookCareer GetCBookCareerByIdxNoCopy(int species, int careerIdx);

    CBookCareer GetCBookCareerBySpeciesNoCopy(int species);
}

public interface ICBookEventFetcher
{
    CBookEvent GetCBookEventByIdNoCopy(int idx);

    CBookEvent GetCBookEventBySortNoCopy(int sort);

    List<CBookEvent> GetCBookEventAllNoCopy();
}

public interface ICCareerFetcher
{
    CCareer GetCCareerByNoCopy(int idx);

    List<CCareer> GetCCareerBySortNoCopy(int careerSort);

    CCareer GetFirstCCareerBySortNoCopy(int careerSort);

    CCareer GetFirstCCareerByTypeNoCopy(int careerType);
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

public interface ICDecorateFetcher
{
    /// <summary>
    /// Looks up by sort value; GetDecorateNoCopy takes a table index instead.
    /// </summary>
    CDecorate GetDecorateNoCopyBySort(int sort);

    CDecorate GetDecorateNoCopy(int idx);

    int GetDecorateAdd(CDecorate.DecorateEnum decorateEnum, TBigInteger decorateBinary);

    List<CDecorate> GetDecorateAllNoCopy();
}

public interface ICDevelopRaceFetcher
{
    CDevelopRace GetCDevelopRaceNoCopy(int idx);

    List<CDevelopRace> GetCDevelopRaceList(CDevelopRace.DevelopEnum type);
}

public interface ICDialogFetcher
{
    CDialog GetCDialogByNoCopy(int idx);
}

public interface ICDoubleRaceFetcher
{
    CDoubleRace GetCDoubleRaceByIdNoCopy(int sort);

    CDoubleRace GetCDoubleRaceBySortNoCopy(int sort);

    CDoubleRace GetCDoubleRaceByType(CDoubleRace.DoubleRaceEnum type);
}

public interface ICErrorStatusFetcher
{
    CErrorStatus GetCErrorStatusByNoCopy(int idx);
}

public interface ICExpeditionFetcher
{
    CExpedition GetCExpeditionNoCopy(int idx);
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
    /// <summary>
    /// Keyed by kitchen level rather than a table index.
    /// </summary>
    CFoodKitchen GetCFoodKitchenNoCopy(int level);
}

public interface ICFoodPlantLevelFetcher
{
    /// <summary>
    /// Keyed by plant type plus level.
    /// </summary>
    CFoodPlantLevel GetCFoodPlantLevelNoCopy(CFoodSeed.PlantEnum type, int level);

    /// <summary>
    /// Takes a plant type and an index rather than a level.
    /// </summary>
    CFoodPlantLevel GetNextUnLockLevelNoCopy(CFoodSeed.PlantEnum type, int index);
}

public interface ICFoodPotFetcher
{
    CFoodPot GetCFoodPotNoCopy(int idx);

    /// <summary>
    /// Returns the whole table as a dictionary keyed by int, not as a list.
    /// </summary>
    Dictionary<int, CFoodPot> GetCFoodPotAllNoCopy();
}

public interface ICFoodRecipeFetcher
{
    CFoodRecipe GetCFoodRecipeNoCopy(int idx);

    /// <summary>
    /// Looks up a recipe from an array of color values rather than an index.
    /// </summary>
    CFoodRecipe GetFoodRecipeNoCopy(int[] colorValues);
}

public interface ICFoodSeedFetcher
{
    CFoodSeed GetCFoodSeedNoCopy(int idx);
}
