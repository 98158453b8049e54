/*
 * Holds every game configuration table in memory and answers lookups against it. A single
 * instance, built by the static initializer, puts itself into the static Fetcher slot of each row
 * type, so row classes send their queries back to these caches. Init is called once per table with
 * an asset key and a BinaryReader. It picks the table by comparing the key with TUtils.MDEncode of
 * each table name, reads an Int16 row count, and lets each row read itself with Serialize into one
 * or more dictionaries. The getters hand back the stored row objects themselves rather than
 * copies. On a miss, most of them log the key together with the table size and ConfigCount, and
 * call AssetsLoader.ResetWhenMissGameData when the table they read holds no rows at all.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;

//配置表工具类
public class ConfigHelper:
    IHeroFetcher,
    ICItemFetcher,
    ICPVEDialogueFetcher,
    ICDialogFetcher,
    ICLobbyDialogueFetcher,
    ICMindTreeMapFetcher,
    ICLootFetcher,
    ICCareerFetcher,
    ICErrorStatusFetcher,
    IGameConstFetcher,
    ICRechargeFetcher,
    ICLevelUpFetcher,
    ICareerEventFetcher,
    ICareerLevelFetcher,
    ICCareerResultFetcher,
    ICGuideStepFetcher,
    ISpellActionFetcher,
    ISpellEffectFetcher,
    ICSpeciesFetcher,
    ICFoodFetcher,
    ICTeamLevelUpFetcher,
    ICHeroPrefixFetcher,
    ICSpellFetcher,
    ICSubSpellFetcher,
    ICBattleSettingFetcher,
    ICHeroWrapFetcher,
    ICWeatherFetcher,
    ICFoodKitchenFetcher,
    ICFoodPotFetcher,
    ICFoodSeedFetcher,
    ICFoodFruitFetcher,
    ICFoodPlantLevelFetcher,
    ICTravelFetcher,
    ICTravelEventFetcher,
    ICTravelSmallEventFetcher,
    ICBookCareerFetcher,
    ICCupRaceFetcher,
    ICServerSettingFetcher,
    ICMailFetcher,
    ICDoubleRaceFetcher,
    ICDevelopRaceFetcher,
    ICSpellBookFetcher,
    ICTrainFetcher,
    ICBookEventFetcher,
    ICWorkFetcher,
    ICWorkGroupFetcher,
    ICExpeditionFetcher,
    ICPrestigeFetcher,
    ICPrestigeQuestFetcher,
    ICAttSpellFetcher,
    ICCommodityFetcher,
    ICGuessFetcher,
    ICMedalFetcher,
    ICAchievementFetcher,
    ICAchieveRewardFetcher,
    ICRaceHistoryFetcher,
    ICRecruitMapFetcher,
    ICDecorateFetcher,
    ICFoodRecipeFetcher,
    ICBookFoodFetcher,
    ICCareerBlessFetcher,
    ICCareerPassLevelFetcher,
    ICEncyclopediasFetcher,
    ICMapDataFetcher,
    ICMapEventFetcher,
    ICModuleOpenFetcher,
    ICSeasonPassFetcher,
    ICSeasonPassLevelFetcher,
    ICTowerFetcher,
    ICTrainSpMapFetcher,
    ICTrainSpMemberFetcher,
    ICTravelSpecEventFetcher
{
    // Init sets this to true on its first call and nothing here sets it back to false. It only
    // shows that at least one table has been read, not that the whole set has loaded.
    public static bool IsInited = false;
    // Init raises this at its very top, before the asset is matched, so a call whose asset fits no
    // table still counts. Most getters add it to their miss logs so that a partial load can be
    // told apart from a bad key.
    public static int ConfigCount = 0;                                                      //导的表总数（不包含sprites,icon表等等）
    // The only instance is created by this static initializer, because the constructor is private.
    // The constructor's Fetcher wiring has therefore run before Instance can first be read.
    private static ConfigHelper mInstance = new ConfigHelper();
    //内存缓存
    private Dictionary<int, CHero> mHeroCached = new Dictionary<int, CHero>(12);
    // Keyed by the row's Level rather than its Idx, as the HeroLevelUp branch of Init shows.
    // GetCLevelUpByNoCopy looks up by level.
    private Dictionary<int, CHeroLevelUp> mHeroLevelUpCached = new Dictionary<int, CHeroLevelUp>(12);
    private Dictionary<int, CSpell> mSpellCached = new Dictionary<int, CSpell>(12);
    private Dictionary<int, CItem> mItemCached = new Dictionary<int, CItem>(12);
    // The Item branch fills this by indexer assignment. When two recruit items share the same
    // EffectMisc[0], the later row replaces the earlier one, unlike the first-row-wins indexes
    // elsewhere.
    private Dictionary<int, CItem> mItemRecruitCached = new Dictionary<int, CItem>(12);                      //招募物品.idx为英雄种族type
    private Dictionary<int, CPVEDialogue> mPVEDialogueCached = new Dictionary<int, CPVEDialogue>(12);
    // Buckets PVEDialogue rows under CPVEDialogue.GetKey(Type, DescType). A bucket is created only
    // together with its first row, so no stored list is ever empty;
    // GetCPVEDialogueByTypeNoCopyRandom relies on this when it picks an index.
    private Dictionary<int, List<CPVEDialogue>> mPVEDialogueKeyCached = new Dictionary<int, List<CPVEDialogue>>(12);
    private Dictionary<int, CDialog> mDialogCached = new Dictionary<int, CDialog>(12);
    // Keyed by the row's Name string. GetCLobbyDialogueByNoCopy returns the whole row and
    // GetCLobbyDialogStrNoCopy returns only its Describe text.
    private Dictionary<string, CLobbyDialogue> mLobbyDialogueCached = new Dictionary<string, CLobbyDialogue>(3);
    private Dictionary<int, CMindTreeMap> mMindTreeMapCached = new Dictionary<int, CMindTreeMap>(3);
    private Dictionary<int, CLoot> mLootCached = new Dictionary<int, CLoot>(12);
    private Dictionary<int, CErrorStatus> mErrorStatusCached = new Dictionary<int, CErrorStatus>(12);
    // Keyed by the constant's Name string. GetGameConstNoCopy is its reader and logs a miss as a
    // warning rather than an error.
    private Dictionary<string, CGameConst> mGameConstCached = new Dictionary<string, CGameConst>(12);
    private Dictionary<int, CRecharge> mRechargeCached = new Dictionary<int, CRecharge>(12);
    private Dictionary<int, CGuideStep> mGuideStepCached = new Dictionary<int, CGuideStep>(12);
    private Dictionary<int, CTitle> mTitleCached = new Dictionary<int, CTitle>(12);
    // SpellAction and SpellEffect rows are keyed by their Name string rather than by an integer
    // Idx, so lookups must pass the exact name.
    private Dictionary<string, SpellAction> mSpellActionCached = new Dictionary<string, SpellAction>(12);
    private Dictionary<string, SpellEffect> mSpellEffectCached = new Dictionary<string, SpellEffect>(12);
    // Keyed by the species Type, which lets GetSpeciesTypeAll return the key set directly as the
    // list of species types.
    private Dictionary<int, CSpecies> mSpeciesCached = new Dictionary<int, CSpecies>(12);
    private Dictionary<int, CFood> mFoodCached = new Dictionary<int, CFood>(12);
    // Keyed by team Level; GetCTeamLevelUpByNoCopy takes a level, not an Idx.
    private Dictionary<int, CTeamLevelUp> mTeamLevelUpCached = new Dictionary<int, CTeamLevelUp>(12);
    private Dictionary<int, CCareerResult> mCareerResultCached = new Dictionary<int, CCareerResult>(12);
    // Composite key from CCareerLevel.GetKey(Type, Level), one row per pair of career type and
    // level. When a pair repeats, the first row read is kept.
    private Dictionary<int, CCareerLevel> mCareerLevelCached = new Dictionary<int, CCareerLevel>(12);
    private Dictionary<int, CCareerEvent> mCareerEventCached = new Dictionary<int, CCareerEvent>(12);
    private Dictionary<int, CCareer> mCareerCached = new Dictionary<int, CCareer>(12);
    // Lists of careers grouped by CareerSort, in the order the rows appear in the table stream.
    // GetFirstCCareerBySortNoCopy returns element 0 of a list, which is the earliest row of that
    // sort.
    private Dictionary<int, List<CCareer>> mCareerBySortCached = new Dictionary<int, List<CCareer>>(12);
    // The same kind of grouping, by career Type. GetFirstCCareerByTypeNoCopy returns the earliest
    // row of a type.
    private Dictionary<int, List<CCareer>> mCareerByTypeCached = new Dictionary<int, List<CCareer>>(12);
    // Keyed by Sort rather than Idx. GetHeroPrefixSize reports how many entries it holds.
    private Dictionary<int, CHeroPrefix> mHeroPrefixCached = new Dictionary<int, CHeroPrefix>(12);
    private Dictionary<int, CSubSpell> mSubSpellCached = new Dictionary<int, CSubSpell>(12);
    private Dictionary<int, CBattleSetting> mBattleSettingCached = new Dictionary<int, CBattleSetting>(12);
    private Dictionary<int, CHeroWrap> mCHeroWrapCached = new Dictionary<int, CHeroWrap>(12);
    private Dictionary<int, CWeather> mCWeatherCached = new Dictionary<int, CWeather>(12);
    // A Type index over the same rows as mCWeatherCached. Only the first row read for each Type is
    // kept, and GetCWeatherName returns that row's Name.
    private Dictionary<int, CWeather> mCWeatherTypeCached = new Dictionary<int, CWeather>(12);
    private Dictionary<int, CFoodPot> mCFoodPotCached = new Dictionary<int, CFoodPot>(12);
    // Keyed by kitchen Level.
    private Dictionary<int, CFoodKitchen> mCFoodKitchenCached = new Dictionary<int, CFoodKitchen>(12);
    private Dictionary<int, CFoodFruit> mCFoodFruitCached = new Dictionary<int, CFoodFruit>(12);
    private Dictionary<int, CFoodSeed> mCFoodSeedCached = new Dictionary<int, CFoodSeed>(12);
    // Composite key from CFoodPlantLevel.GetPlantLevelKey(Type, Level), which is read by
    // GetCFoodPlantLevelNoCopy.
    private Dictionary<int, CFoodPlantLevel> mCFoodPlantLevelCached = new Dictionary<int, CFoodPlantLevel>(12);
    // Keyed by row Idx, as the FoodPlantLevel branch shows. GetNextUnLockLevelNoCopy scans its
    // values rather than looking up a key.
    private Dictionary<int, CFoodPlantLevel> mCPlantLevelSortCached = new Dictionary<int, CFoodPlantLevel>(12);
    private Dictionary<int, CTravel> mCTravelCached = new Dictionary<int, CTravel>(12);
    private Dictionary<int, CTravelEvent> mCTravelEventCached = new Dictionary<int, CTravelEvent>(12);
    private Dictionary<int, CTravelSmallEvent> mCTravelSmallEventCached = new Dictionary<int, CTravelSmallEvent>(12);
    private Dictionary<int, CBookCareer> mCBookCareerCached = new Dictionary<int, CBookCareer>(12);
    // Composite key from CBookCareer.GetKey(Species, CareerSort). GetCBookCareerBySpeciesNoCopy
    // looks up the entry for CareerSort 0.
    private Dictionary<int, CBookCareer> mCBookCareerKeyCached = new Dictionary<int, CBookCareer>(12);
    // Keyed by Sort. GetCCupRaceAllNoCopy builds its list from this index and
    // GetCCupRaceBySortNoCopy reads it.
    private Dictionary<int, CCupRace> mCCupRaceSortCached = new Dictionary<int, CCupRace>(12);
    // An Idx index over the CupRace rows, read by GetCCupRaceByIdNoCopy.
    private Dictionary<int, CCupRace> mCCupRaceIdxCached = new Dictionary<int, CCupRace>(12);
    private Dictionary<int, CServerSetting> mCServerSettingCached = new Dictionary<int, CServerSetting>(12);
    private Dictionary<int, CMail> mCMailCached = new Dictionary<int, CMail>(12);
    // A Sort index over DoubleRace rows. GetCDoubleRaceByType scans this one when it searches by
    // type.
    private Dictionary<int, CDoubleRace> mCDoubleRaceSortCached = new Dictionary<int, CDoubleRace>(12);
    // An Idx index over the same DoubleRace rows, read by GetCDoubleRaceByIdNoCopy.
    private Dictionary<int, CDoubleRace> mCDoubleRaceIdCached = new Dictionary<int, CDoubleRace>(12);
    private Dictionary<int, CDevelopRace> mCDevelopRaceCached = new Dictionary<int, CDevelopRace>(12);
    private Dictionary<int, CSpellBook> mCSpellBookCached = new Dictionary<int, CSpellBook>(12);
    // Keyed by CTrain.GetTrainKey(Type, Level), so one entry is kept per pair of train type and
    // level.
    private Dictionary<int, CTrain> mCTrainCached = new Dictionary<int, CTrain>(12);
    // A Sort index over BookEvent rows; GetCBookEventAllNoCopy lists its values.
    private Dictionary<int, CBookEvent> mCBookEventSortCached = new Dictionary<int, CBookEvent>(12);
    // An Idx index over BookEvent rows, read by GetCBookEventByIdNoCopy.
    private Dictionary<int, CBookEvent> mCBookEventCached = new Dictionary<int, CBookEvent>(12);
    private Dictionary<int, CWork> mCWorkCached = new Dictionary<int, CWork>(12);
    private Dictionary<int, CWorkGroup> mCWorkGroupCached = new Dictionary<int, CWorkGroup>(12);
    private Dictionary<int, CExpedition> mCExpeditionCached = new Dictionary<int, CExpedition>(12);
    private Dictionary<int, CPrestige> mCPrestigeCached = new Dictionary<int, CPrestige>(12);
    // Composite key from CPrestige.GetKey(Type, Level). GetCPrestigeDictNoCopy groups its level-1
    // rows by Belong.
    private Dictionary<int, CPrestige> mCPrestigeKeyCached = new Dictionary<int, CPrestige>(12);
    private Dictionary<int, CPrestigeQuest> mCPrestigeQuestCached = new Dictionary<int, CPrestigeQuest>(12);
    private Dictionary<int, CAttSpell> mCAttSpellCached = new Dictionary<int, CAttSpell>(12);
    private Dictionary<int, CCommodity> mCCommodityCached = new Dictionary<int, CCommodity>(12);
    private Dictionary<int, CGuess> mCGuessCached = new Dictionary<int, CGuess>(12);
    private Dictionary<int, CMedal> mCMedalCached = new Dictionary<int, CMedal>(12);
    private Dictionary<int, CAchievement> mCAchievementCached = new Dictionary<int, CAchievement>(12);
    // A long key from CAchievement.GetAchievementKey(ConType, ConParam). Rows whose ConType is
    // DevelopRaceGroup are never put here.
    private Dictionary<long, CAchievement> mCAchievementKeyCached = new Dictionary<long, CAchievement>(12);
    // Keyed by Point, the threshold that GetLastAchieveRewardNoCopy compares the caller's point
    // against.
    private Dictionary<int, CAchieveReward> mAchieveRewardCached = new Dictionary<int, CAchieveReward>(12);
    private Dictionary<int, CRaceHistory> mCRaceHistoryCached = new Dictionary<int, CRaceHistory>(12);
    private Dictionary<int, CRecruitMap> mCRecruitMapCached = new Dictionary<int, CRecruitMap>(12);
    // A Sort index over Decorate rows. GetDecorateNoCopyBySort reads it and GetDecorateAdd sums
    // over it.
    private Dictionary<int, CDecorate> mCDecorateSortCached = new Dictionary<int, CDecorate>(12);
    private Dictionary<int, CDecorate> mCDecorateCached = new Dictionary<int, CDecorate>(12);
    private Dictionary<int, CFoodRecipe> mCFoodRecipeCached = new Dictionary<int, CFoodRecipe>(12);
    private Dictionary<int, CBookFood> mCBookFoodCached = new Dictionary<int, CBookFood>(12);
    private Dictionary<int, CCareerBless> mCCareerBlessCached = new Dictionary<int, CCareerBless>(12);
    private Dictionary<int, CCareerPassLevel> mCCareerPassLevelCached = new Dictionary<int, CCareerPassLevel>(12);              //key为Type
    private Dictionary<int, CEncyclopedias> mCEncyclopediasCached = new Dictionary<int, CEncyclopedias>(12);
    // Keyed by the row's OnlyId. It holds only non-catalog rows, and for each function it keeps
    // the row with the lowest Page.
    private Dictionary<CEncyclopedias.FuncEnum, CEncyclopedias> mCEncyclopediasFuncCached = new Dictionary<CEncyclopedias.FuncEnum, CEncyclopedias>(12);   //正文的第一页
    // Catalog rows never enter this map, and the first body row read for a Page wins.
    // GetCEncyclopediasPageAllNoCopy hands out this dictionary itself.
    private Dictionary<int, CEncyclopedias> mCEncyclopediasPageCached = new Dictionary<int, CEncyclopedias>(12);               //正文,key为Page
    private Dictionary<int, CMapData> mCMapDataCached = new Dictionary<int, CMapData>(12);
    private Dictionary<int, CMapEvent> mCMapEventCached = new Dictionary<int, CMapEvent>(12);
    // Keyed by Function. GetCModuleOpenNoCopy returns null for a function that is not present,
    // without logging or resetting.
    private Dictionary<CModuleOpen.FunctionEnum, CModuleOpen> mCModuleOpenCached = new Dictionary<CModuleOpen.FunctionEnum, CModuleOpen>(12);
    private Dictionary<int, CSeasonPass> mCSeasonPassCached = new Dictionary<int, CSeasonPass>(12);
    // A plain list rather than a dictionary, because GetCSeasonPassLevelByExpNoCopy searches it by
    // Exp range instead of by exact key.
    private List<CSeasonPassLevel> mCSeasonPassLevelList = new List<CSeasonPassLevel>(12);                                    //按Level升序
    private Dictionary<int, CTower> mCTowerCached = new Dictionary<int, CTower>(12);                                           //key为Level
    private Dictionary<int, CTrainSpMap> mCTrainSpMapCached = new Dictionary<int, CTrainSpMap>(12);
    private Dictionary<int, CTrainSpMember> mCTrainSpMemberCached = new Dictionary<int, CTrainSpMember>(12);
    private Dictionary<int, CTravelSpecEvent> mCTravelSpecEventCached = new Dictionary<int, CTravelSpecEvent>(12);

    List<System.Threading.Thread> threadList = new List<System.Threading.Thread>();
    Dictionary<string, string> dataDict = new Dictionary<string, string>();

    // Puts this instance into the static Fetcher slot of every row type. Calls such as
    // CCareer.Fetcher.GetCCareerByNoCopy inside GetCBookCareerByIdxNoCopy therefore land back on
    // these caches. The field initializers have already created every dictionary before this body
    // runs, so a lookup made before any Init simply misses against an empty table.
    private ConfigHelper()
    {
        CHero.Fetcher = this;
        CHeroLevelUp.Fetcher = this;
        CItem.Fetcher = this;
        CPVEDialogue.Fetcher = this;
        CDialog.Fetcher = this;
        CLobbyDialogue.Fetcher = this;
        CMindTreeMap.Fetcher = this;
        CLoot.Fetcher = this;
        CErrorStatus.Fetcher = this;
        CGameConst.Fetcher = this;
        // CRecharge, SpellAction and SpellEffect expose slots under other names (RechargeFetcher,
        // SpellActionFetcher, SpellEffectFetcher), so those are set by those names.
        CRecharge.RechargeFetcher = this;
        CGuideStep.Fetcher = this;
        SpellAction.SpellActionFetcher = this;
        SpellEffect.SpellEffectFetcher = this;
        CFood.Fetcher = this;
        CTeamLevelUp.Fetcher = this;
        CSpecies.Fetcher = this;
        CCareerResult.Fetcher = this;
        CCareerLevel.Fetcher = this;
        CCareerEvent.Fetcher = this;
        CCareer.Fetcher = this;
        CHeroPrefix.Fetcher = this;
        CSpell.Fetcher = this;
        CSubSpell.Fetcher = this;
        CBattleSetting.Fetcher = this;
        CHeroWrap.Fetcher = this;
        CFoodKitchen.Fetcher = this;
        CFoodPot.Fetcher = this;
        CFoodFruit.Fetcher = this;
        CWeather.Fetcher = this;
        CFoodSeed.Fetcher = this;
        CFoodPlantLevel.Fetcher = this;
        CTravel.Fetcher = this;
        CTravelEvent.Fetcher = this;
        CTravelSmallEvent.Fetcher = this;
        CBookCareer.Fetcher = this;
        CCupRace.Fetcher = this;
        CServerSetting.Fetcher = this;
        CMail.Fetcher = this;
        CDoubleRace.Fetcher = this;
        CDevelopRace.Fetcher = this;
        CSpellBook.Fetcher = this;
        CBookEvent.Fetcher = this;
        CTrain.Fetcher = this;
        CWork.Fetcher = this;
        CWorkGroup.Fetcher = this;
        CExpedition.Fetcher = this;
        CPrestigeQuest.Fetcher = this;
        CPrestige.Fetcher = this;
        CAttSpell.Fetcher = this;
        CGuideStep.Fetcher = this;
        CCommodity.Fetcher = this;
        CGuess.Fetcher = this;
        CMedal.Fetcher = this;
        CAchievement.Fetcher = this;
        CAchieveReward.Fetcher = this;
        CRaceHistory.Fetcher = this;
        CRecruitMap.Fetcher = this;
        CDecorate.Fetcher = this;
        CFoodRecipe.Fetcher = this;
        CBookFood.Fetcher = this;
        CCareerBless.Fetcher = this;
        CCareerPassLevel.Fetcher = this;
        CEncyclopedias.Fetcher = this;
        CMapData.Fetcher = this;
        CMapEvent.Fetcher = this;
        CModuleOpen.Fetcher = this;
        CSeasonPass.Fetcher = this;
        CSeasonPassLevel.Fetcher = this;
        CTower.Fetcher = this;
        CTrainSpMap.Fetcher = this;
        CTrainSpMember.Fetcher = this;
        CTravelSpecEvent.Fetcher = this;
    }

    // Returns the instance made by the static initializer; nothing here replaces it.
    public static ConfigHelper Instance
    {
        get { return mInstance; }
    }

    public void AddMd5Name(string asset,string config)
    {
    }

    // Loads one configuration table. ios must be positioned at the table's Int16 row count,
    // followed by that many rows that each row's Serialize reads in turn. The matched branch
    // assigns new dictionaries for the table before filling them, so a second call for the same
    // table rebuilds that data instead of merging into it. An asset key that matches no branch
    // reads nothing from ios.
    public void Init(string assets, BinaryReader ios)
    {
        // This is counted before any matching, so the counter reflects Init calls rather than
        // tables actually recognised.
        ConfigCount++;
        IsInited = true;
        
        if (mSpellActionCached.Count==0)
        {
        }

        if (mSpellEffectCached.Count==0)
        {
        }

        // Each else-if computes TUtils.MDEncode of a table name afresh and compares it with
        // assets. The first equal name decides which table is rebuilt, and the later branches are
        // not evaluated.
        if (assets== TUtils.MDEncode("ErrorStatus"))
        {
            AddMd5Name(assets, "ErrorStatus");

            // A new dictionary replaces the old one, so rows from an earlier load of this table do
            // not survive a reload.
            mErrorStatusCached = new Dictionary<int, CErrorStatus>();

            // The count is a signed 16-bit value, so one table holds at most 32767 rows. A
            // negative count skips the loop without reading any rows.
            short count = ios.ReadInt16();

            // Every branch logs its row count at warning level. Most of them also log the running
            // ConfigCount, which shows where this table fell in the load order.
            TDebug.LogWarning(string.Format("初始ErrorStatus表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CErrorStatus row = new CErrorStatus();
                // Serialize advances ios past this row. Every row is read even when its key turns
                // out to be a duplicate, so the stream stays aligned for the rows that follow.
                row.Serialize(ios);

                // Rows whose Idx repeats an earlier one are read and dropped, so the first row in
                // the stream wins. The other first-wins branches below follow the same rule.
                if (!mErrorStatusCached.ContainsKey(row.Idx))
                {
                    mErrorStatusCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets== TUtils.MDEncode("PVEDialogue"))
        {
                AddMd5Name(assets, "PVEDialogue");

                // Both PVEDialogue indexes are replaced together, so after a reload they describe
                // the same set of rows.
                mPVEDialogueCached = new Dictionary<int, CPVEDialogue>();
                mPVEDialogueKeyCached = new Dictionary<int, List<CPVEDialogue>>();

                short count = ios.ReadInt16();

                TDebug.LogWarning(string.Format("初始化战斗文本表:{0}项,{1}", count, ConfigCount));

                for (var i = 0; i < count; i++)
                {
                    CPVEDialogue row = new CPVEDialogue();
                    row.Serialize(ios);

                    // The bucket key combines Type and DescType through CPVEDialogue.GetKey, the
                    // same call GetCPVEDialogueByTypeNoCopyRandom uses for its lookup.
                    int key = CPVEDialogue.GetKey(row.Type,row.DescType);

                    if (!mPVEDialogueCached.ContainsKey(row.Idx))
                    {
                        mPVEDialogueCached.Add(row.Idx, row);
                    }

                    // This bucket takes every row, including any whose Idx repeated an earlier row
                    // and so was left out of mPVEDialogueCached. For example, two rows both with
                    // Idx 7 and the same Type and DescType both land in the bucket, while the Idx
                    // map keeps only the first.
                    if(mPVEDialogueKeyCached.ContainsKey(key))
                    {
                        mPVEDialogueKeyCached[key].Add(row);
                    }
                    else
                    {
                        mPVEDialogueKeyCached.Add(key, new List<CPVEDialogue> { row });
                    }

                }
        }

        else if (assets== TUtils.MDEncode("Dialog"))
        {
            AddMd5Name(assets, "Dialog");

            // Dialog rows are keyed by Idx, and the first row read wins.
            mDialogCached = new Dictionary<int, CDialog>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始化对话表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CDialog row = new CDialog();
                row.Serialize(ios);

                if (!mDialogCached.ContainsKey(row.Idx))
                {
                    mDialogCached.Add(row.Idx, row);
                }

            }
        } 
        else if (assets== TUtils.MDEncode("GameConst"))
        {
            AddMd5Name(assets, "GameConst");

            // GameConst rows are keyed by Name instead of Idx, because GetGameConstNoCopy looks
            // constants up by name.
            mGameConstCached = new Dictionary<string, CGameConst>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始GameConst表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CGameConst gameconst = new CGameConst();
                gameconst.Serialize(ios);

                // A repeated Name keeps the first constant read; the later one is discarded after
                // being deserialized.
                if (!mGameConstCached.ContainsKey(gameconst.Name))
                    mGameConstCached.Add(gameconst.Name, gameconst);
            }

        }
        else if (assets== TUtils.MDEncode("Species"))
        {
            AddMd5Name(assets, "Species");

            // Species rows are keyed by Type, so two rows with the same Type collapse to the first
            // one read.
            mSpeciesCached = new Dictionary<int, CSpecies>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始Species表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CSpecies row = new CSpecies();
                row.Serialize(ios);

                if (!mSpeciesCached.ContainsKey(row.Type))
                {
                    mSpeciesCached.Add(row.Type, row);
                }

            }           
        }
        else if (assets == TUtils.MDEncode("Food"))
        {
            AddMd5Name(assets, "Food");

            // Food rows are keyed by Idx, and the first row read wins.
            mFoodCached = new Dictionary<int, CFood>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始Food表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CFood foodRow = new CFood();
                foodRow.Serialize(ios);

                if (!mFoodCached.ContainsKey(foodRow.Idx))
                {
                    mFoodCached.Add(foodRow.Idx, foodRow);
                }

            }
        } 
        else if (assets== TUtils.MDEncode("TeamLevelUp"))
        {
            AddMd5Name(assets, "TeamLevelUp");

            // TeamLevelUp rows are keyed by Level.
            mTeamLevelUpCached = new Dictionary<int, CTeamLevelUp>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始TeamLevelUp表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CTeamLevelUp row = new CTeamLevelUp();
                row.Serialize(ios);

                // A repeated Level keeps the first row read, so GetCTeamLevelUpByNoCopy always
                // sees the earliest definition of a level.
                if (!mTeamLevelUpCached.ContainsKey(row.Level))
                {
                    mTeamLevelUpCached.Add(row.Level, row);
                }

            }
        } 
        else if (assets== TUtils.MDEncode("Hero"))
        {
            AddMd5Name(assets, "Hero");

            // Hero rows are keyed by Idx and read back by GetCHeroNoCopy.
            mHeroCached = new Dictionary<int, CHero>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始英雄配置表:{0}条,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CHero heroRow = new CHero();
                heroRow.Serialize(ios);

                if (!mHeroCached.ContainsKey(heroRow.Idx))
                {
                    mHeroCached.Add(heroRow.Idx, heroRow);
                }

            }
        }
        else if (assets == TUtils.MDEncode("HeroLevelUp"))
        {
            AddMd5Name(assets, "HeroLevelUp");

            // HeroLevelUp rows are keyed by Level rather than Idx.
            mHeroLevelUpCached = new Dictionary<int, CHeroLevelUp>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始成长表:{0}条,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CHeroLevelUp heroLevelUpRow = new CHeroLevelUp();
                heroLevelUpRow.Serialize(ios);

                // The first row read for a level wins; a later row with the same Level is dropped.
                if (!mHeroLevelUpCached.ContainsKey(heroLevelUpRow.Level))
                {
                    mHeroLevelUpCached.Add(heroLevelUpRow.Level, heroLevelUpRow);
                }

            }
        }

        else if (assets== TUtils.MDEncode("LobbyDialogue"))
        {
            AddMd5Name(assets, "LobbyDialogue");

            // LobbyDialogue rows are keyed by their Name string.
            mLobbyDialogueCached = new Dictionary<string, CLobbyDialogue>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始大厅对话表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CLobbyDialogue row = new CLobbyDialogue();
                row.Serialize(ios);

                if (!mLobbyDialogueCached.ContainsKey(row.Name))
                {
                    mLobbyDialogueCached.Add(row.Name, row);
                }

            }
        }
        else if (assets== TUtils.MDEncode("Career"))
        {
            AddMd5Name(assets, "Career");

            // Career rows are indexed three ways: by Idx, by CareerSort and by Type. All three are
            // rebuilt together.
            mCareerCached = new Dictionary<int, CCareer>();
            mCareerBySortCached = new Dictionary<int, List<CCareer>>();
            mCareerByTypeCached = new Dictionary<int, List<CCareer>>();
            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始Career表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CCareer row = new CCareer();
                row.Serialize(ios);

                if (!mCareerCached.ContainsKey(row.Idx))
                {
                    mCareerCached.Add(row.Idx, row);
                }
                // Each row is appended to its CareerSort list and its Type list whether or not its
                // Idx was a duplicate, so both list kinds follow stream order. For example, rows A
                // then B, both with CareerSort 2, give the list [A, B], and
                // GetFirstCCareerBySortNoCopy(2) returns A.
                if (!mCareerBySortCached.ContainsKey(row.CareerSort))
                {
                    mCareerBySortCached.Add(row.CareerSort, new List<CCareer>() { row });
                }
                else
                    mCareerBySortCached[row.CareerSort].Add(row);
                if (!mCareerByTypeCached.ContainsKey(row.Type))
                {
                    mCareerByTypeCached.Add(row.Type, new List<CCareer>() {row});
                }else
                    mCareerByTypeCached[row.Type].Add(row);
            }
        
        } 
        else if (assets == TUtils.MDEncode("HeroPrefix"))
        {
            AddMd5Name(assets, "HeroPrefix");

            mHeroPrefixCached = new Dictionary<int, CHeroPrefix>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始HeroPrefix表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CHeroPrefix row = new CHeroPrefix();
                row.Serialize(ios);

                // HeroPrefix rows are keyed by Sort, and the first row read for a Sort wins.
                if (!mHeroPrefixCached.ContainsKey(row.Sort))
                {
                    mHeroPrefixCached.Add(row.Sort, row);
                }

            }
        } 
        else if (assets== TUtils.MDEncode("CareerEvent"))
        {
            AddMd5Name(assets, "CareerEvent");

            // CareerEvent rows are keyed by Idx.
            mCareerEventCached = new Dictionary<int, CCareerEvent>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始CareerEvent表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CCareerEvent row = new CCareerEvent();
                row.Serialize(ios);

                if (!mCareerEventCached.ContainsKey(row.Idx))
                {
                    mCareerEventCached.Add(row.Idx, row);
                }

            }
        } 
        else if (assets== TUtils.MDEncode("CareerLevel"))
        {
            AddMd5Name(assets, "CareerLevel");

            mCareerLevelCached = new Dictionary<int, CCareerLevel>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始CareerLevel表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CCareerLevel row = new CCareerLevel();
                row.Serialize(ios);

                // The composite key means two rows with the same Type and Level collide, and only
                // the first one read is stored.
                int key = CCareerLevel.GetKey(row.Type,row.Level);
                if (!mCareerLevelCached.ContainsKey(key))
                {
                    mCareerLevelCached.Add(key, row);
                }

            }
        }
        else if (assets== TUtils.MDEncode("CareerResult"))
        {
            AddMd5Name(assets, "CareerResult");

            // CareerResult rows are keyed by Idx.
            mCareerResultCached = new Dictionary<int, CCareerResult>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始CareerResult表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CCareerResult row = new CCareerResult();
                row.Serialize(ios);

                if (!mCareerResultCached.ContainsKey(row.Idx))
                {
                    mCareerResultCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("Spell"))
        {
            AddMd5Name(assets, "Spell");

            // Spell rows are keyed by Idx and read by GetCSpellNoCopy.
            mSpellCached = new Dictionary<int, CSpell>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始技能表:{0}条,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CSpell spellRow = new CSpell();
                spellRow.Serialize(ios);

                if (!mSpellCached.ContainsKey(spellRow.Idx))
                {
                    mSpellCached.Add(spellRow.Idx, spellRow);
                }

            }
        }
        else if (assets== TUtils.MDEncode("SubSpell"))
        {
            AddMd5Name(assets, "SubSpell");

            // SubSpell rows are keyed by Idx.
            mSubSpellCached = new Dictionary<int, CSubSpell>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始SubSpell表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CSubSpell row = new CSubSpell();
                row.Serialize(ios);

                if (!mSubSpellCached.ContainsKey(row.Idx))
                {
                    mSubSpellCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets== TUtils.MDEncode("SpellAction"))
        {
            AddMd5Name(assets, "SpellAction");

            // SpellAction rows are keyed by Name; GetSpellActionByNoCopy must be given the same
            // string.
            mSpellActionCached = new Dictionary<string, SpellAction>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始SpellAction表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                SpellAction row = new SpellAction();
                row.Serialize(ios);


                if (!mSpellActionCached.ContainsKey(row.Name))
                {
                    mSpellActionCached.Add(row.Name, row);
                }

            }
        } 
        else if (assets == TUtils.MDEncode("SpellEffect"))
        {
            AddMd5Name(assets, "SpellEffect");

            // SpellEffect rows are keyed by Name as well.
            mSpellEffectCached = new Dictionary<string, SpellEffect>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始SpellEffect表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                SpellEffect row = new SpellEffect();
                row.Serialize(ios);

                if (!mSpellEffectCached.ContainsKey(row.Name))
                {
                    mSpellEffectCached.Add(row.Name, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("BattleSetting"))
        {
            AddMd5Name(assets, "BattleSetting");

            // BattleSetting rows are keyed by Idx.
            mBattleSettingCached = new Dictionary<int, CBattleSetting>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始BattleSetting表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CBattleSetting row = new CBattleSetting();
                row.Serialize(ios);

                if (!mBattleSettingCached.ContainsKey(row.Idx))
                {
                    mBattleSettingCached.Add(row.Idx, row);
                }

            }

        } 
        else if (assets== TUtils.MDEncode("HeroWrap"))
        {
            AddMd5Name(assets, "CHeroWrap");

            // HeroWrap rows are keyed by Idx and read by GetCHeroWrapNoCopy.
            mCHeroWrapCached = new Dictionary<int, CHeroWrap>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始CHeroWrap表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CHeroWrap row = new CHeroWrap();
                row.Serialize(ios);

                if (!mCHeroWrapCached.ContainsKey(row.Idx))
                {
                    mCHeroWrapCached.Add(row.Idx, row);
                }
            }
        } 
        else if (assets== TUtils.MDEncode("Weather"))
        {
            AddMd5Name(assets, "CWeather");

            // Weather is indexed by Idx and by Type; the two dictionaries are replaced together.
            mCWeatherCached = new Dictionary<int, CWeather>();
            mCWeatherTypeCached = new Dictionary<int, CWeather>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始CWeather表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CWeather row = new CWeather();
                row.Serialize(ios);

                // Every row goes into the Idx index. It enters the Type index only if its Type is
                // new, so a later row of a Type already seen can be reached by Idx alone.
                if (!mCWeatherCached.ContainsKey(row.Idx))
                {
                    mCWeatherCached.Add(row.Idx, row);
                }
                if (!mCWeatherTypeCached.ContainsKey(row.Type))
                {
                    mCWeatherTypeCached.Add(row.Type, row);
                }
            }
        } 
        else if (assets == TUtils.MDEncode("FoodFruit"))
        {
            AddMd5Name(assets, "FoodFruit");

            // FoodFruit rows are keyed by Idx.
            mCFoodFruitCached = new Dictionary<int, CFoodFruit>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始FoodFruit表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CFoodFruit row = new CFoodFruit();
                row.Serialize(ios);

                if (!mCFoodFruitCached.ContainsKey(row.Idx))
                {
                    mCFoodFruitCached.Add(row.Idx, row);
                }
            }

        } 
        else if (assets== TUtils.MDEncode("FoodPot"))
        {
            AddMd5Name(assets, "FoodPot");

            // FoodPot rows are keyed by Idx. GetCFoodPotAllNoCopy returns this dictionary itself,
            // so callers that kept the old one go on seeing it after a reload.
            mCFoodPotCached = new Dictionary<int, CFoodPot>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始FoodPot表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CFoodPot row = new CFoodPot();
                row.Serialize(ios);

                if (!mCFoodPotCached.ContainsKey(row.Idx))
                {
                    mCFoodPotCached.Add(row.Idx, row);
                }

            }
        } 
        else if (assets== TUtils.MDEncode("FoodKitchen"))
        {
            AddMd5Name(assets, "FoodKitchen");

            // FoodKitchen rows are keyed by kitchen Level rather than Idx.
            mCFoodKitchenCached = new Dictionary<int, CFoodKitchen>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始FoodKitchen表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CFoodKitchen row = new CFoodKitchen();
                row.Serialize(ios);

                if (!mCFoodKitchenCached.ContainsKey(row.Level))
                {
                    mCFoodKitchenCached.Add(row.Level, row);
                }

            }
        }
        else if (assets== TUtils.MDEncode("FoodSeed"))
        {
            AddMd5Name(assets, "FoodSeed");

            // FoodSeed rows are keyed by Idx.
            mCFoodSeedCached = new Dictionary<int, CFoodSeed>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始FoodSeed表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CFoodSeed row = new CFoodSeed();
                row.Serialize(ios);

                if (!mCFoodSeedCached.ContainsKey(row.Idx))
                {
                    mCFoodSeedCached.Add(row.Idx, row);
                }

            }
        } 
        else if (assets== TUtils.MDEncode("FoodPlantLevel"))
        {
            AddMd5Name(assets, "FoodPlantLevel");

            // FoodPlantLevel rows get a composite (Type, Level) index and an Idx index, both
            // rebuilt here.
            mCFoodPlantLevelCached = new Dictionary<int, CFoodPlantLevel>();
            mCPlantLevelSortCached = new Dictionary<int, CFoodPlantLevel>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始FoodPlantLevel表:{0}项,{1}", count, ConfigCount));
            for (var i = 0; i < count; i++)
            {
                CFoodPlantLevel row = new CFoodPlantLevel();
                row.Serialize(ios);

                // The composite key makes each pair of plant type and level unique, and the first
                // row read for a pair wins.
                int key = CFoodPlantLevel.GetPlantLevelKey(row.Type,row.Level);
                if (!mCFoodPlantLevelCached.ContainsKey(key))
                {
                    mCFoodPlantLevelCached.Add(key, row);
                }

                // The Idx index holds every row with a distinct Idx, including rows whose (Type,
                // Level) pair was dropped from the composite index. GetNextUnLockLevelNoCopy scans
                // it.
                if (!mCPlantLevelSortCached.ContainsKey(row.Idx))
                {
                    mCPlantLevelSortCached.Add(row.Idx, row);
                }

            }
        } 
        else if (assets== TUtils.MDEncode("Travel"))
        {
            AddMd5Name(assets, "Travel");

            // Travel rows are keyed by Idx. GetCTravelAllNoCopy and GetCTravelIdAll enumerate this
            // map.
            mCTravelCached = new Dictionary<int, CTravel>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始Travel表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CTravel row = new CTravel();
                row.Serialize(ios);

                if (!mCTravelCached.ContainsKey(row.Idx))
                {
                    mCTravelCached.Add(row.Idx, row);
                }

            }
        } 
        else if (assets == TUtils.MDEncode("TravelEvent"))
        {
            AddMd5Name(assets, "TravelEvent");

            // TravelEvent rows are keyed by Idx.
            mCTravelEventCached = new Dictionary<int, CTravelEvent>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始TravelEvent表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CTravelEvent row = new CTravelEvent();
                row.Serialize(ios);

                if (!mCTravelEventCached.ContainsKey(row.Idx))
                {
                    mCTravelEventCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("TravelSmallEvent"))
        {
            AddMd5Name(assets, "TravelSmallEvent");

            // TravelSmallEvent rows are keyed by Idx.
            mCTravelSmallEventCached = new Dictionary<int, CTravelSmallEvent>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始TravelSmallEvent表:{0}项,{1}", count, ConfigCount));

            for (var i = 0; i < count; i++)
            {
                CTravelSmallEvent row = new CTravelSmallEvent();
                row.Serialize(ios);

                if (!mCTravelSmallEventCached.ContainsKey(row.Idx))
                {
                    mCTravelSmallEventCached.Add(row.Idx, row);
                }

            }
        }
        else if(assets == TUtils.MDEncode("Recharge"))
        {
            AddMd5Name(assets, "Recharge");

            // Recharge rows are keyed by Idx. The month-card getter and the list getter scan the
            // values by Type.
            mRechargeCached = new Dictionary<int, CRecharge>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始Recharge表:{0}项", count));
            for (var i = 0; i < count; i++)
            {
                CRecharge row = new CRecharge();
                row.Serialize(ios);

                if(!mRechargeCached.ContainsKey(row.Idx))
                {
                    mRechargeCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets== TUtils.MDEncode("BookCareer"))
        {
            AddMd5Name(assets, "BookCareer");

            // BookCareer is indexed by Idx and by the (Species, CareerSort) key, and both are
            // replaced together.
            mCBookCareerCached = new Dictionary<int, CBookCareer>();
            mCBookCareerKeyCached = new Dictionary<int, CBookCareer>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始BookCareer表:{0}项", count));
            // IsDisplay rows are counted as they stream in, including rows later dropped as
            // duplicate Idx or key. The total is stored in GameConstUtils.num_career_book after
            // the loop.
            int num_career_book = 0;
            for (var i = 0; i < count; i++)
            {
                CBookCareer row = new CBookCareer();
                row.Serialize(ios);

                if (row.IsDisplay)
                    num_career_book++;
                if (!mCBookCareerCached.ContainsKey(row.Idx))
                {
                    mCBookCareerCached.Add(row.Idx, row);
                }
                // Rows with CareerSort 0 are the ones that GetCBookCareerBySpeciesNoCopy returns,
                // and also the fallback of GetCBookCareerByIdxNoCopy(species, careerIdx).
                int key = CBookCareer.GetKey(row.Species,row.CareerSort);
                if (!mCBookCareerKeyCached.ContainsKey(key))
                {
                    mCBookCareerKeyCached.Add(key, row);
                }
            }
            GameConstUtils.num_career_book = num_career_book;
        } 
        else if (assets== TUtils.MDEncode("Item"))
        {
            AddMd5Name(assets, "Item");

            // Item rows are keyed by Idx. GetItemsAll enumerates this map.
            mItemCached = new Dictionary<int, CItem>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始item表:{0}条", count));

            for (var i = 0; i < count; i++)
            {
                CItem item = new CItem();
                item.Serialize(ios);

                if (!mItemCached.ContainsKey(item.Idx))
                {
                    mItemCached.Add(item.Idx, item);
                }
                // Recruit items are also indexed by EffectMisc[0]. Such a row must carry at least
                // one EffectMisc entry, or the index access throws and the rest of the table is
                // not read.
                if (item.EffectType == CItem.ItemEffectType.Recruit)
                {
                    mItemRecruitCached[item.EffectMisc[0]] = item;
                }
            }
        }
        else if (assets == TUtils.MDEncode("CupRace"))
        {
            AddMd5Name(assets, "CupRace");

            // CupRace rows are indexed by Sort here, and by Idx in mCCupRaceIdxCached.
            mCCupRaceSortCached = new Dictionary<int, CCupRace>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始CupRace表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CCupRace row = new CCupRace();
                row.Serialize(ios);

                // The first row read for a Sort wins. GetCCupRaceAllNoCopy lists this index, so a
                // row that loses on Sort is left out of that list.
                if (!mCCupRaceSortCached.ContainsKey(row.Sort))
                {
                    mCCupRaceSortCached.Add(row.Sort, row);
                }

                if (!mCCupRaceIdxCached.ContainsKey(row.Idx))
                {
                    mCCupRaceIdxCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("ServerSetting"))
        {
            AddMd5Name(assets, "ServerSetting");

            // ServerSetting rows are keyed by Idx.
            mCServerSettingCached = new Dictionary<int, CServerSetting>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始ServerSetting表:{0}条", count));
            for(var i=0;i<count;i++)
            {
                CServerSetting row = new CServerSetting();
                row.Serialize(ios);

                if(!mCServerSettingCached.ContainsKey(row.Idx))
                {
                    mCServerSettingCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("Mail"))
        {
            AddMd5Name(assets, "Mail");

            // Mail rows are keyed by Idx.
            mCMailCached = new Dictionary<int, CMail>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始Mail表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CMail row = new CMail();
                row.Serialize(ios);

                if (!mCMailCached.ContainsKey(row.Idx))
                {
                    mCMailCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("DoubleRace"))
        {
            AddMd5Name(assets, "DoubleRace");

            // DoubleRace rows are indexed by Sort here, and by Idx in mCDoubleRaceIdCached.
            mCDoubleRaceSortCached = new Dictionary<int, CDoubleRace>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始DoubleRace表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CDoubleRace row = new CDoubleRace();
                row.Serialize(ios);

                // The first row read for a Sort wins; GetCDoubleRaceByType scans only this index.
                if (!mCDoubleRaceSortCached.ContainsKey(row.Sort))
                {
                    mCDoubleRaceSortCached.Add(row.Sort, row);
                }

                if (!mCDoubleRaceIdCached.ContainsKey(row.Idx))
                {
                    mCDoubleRaceIdCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("DevelopRace"))
        {
            AddMd5Name(assets, "DevelopRace");

            // DevelopRace rows are keyed by Idx. GetCDevelopRaceList filters them by Type.
            mCDevelopRaceCached = new Dictionary<int, CDevelopRace>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始DevelopRace表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CDevelopRace row = new CDevelopRace();
                row.Serialize(ios);

                if (!mCDevelopRaceCached.ContainsKey(row.Idx))
                {
                    mCDevelopRaceCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("SpellBook"))
        {
            AddMd5Name(assets, "SpellBook");

            // SpellBook rows are keyed by Idx.
            mCSpellBookCached = new Dictionary<int, CSpellBook>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始SpellBook表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CSpellBook row = new CSpellBook();
                row.Serialize(ios);

                if (!mCSpellBookCached.ContainsKey(row.Idx))
                {
                    mCSpellBookCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("BookEvent"))
        {
            AddMd5Name(assets, "BookEvent");

            // BookEvent rows are indexed by Sort here, and by Idx in mCBookEventCached.
            mCBookEventSortCached = new Dictionary<int, CBookEvent>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始BookEvent表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CBookEvent row = new CBookEvent();
                row.Serialize(ios);

                if (!mCBookEventSortCached.ContainsKey(row.Sort))
                {
                    mCBookEventSortCached.Add(row.Sort, row);
                }

                if (!mCBookEventCached.ContainsKey(row.Idx))
                {
                    mCBookEventCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("Train"))
        {
            AddMd5Name(assets, "Train");

            // Train rows are keyed by the combination of type and level.
            mCTrainCached = new Dictionary<int, CTrain>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始Train表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CTrain row = new CTrain();
                row.Serialize(ios);

                // GetCTrainNoCopy builds the same key from its arguments. Two rows with the same
                // Type and Level keep the first one read.
                int key = CTrain.GetTrainKey(row.Type, row.Level);
                if (!mCTrainCached.ContainsKey(key))
                {
                    mCTrainCached.Add(key, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("Prestige"))
        {
            AddMd5Name(assets, "Prestige");

            // Prestige rows are indexed by Idx and by the (Type, Level) key.
            mCPrestigeCached = new Dictionary<int, CPrestige>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始Prestige表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CPrestige row = new CPrestige();
                row.Serialize(ios);

                if (!mCPrestigeCached.ContainsKey(row.Idx))
                {
                    mCPrestigeCached.Add(row.Idx, row);
                }
                // Composite key: a repeated (Type, Level) pair keeps the first row, and
                // GetCPrestigeDictNoCopy sees only the rows kept here.
                int key = CPrestige.GetKey(row.Type, row.Level);
                if (!mCPrestigeKeyCached.ContainsKey(key))
                {
                    mCPrestigeKeyCached.Add(key, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("PrestigeQuest"))
        {
            AddMd5Name(assets, "PrestigeQuest");

            // PrestigeQuest rows are keyed by Idx. GetCPrestigeQuestByTravelId filters them by
            // Map.
            mCPrestigeQuestCached = new Dictionary<int, CPrestigeQuest>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始PrestigeQuest表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CPrestigeQuest row = new CPrestigeQuest();
                row.Serialize(ios);

                if (!mCPrestigeQuestCached.ContainsKey(row.Idx))
                {
                    mCPrestigeQuestCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("Work"))
        {
            AddMd5Name(assets, "Work");

            // Work rows are keyed by Idx.
            mCWorkCached = new Dictionary<int, CWork>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始Work表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CWork row = new CWork();
                row.Serialize(ios);

                if (!mCWorkCached.ContainsKey(row.Idx))
                {
                    mCWorkCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("WorkGroup"))
        {
            AddMd5Name(assets, "WorkGroup");

            // WorkGroup rows are keyed by Idx. The group getters filter them by Sort.
            mCWorkGroupCached = new Dictionary<int, CWorkGroup>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始WorkGroup表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CWorkGroup row = new CWorkGroup();
                row.Serialize(ios);

                if (!mCWorkGroupCached.ContainsKey(row.Idx))
                {
                    mCWorkGroupCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("Expedition"))
        {
            AddMd5Name(assets, "Expedition");

            // Expedition rows are keyed by Idx.
            mCExpeditionCached = new Dictionary<int, CExpedition>();

            short count = ios.ReadInt16();
            TDebug.LogWarning(string.Format("初始Expedition表:{0}条", count));
            for (var i = 0; i < count; i++)
            {
                CExpedition row = new CExpedition();
                row.Serialize(ios);

                if (!mCExpeditionCached.ContainsKey(row.Idx))
                {
                    mCExpeditionCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("Loot"))
        {
            AddMd5Name(assets, "Loot");

            // Loot rows are keyed by Idx.
            mLootCached = new Dictionary<int, CLoot>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始掉落表:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CLoot row = new CLoot();
                row.Serialize(ios);

                if (!mLootCached.ContainsKey(row.Idx))
                {
                    mLootCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("AttSpell"))
        {
            AddMd5Name(assets, "AttSpell");

            // AttSpell rows are keyed by Idx.
            mCAttSpellCached = new Dictionary<int, CAttSpell>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("初始AttSpell表:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CAttSpell row = new CAttSpell();
                row.Serialize(ios);

                if (!mCAttSpellCached.ContainsKey(row.Idx))
                {
                    mCAttSpellCached.Add(row.Idx, row);
                }

            }
        } else if(assets == TUtils.MDEncode("GuideStep"))
        {
            AddMd5Name(assets, "GuideStep");

            // GuideStep rows are keyed by their Step number rather than Idx.
            mGuideStepCached = new Dictionary<int, CGuideStep>();

            short count = ios.ReadInt16();
             
            TDebug.LogWarning(string.Format("GuideStep:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CGuideStep row = new CGuideStep();
                row.Serialize(ios);
                
                // The first row read for a Step wins.
                if (!mGuideStepCached.ContainsKey(row.Step))
                {
                    mGuideStepCached.Add(row.Step, row);
                }

            }
            // Only when PlatformUtils.EnviormentTy is Editor, and only after the whole table has
            // been read, is GetConditionHash called on each stored step. Its return value is
            // discarded.
            if(PlatformUtils.EnviormentTy == EnviormentType.Editor)
            {
                foreach(var _row in mGuideStepCached)
                {
                    _row.Value.GetConditionHash();
                }
            }
                
        }
        else if (assets == TUtils.MDEncode("Commodity"))
        {
            AddMd5Name(assets, "Commodity");

            // Commodity rows are keyed by Idx.
            mCCommodityCached = new Dictionary<int, CCommodity>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CCommodity:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CCommodity row = new CCommodity();
                row.Serialize(ios);

                if (!mCCommodityCached.ContainsKey(row.Idx))
                {
                    mCCommodityCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("Guess"))
        {
            AddMd5Name(assets, "Guess");

            // Guess rows are keyed by Idx.
            mCGuessCached = new Dictionary<int, CGuess>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CGuess:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CGuess row = new CGuess();
                row.Serialize(ios);

                if (!mCGuessCached.ContainsKey(row.Idx))
                {
                    mCGuessCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("Medal"))
        {
            AddMd5Name(assets, "Medal");

            // Medal rows are keyed by Idx. GetCMedalNoCopy swaps id 0 for a default before looking
            // up.
            mCMedalCached = new Dictionary<int, CMedal>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CMedal:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CMedal row = new CMedal();
                row.Serialize(ios);

                if (!mCMedalCached.ContainsKey(row.Idx))
                {
                    mCMedalCached.Add(row.Idx, row);
                }
            }
        }
        else if (assets == TUtils.MDEncode("Achievement"))
        {
            AddMd5Name(assets, "Achievement");

            // Achievement rows are indexed by Idx and by the (ConType, ConParam) key.
            mCAchievementCached = new Dictionary<int, CAchievement>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CAchievement:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CAchievement row = new CAchievement();
                row.Serialize(ios);

                if (!mCAchievementCached.ContainsKey(row.Idx))
                {
                    mCAchievementCached.Add(row.Idx, row);
                }
                // Rows with ConType DevelopRaceGroup can be reached by Idx only, so the (ConEnum,
                // int) overload of GetCAchievementNoCopy cannot return them.
                if (row.ConType != CAchievement.ConEnum.DevelopRaceGroup)
                {
                    long key = CAchievement.GetAchievementKey(row.ConType, row.ConParam);
                    if (!mCAchievementKeyCached.ContainsKey(key))
                    {
                        mCAchievementKeyCached.Add(key, row);
                    }
                }

            }
        } else if (assets == TUtils.MDEncode("AchieveReward"))
        {
                        AddMd5Name(assets, "AchieveReward");

            // AchieveReward rows are keyed by Point, and a repeated Point keeps the first row.
            mAchieveRewardCached = new Dictionary<int, CAchieveReward>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("AchieveReward:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CAchieveReward row = new CAchieveReward();
                row.Serialize(ios);

                if (!mAchieveRewardCached.ContainsKey(row.Point))
                {
                    mAchieveRewardCached.Add(row.Point, row);
                }

            }
        } else if (assets == TUtils.MDEncode("RaceHistory"))
        {
                        AddMd5Name(assets, "RaceHistory");

            // RaceHistory rows are keyed by Idx.
            mCRaceHistoryCached = new Dictionary<int, CRaceHistory>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CRaceHistory:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CRaceHistory row = new CRaceHistory();
                row.Serialize(ios);

                if (!mCRaceHistoryCached.ContainsKey(row.Idx))
                {
                    mCRaceHistoryCached.Add(row.Idx, row);
                }

            }
        } else if (assets == TUtils.MDEncode("RecruitMap"))
        {
                        AddMd5Name(assets, "RecruitMap");

            // RecruitMap rows are keyed by Idx.
            mCRecruitMapCached = new Dictionary<int, CRecruitMap>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CRecruitMap:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CRecruitMap row = new CRecruitMap();
                row.Serialize(ios);

                if (!mCRecruitMapCached.ContainsKey(row.Idx))
                {
                    mCRecruitMapCached.Add(row.Idx, row);
                }

            }
        } else if (assets == TUtils.MDEncode("Decorate"))
        {
                        AddMd5Name(assets, "Decorate");

            // Decorate rows are indexed by Idx and by Sort, and both are replaced together.
            mCDecorateCached = new Dictionary<int, CDecorate>();
            mCDecorateSortCached = new Dictionary<int, CDecorate>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CDecorate:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CDecorate row = new CDecorate();
                row.Serialize(ios);

                if (!mCDecorateCached.ContainsKey(row.Idx))
                {
                    mCDecorateCached.Add(row.Idx, row);
                }
                // The Sort index is the one GetDecorateAdd sums over, so a row that loses on Sort
                // contributes nothing there.
                if (!mCDecorateSortCached.ContainsKey(row.Sort))
                {
                    mCDecorateSortCached.Add(row.Sort, row);
                }

            }
        } else if (assets == TUtils.MDEncode("FoodRecipe"))
        {
                        AddMd5Name(assets, "FoodRecipe");

            // FoodRecipe rows are keyed by Idx. GetFoodRecipeNoCopy scans all of them for a colour
            // match.
            mCFoodRecipeCached = new Dictionary<int, CFoodRecipe>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CFoodRecipe:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CFoodRecipe row = new CFoodRecipe();
                row.Serialize(ios);

                if (!mCFoodRecipeCached.ContainsKey(row.Idx))
                {
                    mCFoodRecipeCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("MindTreeMap"))
        {
            AddMd5Name(assets, "MindTreeMap");

            // MindTreeMap rows are keyed by Idx.
            mMindTreeMapCached = new Dictionary<int, CMindTreeMap>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CMindTreeMap:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CMindTreeMap row = new CMindTreeMap();
                row.Serialize(ios);

                if (!mMindTreeMapCached.ContainsKey(row.Idx))
                {
                    mMindTreeMapCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("BookFood"))
        {
            AddMd5Name(assets, "BookFood");

            // BookFood rows are keyed by Idx.
            mCBookFoodCached = new Dictionary<int, CBookFood>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CBookFood:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CBookFood row = new CBookFood();
                row.Serialize(ios);

                if (!mCBookFoodCached.ContainsKey(row.Idx))
                {
                    mCBookFoodCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("CareerBless"))
        {
            AddMd5Name(assets, "CareerBless");

            // CareerBless rows are keyed by Idx.
            mCCareerBlessCached = new Dictionary<int, CCareerBless>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CCareerBless:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CCareerBless row = new CCareerBless();
                row.Serialize(ios);

                if (!mCCareerBlessCached.ContainsKey(row.Idx))
                {
                    mCCareerBlessCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("CareerPassLevel"))
        {
            AddMd5Name(assets, "CareerPassLevel");

            // CareerPassLevel rows are keyed by Type, one row per career type.
            mCCareerPassLevelCached = new Dictionary<int, CCareerPassLevel>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CCareerPassLevel:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CCareerPassLevel row = new CCareerPassLevel();
                row.Serialize(ios);

                if (!mCCareerPassLevelCached.ContainsKey(row.Type))
                {
                    mCCareerPassLevelCached.Add(row.Type, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("Encyclopedias"))
        {
            AddMd5Name(assets, "Encyclopedias");

            // The three Encyclopedias indexes are rebuilt together, so after a reload the
            // function, page and Idx views all come from the same rows.
            mCEncyclopediasCached = new Dictionary<int, CEncyclopedias>();
            mCEncyclopediasFuncCached = new Dictionary<CEncyclopedias.FuncEnum, CEncyclopedias>();
            mCEncyclopediasPageCached = new Dictionary<int, CEncyclopedias>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CEncyclopedias:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CEncyclopedias row = new CEncyclopedias();
                row.Serialize(ios);

                if (!mCEncyclopediasCached.ContainsKey(row.Idx))
                {
                    mCEncyclopediasCached.Add(row.Idx, row);
                }
                // 目录行只进总表;正文行按Page排页,每个功能记下它页码最小的一页
                if (!row.Catalog)
                {
                    if (!mCEncyclopediasPageCached.ContainsKey(row.Page))
                    {
                        mCEncyclopediasPageCached.Add(row.Page, row);
                    }
                    CEncyclopedias first;
                    // The strict less-than means that among rows tied on the lowest Page, the
                    // first one read is kept. For example, rows for one OnlyId on pages 5, 3 and
                    // 3, in that order, leave the first page-3 row.
                    if (!mCEncyclopediasFuncCached.TryGetValue(row.OnlyId, out first) || row.Page < first.Page)
                    {
                        mCEncyclopediasFuncCached[row.OnlyId] = row;
                    }
                }

            }
        }
        else if (assets == TUtils.MDEncode("MapData"))
        {
            AddMd5Name(assets, "MapData");

            // MapData rows are keyed by Idx.
            mCMapDataCached = new Dictionary<int, CMapData>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CMapData:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CMapData row = new CMapData();
                row.Serialize(ios);

                if (!mCMapDataCached.ContainsKey(row.Idx))
                {
                    mCMapDataCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("MapEvent"))
        {
            AddMd5Name(assets, "MapEvent");

            // MapEvent rows are keyed by Idx.
            mCMapEventCached = new Dictionary<int, CMapEvent>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CMapEvent:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CMapEvent row = new CMapEvent();
                row.Serialize(ios);

                if (!mCMapEventCached.ContainsKey(row.Idx))
                {
                    mCMapEventCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("ModuleOpen"))
        {
            AddMd5Name(assets, "ModuleOpen");

            // ModuleOpen rows are keyed by their Function enum, and the first row read for a
            // Function wins.
            mCModuleOpenCached = new Dictionary<CModuleOpen.FunctionEnum, CModuleOpen>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CModuleOpen:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CModuleOpen row = new CModuleOpen();
                row.Serialize(ios);

                if (!mCModuleOpenCached.ContainsKey(row.Function))
                {
                    mCModuleOpenCached.Add(row.Function, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("SeasonPass"))
        {
            AddMd5Name(assets, "SeasonPass");

            // SeasonPass rows are keyed by Idx.
            mCSeasonPassCached = new Dictionary<int, CSeasonPass>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CSeasonPass:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CSeasonPass row = new CSeasonPass();
                row.Serialize(ios);

                if (!mCSeasonPassCached.ContainsKey(row.Idx))
                {
                    mCSeasonPassCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("SeasonPassLevel"))
        {
            AddMd5Name(assets, "SeasonPassLevel");

            // The level list is rebuilt from empty on each load.
            mCSeasonPassLevelList = new List<CSeasonPassLevel>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CSeasonPassLevel:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CSeasonPassLevel row = new CSeasonPassLevel();
                row.Serialize(ios);

                // Rows are added without any duplicate check, so two rows with the same Level both
                // stay in the list.
                mCSeasonPassLevelList.Add(row);
            }
            // 按Level升序,按经验查等级时从高往低找
            mCSeasonPassLevelList.Sort((CSeasonPassLevel x, CSeasonPassLevel y) => { return x.Level.CompareTo(y.Level); });
        }
        else if (assets == TUtils.MDEncode("Tower"))
        {
            AddMd5Name(assets, "Tower");

            // Tower rows are keyed by tower Level.
            mCTowerCached = new Dictionary<int, CTower>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CTower:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CTower row = new CTower();
                row.Serialize(ios);

                // A repeated Level keeps the first row read.
                if (!mCTowerCached.ContainsKey(row.Level))
                {
                    mCTowerCached.Add(row.Level, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("TrainSpMap"))
        {
            AddMd5Name(assets, "TrainSpMap");

            // TrainSpMap rows are keyed by Idx.
            mCTrainSpMapCached = new Dictionary<int, CTrainSpMap>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CTrainSpMap:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CTrainSpMap row = new CTrainSpMap();
                row.Serialize(ios);

                if (!mCTrainSpMapCached.ContainsKey(row.Idx))
                {
                    mCTrainSpMapCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("TrainSpMember"))
        {
            AddMd5Name(assets, "TrainSpMember");

            // TrainSpMember rows are keyed by Idx.
            mCTrainSpMemberCached = new Dictionary<int, CTrainSpMember>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CTrainSpMember:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CTrainSpMember row = new CTrainSpMember();
                row.Serialize(ios);

                if (!mCTrainSpMemberCached.ContainsKey(row.Idx))
                {
                    mCTrainSpMemberCached.Add(row.Idx, row);
                }

            }
        }
        else if (assets == TUtils.MDEncode("TravelSpecEvent"))
        {
            AddMd5Name(assets, "TravelSpecEvent");

            // TravelSpecEvent rows are keyed by Idx.
            mCTravelSpecEventCached = new Dictionary<int, CTravelSpecEvent>();

            short count = ios.ReadInt16();

            TDebug.LogWarning(string.Format("CTravelSpecEvent:{0}项", count));

            for (var i = 0; i < count; i++)
            {
                CTravelSpecEvent row = new CTravelSpecEvent();
                row.Serialize(ios);

                if (!mCTravelSpecEventCached.ContainsKey(row.Idx))
                {
                    mCTravelSpecEventCached.Add(row.Idx, row);
                }

            }
        }
    }

    #region 查询方法

    // Returns the cached CHero itself, so changes made by the caller are seen by every later
    // lookup. On a miss it logs idx with the table size and ConfigCount and returns null. Most
    // single-key getters below follow this same pattern.
    public CHero GetCHeroNoCopy(int idx)
    {
        CHero r = null;

        if (mHeroCached.TryGetValue(idx, out r))
            return r;

        TDebug.LogError("Hero没有此Idx:" + idx+","+mHeroCached.Count + "," + ConfigCount);

        // A missing key in a non-empty table only logs. ResetWhenMissGameData is called only when
        // the table has no rows at all, which points to data that never loaded rather than to a
        // bad id.
        if(mHeroCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up by hero level. A miss logs and returns null, with the reset only on an empty table.
    public CHeroLevelUp GetCLevelUpByNoCopy(int level)
    {
        CHeroLevelUp r = null;

        if (mHeroLevelUpCached.TryGetValue(level, out r))
            return r;

        TDebug.LogError("HeroLevelUp没有此等级:" + level+","+mHeroLevelUpCached.Count+","+ConfigCount);
        if(mHeroLevelUpCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns the cached item for idx, or null after logging. An empty item table also triggers
    // the reset.
    public CItem GetCItemByNoCopy(int idx)
    {
        CItem r = null;

        if (mItemCached.TryGetValue(idx, out r))
            return r;

        TDebug.LogError("Item没有此Idx:" + idx+","+mItemCached.Count+","+ConfigCount);

        if(mItemCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns the recruit item whose EffectMisc[0] equals speices, from the index that the Item
    // branch of Init fills with last-row-wins. The reset is tied to that index being empty.
    public CItem GetRecruitItemBySpeiceNoCopy(int speices)
    {
        CItem r = null;

        if (mItemRecruitCached.TryGetValue(speices, out r))
            return r;

        TDebug.LogError("RecruitItem没有此speices:" + speices+","+mItemRecruitCached.Count + "," + ConfigCount);

        if(mItemRecruitCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    
    // Copies every item into a new list; the list is new, but its CItem entries are the cached
    // objects. An empty table gives null rather than an empty list, after calling the reset.
    public List<CItem> GetItemsAll()
    {
        var r = new List<CItem>();

        foreach (var item in this.mItemCached)
        {
            r.Add(item.Value);
        }

        if (r.Count != 0)
        {
            return r;
        }

        if (mItemCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }
        return null;
    }

    // Idx lookup over PVEDialogue rows, with the usual logging on a miss and a reset only when the
    // table is empty.
    public CPVEDialogue GetCPVEDialogueNoCopy(int idx)
    {
        CPVEDialogue r = null;

        if (mPVEDialogueCached.TryGetValue(idx, out r))
            return r;

        TDebug.LogError("PVEDialogue没有此Idx:" + idx+","+mPVEDialogueCached.Count+","+ConfigCount);

        if(mPVEDialogueCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Scans the Idx index and collects rows that match both Type and DescType, returning null (not
    // an empty list) when none match. Because it reads the Idx index, a row whose Idx repeated an
    // earlier one never appears here, although the random getter can pick it.
    public List<CPVEDialogue> GetCPVEDialogueByTypeNoCopy(PVELoggerType ty, int descType)
    {
        List<CPVEDialogue> r = new List<CPVEDialogue>();

        foreach (var item in mPVEDialogueCached)
        {
            if (item.Value.Type == ty && item.Value.DescType == descType)
            {
                r.Add(item.Value);
            }
        }

        if (r.Count != 0)
            return r;

        TDebug.LogError("PVEDialogue没有此Type:" + ty + ",descType:" + descType + "," + mPVEDialogueCached.Count + "," + ConfigCount);

        if(mPVEDialogueCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Picks one row at random from the bucket for (ty, descType). Integer UnityEngine.Random.Range
    // leaves out its upper bound, so a 3-row bucket gives an index of 0, 1 or 2. The empty-table
    // check uses the Idx map.
    public CPVEDialogue GetCPVEDialogueByTypeNoCopyRandom(PVELoggerType ty,int descType)
    {
        int key = CPVEDialogue.GetKey(ty, descType);

        if (mPVEDialogueKeyCached.ContainsKey(key))
        {
            return mPVEDialogueKeyCached[key][UnityEngine.Random.Range(0, mPVEDialogueKeyCached[key].Count)];
        }

        TDebug.LogError("PVEDialogue没有此Type:" + ty + ",descType:" + descType + "," + mPVEDialogueCached.Count + "," + ConfigCount);

        if (mPVEDialogueCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up by guide Step number, not Idx, and returns null after logging on a miss.
    public CGuideStep GetGuideStepNoCopy(int step)
    {
        CGuideStep r = null;

        if (mGuideStepCached.TryGetValue(step, out r))
            return r;

        TDebug.LogError("GuideStep没有此Step:" + step+","+mGuideStepCached.Count+","+ConfigCount);

        if(mGuideStepCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over Dialog rows, with the usual miss handling.
    public CDialog GetCDialogByNoCopy(int idx)
    {
        CDialog r = null;

        if (mDialogCached.TryGetValue(idx, out r))
            return r;

        TDebug.LogError("Dialog没有此Idx:" + idx+","+mDialogCached.Count+","+ConfigCount);
        if(mDialogCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over MindTreeMap rows, with the usual miss handling.
    public CMindTreeMap GetCMindTreeMapNoCopy(int id)
    {
        CMindTreeMap r = null;

        if (mMindTreeMapCached.TryGetValue(id, out r))
            return r;

        TDebug.LogError("MindTreeMap没有此id:" + id+","+mMindTreeMapCached.Count+","+ConfigCount);
        if(mMindTreeMapCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a lobby dialogue by its Name string. Missing keys log and give null.
    public CLobbyDialogue GetCLobbyDialogueByNoCopy(string key)
    {
        CLobbyDialogue r = null;

        if (mLobbyDialogueCached.TryGetValue(key, out r))
            return r;

        TDebug.LogError("LobbyDialogue没有此key:" + key+","+mLobbyDialogueCached.Count + "," + ConfigCount);
        if(mLobbyDialogueCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns only the Describe text of the row. A miss gives string.Empty instead of null, so
    // callers can show the result without a null check.
    public string GetCLobbyDialogStrNoCopy(string key)
    {
        CLobbyDialogue r = null;

        if(mLobbyDialogueCached.TryGetValue(key,out r))
        {
            return r.Describe;
        }

        TDebug.LogError("LobbyDialogue没有此key:" + key+","+mLobbyDialogueCached.Count + "," + ConfigCount);
        if(mLobbyDialogueCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return string.Empty;
    }

    // Idx lookup over Loot rows, with the usual miss handling.
    public CLoot GetCLootByNoCopy(int id)
    {
        CLoot r = null;

        if (mLootCached.TryGetValue(id, out r))
            return r;

        TDebug.LogError("Loot没有此id:" + id+","+mLootCached.Count+","+ConfigCount);

        if(mLootCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over ErrorStatus rows, with the usual miss handling.
    public CErrorStatus GetCErrorStatusByNoCopy(int idx)
    {
        CErrorStatus r = null;

        if (mErrorStatusCached.TryGetValue(idx, out r))
            return r;

        TDebug.LogError("ErrorStatus没有此Idx:" + idx+","+mErrorStatusCached.Count+","+ConfigCount);
        if(mErrorStatusCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a constant by name. A null field gives null straight away, and a missing key logs a
    // warning rather than an error before returning null.
    public CGameConst GetGameConstNoCopy(string key)
    {
        CGameConst r = null;

        if (mGameConstCached == null)
        {
            return null;
        }

        if (mGameConstCached.TryGetValue(key, out r))
            return r;

        TDebug.LogWarning("GameConst没有此key:" + key);

        if(mGameConstCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Always returns a new list, which is empty when the table is empty. In that case it also
    // calls the reset, but logs nothing.
    public List<CAchievement> GetAchievementsAllNoCopy()
    {
        List<CAchievement> r = new List<CAchievement>();

        foreach (var keyValuePair in mCAchievementCached)
        {
            r.Add(keyValuePair.Value);
        }

        if(mCAchievementCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return r;
    }

    // Idx lookup over achievements. It behaves the same as the single-argument
    // GetCAchievementNoCopy below and logs under a different message.
    public CAchievement GetAchievementByNoCopy(int idx)
    {
        CAchievement r = null;

        if (mCAchievementCached.TryGetValue(idx, out r))
            return r;

        TDebug.LogError("Achievement没有此idx:" + idx+","+mCAchievementCached.Count+","+ConfigCount);
        if(mCAchievementCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns the first row of type Month in the dictionary's enumeration order. If no row
    // matches, it logs and resets only when the table is empty.
    public CRecharge GetMonthRechargeByNoCopy()
    {
        foreach(var row in mRechargeCached)
        {
            if(row.Value.Type == CRecharge.RechargeType.Month)
            {
                return row.Value;
            }
        }

        TDebug.LogError("Recharge没有月卡信息");
        if(mRechargeCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Collects every non-Month recharge row into a new list, or returns null when there are none.
    // A table holding only Month rows therefore gives null without a log or a reset.
    public List<CRecharge> GetCRechargesByNoCopy()
    {
        List<CRecharge> rechargeList = new List<CRecharge>();

        foreach(var row in mRechargeCached)
        {
            if (row.Value.Type != CRecharge.RechargeType.Month)
                rechargeList.Add(row.Value);
        }
        if(mRechargeCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        if(rechargeList.Count>0)
        {
            return rechargeList;
        }

        return null;
    }

    // Idx lookup over recharge rows, with the usual miss handling.
    public CRecharge GetCRechargeByNoCopy(int idx)
    {
        CRecharge r = null;

        if (mRechargeCached.TryGetValue(idx, out r))
            return r;

        TDebug.LogError("Recharge没有此idx:" + idx+","+mRechargeCached.Count + "," + ConfigCount);

        if(mRechargeCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over mTitleCached, with the same miss handling as the other getters.
    public CTitle GetTitleByNoCopy(int idx)
    {
        CTitle r = null;

        if (mTitleCached.TryGetValue(idx, out r))
            return r;

        TDebug.LogError("Title没有此idx:" + idx+","+mTitleCached.Count + "," + ConfigCount);

        if(mTitleCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a spell action by its Name string. A miss logs the name and returns null.
    public SpellAction GetSpellActionByNoCopy(string name)
    {
        SpellAction r = null;

        if (mSpellActionCached.TryGetValue(name, out r))
        {
            return r;
        }

        TDebug.LogError("SpellAction没有此idx:" + name+","+mSpellActionCached.Count + "," + ConfigCount);

        if(mSpellActionCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a spell effect by its Name string. A miss logs the name and returns null.
    public SpellEffect GetSpellEffectByNoCopy(string name)
    {
        SpellEffect r = null;

        if (mSpellEffectCached.TryGetValue(name, out r))
        {
            return r;
        }

        TDebug.LogError("SpellEffect没有此idx:" + name+","+mSpellEffectCached.Count + "," + ConfigCount);

        if(mSpellEffectCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a species by its Type value, the key the Species branch of Init uses.
    public CSpecies GetCSpeciesByNoCopy(int type)
    {
        CSpecies r = null;

        if (mSpeciesCached.TryGetValue(type, out r))
        {
            return r;
        }

        TDebug.LogError("Species没有此idx:" + type+","+mSpeciesCached.Count + "," + ConfigCount);

        if(mSpeciesCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns a new list of the species Type keys. The else branch gives an empty list if the
    // field is ever null, and this method never resets.
    public List<int> GetSpeciesTypeAll()
    {
        if (mSpeciesCached != null)
        {
            return new List<int>(mSpeciesCached.Keys);
        }
        else
        {
            return new List<int>();
        }
    }

    // Copies all species rows into a new list. It returns null when the table is empty, after
    // logging and calling the reset.
    public List<CSpecies> GetCSpeciesAllNoCopy()
    {
        List<CSpecies> r = new List<CSpecies>(mSpeciesCached.Values);

        if (r.Count > 0)
            return r;

        TDebug.LogError("CSpecies为空,count:" + mSpeciesCached.Count+",fileCount:"+ConfigCount);

        if(mSpeciesCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over Food rows, with the usual miss handling.
    public CFood GetCFoodByNoCopy(int id)
    {
        CFood r = null;

        if (mFoodCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("Food没有此idx:" + id+","+mFoodCached.Count + "," + ConfigCount);

        if(mFoodCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Copies all food rows into a new list, or returns null on an empty table after logging and
    // calling the reset.
    public List<CFood> GetCFoodAllNoCopy()
    {
        List<CFood> r = new List<CFood>(mFoodCached.Values);

        if (r.Count > 0)
            return r;

        TDebug.LogError("CFood为空,count:" + mFoodCached.Count+",fileCount:"+ConfigCount);
        if(mFoodCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up the team level row by level. A miss logs and returns null.
    public CTeamLevelUp GetCTeamLevelUpByNoCopy(int level)
    {
        CTeamLevelUp r = null;

        if (mTeamLevelUpCached.TryGetValue(level, out r))
        {
            return r;
        }

        TDebug.LogError("TeamLevelUp没有此level:" + level+","+mTeamLevelUpCached.Count + "," + ConfigCount);

        if(mTeamLevelUpCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over CareerEvent rows, with the usual miss handling.
    public CCareerEvent GetCCareerEventByNoCopy(int id)
    {
        CCareerEvent r = null;

        if(mCareerEventCached.TryGetValue(id,out r))
        {
            return r;
        }

        TDebug.LogError("CareerEvent没有此idx:" + id+","+mCareerEventCached.Count + "," + ConfigCount);
        if(mCareerEventCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Builds the same composite key the CareerLevel branch of Init used, so (careerType,
    // careerLevel) must match a row's (Type, Level) exactly. A miss logs the combined key, not the
    // two inputs.
    public CCareerLevel GetCareerLevelNoCopy(int careerType,int careerLevel)
    {
        CCareerLevel r = null;

        int key = CCareerLevel.GetKey(careerType, careerLevel);

        if (mCareerLevelCached.TryGetValue(key, out r))
        {
            return r;
        }

        TDebug.LogError("CareerLevel没有此idx:" + key+","+mCareerLevelCached.Count + "," + ConfigCount);

        if(mCareerLevelCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null; 
    }
    // Collects every level row of careerType at or below level, in dictionary enumeration order
    // rather than sorted by Level. For example, rows at levels 1 to 4 with level 3 give the rows
    // for levels 1, 2 and 3. With no match it returns an empty list and never logs or resets.
    public List<CCareerLevel> GetCCareerLevelListNoCopy(int careerType, int level)
    {
        List<CCareerLevel> records = new List<CCareerLevel>();
        foreach (var i in mCareerLevelCached)
        {
            if (i.Value.Type == careerType && i.Value.Level <= level)
            {
                records.Add(i.Value);
            }
        }
        return records;
    }

    // Idx lookup over CareerResult rows, with the usual miss handling.
    public CCareerResult GetCCareerResultByNoCopy(int id)
    {
        CCareerResult r = null;

        if (mCareerResultCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("CareerResult没有此idx:" + id+","+mCareerResultCached.Count + "," + ConfigCount);

        if(mCareerResultCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over Career rows. GetCBookCareerByIdxNoCopy reaches it through CCareer.Fetcher.
    public CCareer GetCCareerByNoCopy(int id)
    {
        CCareer r = null;

        if (mCareerCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("Career没有此idx:" + id+","+mCareerCached.Count + "," + ConfigCount);

        if(mCareerCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns the stored list itself, so adding to or removing from it changes what later lookups
    // by this sort return.
    public List<CCareer> GetCCareerBySortNoCopy(int careerSort)
    {
        List<CCareer> r = null;

        if (mCareerBySortCached.TryGetValue(careerSort, out r))
        {
            return r;
        }

        TDebug.LogError("Career没有此careerSort:" + careerSort+","+mCareerBySortCached.Count + "," + ConfigCount);

        if(mCareerBySortCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns the earliest career of careerSort in table order. The Count test also covers an
    // empty list, which the Career branch never stores.
    public CCareer GetFirstCCareerBySortNoCopy(int careerSort)
    {
        List<CCareer> r = null;

        if (mCareerBySortCached.TryGetValue(careerSort, out r) && r.Count>0)
        {
            return r[0];
        }

        TDebug.LogError("Career没有此careerSort:" + careerSort+","+mCareerBySortCached.Count + "," + ConfigCount);

        if(mCareerBySortCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Returns the earliest career of careerType in table order, or null after logging when the
    // type is absent.
    public CCareer GetFirstCCareerByTypeNoCopy(int careerType)
    {
        List<CCareer> r = null;

        if (mCareerByTypeCached.TryGetValue(careerType, out r) && r.Count > 0)
        {
            return r[0];
        }

        TDebug.LogError("Career没有此careerType:" + careerType + "," + mCareerByTypeCached.Count + "," + ConfigCount);

        if (mCareerByTypeCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Looks up a hero prefix by its Sort value, the key the HeroPrefix branch uses.
    public CHeroPrefix GetCHeroPrefixByNoCopy(int sort)
    {
        CHeroPrefix r = null;

        if (mHeroPrefixCached.TryGetValue(sort, out r))
        {
            return r;
        }

        TDebug.LogError("HeroPrefix没有此idx:" + sort+","+mHeroPrefixCached.Count + "," + ConfigCount);

        if(mHeroPrefixCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns the number of prefix rows. When that number is zero it calls the reset, but still
    // returns 0.
    public int GetHeroPrefixSize()
    {
        if(mHeroPrefixCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return mHeroPrefixCached.Count;
    }

    // Idx lookup over Spell rows, with the usual miss handling.
    public CSpell GetCSpellNoCopy(int id)
    {
        CSpell r = null;

        if (mSpellCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("Spell没有此idx:" + id+","+mSpellCached.Count + "," + ConfigCount);

        if(mSpellCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Idx lookup over SubSpell rows, with the usual miss handling.
    public CSubSpell GetSubSpellNoCopy(int id)
    {
        CSubSpell r = null;

        if (mSubSpellCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("SubSpell没有此idx:" + id+","+mSubSpellCached.Count + "," + ConfigCount);

        if(mSubSpellCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over BattleSetting rows, with the usual miss handling.
    public CBattleSetting GetCBattleSettingNoCopy(int id)
    {
        CBattleSetting r = null;

        if (mBattleSettingCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("BattleSetting没有此idx:" + id+","+mBattleSettingCached.Count + "," + ConfigCount);

        if(mBattleSettingCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over HeroWrap rows. Its log labels the table size and ConfigCount.
    public CHeroWrap GetCHeroWrapNoCopy(int id)
    {
        CHeroWrap r = null;

        if (mCHeroWrapCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("CHeroWrap没有此idx:" + id+",count:"+mCHeroWrapCached.Count +",fileCount:"+ ConfigCount);

        if(mCHeroWrapCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over Weather rows through the Idx index.
    public CWeather GetCWeatherNoCopy(int id)
    {
        CWeather r = null;

        if (mCWeatherCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("CWeather没有此idx:" + id + ",count:" + mCWeatherCached.Count + ",fileCount:" + ConfigCount);

        if (mCWeatherCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up by Type in the Type index and returns the Name of the first row read with that
    // type. A miss gives string.Empty after logging.
    public string GetCWeatherName(int type)
    {
        CWeather r = null;

        if (mCWeatherTypeCached.TryGetValue(type, out r))
        {
            return r.Name;
        }

        TDebug.LogError("CWeather没有此idx:" + type + ",count:" + mCWeatherTypeCached.Count + ",fileCount:" + ConfigCount);
        if (mCWeatherTypeCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return string.Empty;
    }

    // Idx lookup over FoodFruit rows, with the usual miss handling.
    public CFoodFruit GetCFoodFruitNoCopy(int id)
    {
        CFoodFruit r = null;

        if(mCFoodFruitCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("CFoodFruit没有此idx:" + id+",count:"+mCFoodFruitCached.Count +",fileCount:"+ ConfigCount);
        if(mCFoodFruitCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over FoodPot rows, with the usual miss handling.
    public CFoodPot GetCFoodPotNoCopy(int id)
    {
        CFoodPot r = null;

        if(mCFoodPotCached.TryGetValue(id,out r))
        {
            return r;
        }

        TDebug.LogError("CFoodPot没有此idx:" + id+",count:"+mCFoodPotCached.Count +",fileCount:"+ ConfigCount);
        if(mCFoodPotCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Returns the cache dictionary itself, so callers share it. A later FoodPot load assigns a new
    // dictionary, which leaves earlier callers holding the old one. There is no empty check or
    // reset here.
    public Dictionary<int,CFoodPot> GetCFoodPotAllNoCopy()
    {
        return mCFoodPotCached;
    }

    // Idx lookup over FoodSeed rows, with the usual miss handling.
    public CFoodSeed GetCFoodSeedNoCopy(int id)
    {
        CFoodSeed r = null;

        if(mCFoodSeedCached.TryGetValue(id,out r))
        {
            return r;
        }

        TDebug.LogError("CFoodSeed没有此idx:" + id+",count:"+mCFoodSeedCached.Count +",fileCount:"+ ConfigCount);
        if(mCFoodSeedCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up the kitchen row by level. A miss logs and returns null.
    public CFoodKitchen GetCFoodKitchenNoCopy(int level)
    {
        CFoodKitchen r = null;

        if(mCFoodKitchenCached.TryGetValue(level,out r))
        {
            return r;
        }

        TDebug.LogError("CKitchen没有此level:" + level+",count:"+mCFoodKitchenCached.Count +",fileCount:"+ ConfigCount);
        if(mCFoodKitchenCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Builds the (plant type, level) key with GetPlantLevelKey, as the FoodPlantLevel branch does,
    // and looks it up.
    public CFoodPlantLevel GetCFoodPlantLevelNoCopy(CFoodSeed.PlantEnum type,int level)
    {
        CFoodPlantLevel r = null;

        int key = CFoodPlantLevel.GetPlantLevelKey(type, level);
        if(mCFoodPlantLevelCached.TryGetValue(key,out r))
        {
            return r;
        }

        TDebug.LogError("CFoodPlantLevel没有此idx:" + key+",count:"+mCFoodPlantLevelCached.Count +",fileCount:"+ ConfigCount);
        if(mCFoodPlantLevelCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Among rows of the given plant type whose Number is at least index + 1, returns the one with
    // the lowest Level. Because minLevel starts at 100, rows with Level 100 or above are never
    // picked, and the strict less-than keeps the first row enumerated on a tie. For example, index
    // 2 needs Number of 3 or more, and rows (Level 1, Number 2), (Level 4, Number 3) and (Level 6,
    // Number 5) give the Level 4 row.
    public CFoodPlantLevel GetNextUnLockLevelNoCopy(CFoodSeed.PlantEnum type, int index)
    {
        int minLevel = 100;
        CFoodPlantLevel r = null;
        foreach (var item in this.mCPlantLevelSortCached.Values)
        {
            if (item.Type == type && item.Number >= (index + 1) && item.Level < minLevel)
            {
                r = item;
                minLevel = item.Level;
            }
        }

        if (r != null)
        {
            return r;
        }

        TDebug.LogError("CFoodPlantLevel没有此number:" + ((index + 1)) + ",count:" + mCPlantLevelSortCached.Count + ",fileCount:" + ConfigCount);
        if (mCPlantLevelSortCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over Travel rows, with the usual miss handling.
    public CTravel GetCTravelNoCopy(int id)
    {
        CTravel r = null;

        if(mCTravelCached.TryGetValue(id,out r))
        {
            return r;
        }

        TDebug.LogError("CTravel没有此idx:" + id+",count:"+mCTravelCached.Count +",fileCount:"+ ConfigCount);
        if(mCTravelCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Always returns a new list, possibly empty. When it is empty it logs, and resets if the table
    // itself is empty, whereas GetItemsAll returns null in the same case.
    public List<CTravel> GetCTravelAllNoCopy()
    {
        List<CTravel> r = new List<CTravel>();
        foreach (var item in this.mCTravelCached)
        {
            r.Add(item.Value);
        }

        if(r.Count==0)
        {
            TDebug.LogError("CTravel同步失败:count:" + mCTravelCached.Count + ",fileCount:" + ConfigCount);
            if(mCTravelCached.Count==0)
            {
                AssetsLoader.ResetWhenMissGameData();
            }
        }

        return r;
    }
    // Returns a new list of the Travel Idx keys, or an empty list if the field is ever null. It
    // never resets.
    public List<int> GetCTravelIdAll()
    {
        if (mCTravelCached != null)
        {
            return new List<int>(mCTravelCached.Keys);
        }
        else
        {
            return new List<int>();
        }
    }

    // Idx lookup over TravelEvent rows, with the usual miss handling.
    public CTravelEvent GetCTravelEventNoCopy(int id)
    {
        CTravelEvent r = null;

        if(mCTravelEventCached.TryGetValue(id,out r))
        {
            return r;
        }

        TDebug.LogError("CTravelEvent没有此idx:" + id+",count:"+mCTravelEventCached.Count +",fileCount:"+ ConfigCount);
        if(mCTravelEventCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over TravelSmallEvent rows, with the usual miss handling.
    public CTravelSmallEvent GetCTravelSmallEventNoCopy(int id)
    {
        CTravelSmallEvent r = null;

        if (mCTravelSmallEventCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("CTravelSmallEvent没有此idx:" + id + ",count:" + mCTravelSmallEventCached.Count + ",fileCount:" + ConfigCount);
        if (mCTravelSmallEventCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a book-career row by its own Idx through the Idx index.
    public CBookCareer GetCBookCareerByIdxNoCopy(int id)
    {
        CBookCareer r = null;

        if(mCBookCareerCached.TryGetValue(id,out r))
        {
            return r;
        }

        TDebug.LogError("CBookCareer没有此idx:" + id+",count:"+mCBookCareerCached.Count +",fileCount:"+ ConfigCount);
        if(mCBookCareerCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up by the combined (species, careerSort) key that the BookCareer branch stored. A miss
    // logs both inputs.
    public CBookCareer GetCBookCareerNoCopy(int species, int careerSort)
    {
        CBookCareer r = null;

        int key = CBookCareer.GetKey(species, careerSort);

        if (mCBookCareerKeyCached.TryGetValue(key, out r))
        {
            return r;
        }

        TDebug.LogError("CBookCareer没有此species:" + species + ",careerSort:" + careerSort+",count:"+mCBookCareerKeyCached.Count +",fileCount:"+ ConfigCount);
        if(mCBookCareerKeyCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Asks for the entry with careerSort 0 for this species.
    public CBookCareer GetCBookCareerBySpeciesNoCopy(int species)
    {
        CBookCareer r = null;

        int key = CBookCareer.GetKey(species, 0);

        if (mCBookCareerKeyCached.TryGetValue(key, out r))
        {
            return r;
        }

        TDebug.LogError("CBookCareer没有此species:" + species+",count:"+mCBookCareerKeyCached.Count +",fileCount:"+ ConfigCount);
        if(mCBookCareerKeyCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Turns a career Idx into its CareerSort through CCareer.Fetcher, which the constructor set to
    // this instance, then looks up (species, sort). A careerIdx of 0 or below, or one with no
    // career row, falls back to sort 0. For example, careerIdx 12 with CareerSort 3 leads to
    // GetCBookCareerNoCopy(species, 3). A missing career also logs its own error first.
    public CBookCareer GetCBookCareerByIdxNoCopy(int species,int careerIdx)
    {
        int sort = 0;
        if(careerIdx>0)
        {
            CCareer career = CCareer.Fetcher.GetCCareerByNoCopy(careerIdx);
            if(career!=null)
            {
                sort = career.CareerSort;
            }
        }
        return GetCBookCareerNoCopy(species, sort);
    }

    // Returns the displayable rows of one species from the Idx index, in enumeration order. With
    // none it returns an empty list, without logging or resetting.
    public List<CBookCareer> GetCBookCareerListNoCopy(int species)
    {
        List<CBookCareer> result = new List<CBookCareer>();

        foreach(var row in mCBookCareerCached)
        {
            if (row.Value.Species == species)
            {
                if(row.Value.IsDisplay)
                    result.Add(row.Value);
            }
        }

        return result;
    }

    // Looks up a cup race by Idx through mCCupRaceIdxCached.
    public CCupRace GetCCupRaceByIdNoCopy(int idx)
    {
        CCupRace r = null;

        if(mCCupRaceIdxCached.TryGetValue(idx,out r))
        {
            return r;
        }

        TDebug.LogError("CCupRace没有此idx:" + idx+",count:"+mCCupRaceIdxCached.Count +",fileCount:"+ ConfigCount);
        if(mCCupRaceIdxCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a cup race by Sort through mCCupRaceSortCached.
    public CCupRace GetCCupRaceBySortNoCopy(int sort)
    {
        CCupRace r = null;

        if(mCCupRaceSortCached.TryGetValue(sort,out r))
        {
            return r;
        }

        TDebug.LogError("CCupRace没有此sort:" + sort+",count:"+mCCupRaceSortCached.Count +",fileCount:"+ ConfigCount);
        if(mCCupRaceSortCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Copies the Sort index values into a new list. It returns null on an empty index, after
    // logging and calling the reset.
    public List<CCupRace> GetCCupRaceAllNoCopy()
    {
        List<CCupRace> rows = new List<CCupRace>(mCCupRaceSortCached.Values);

        if(rows.Count>0)
            return rows;

        TDebug.LogError("CCupRace为空,count:" + mCCupRaceSortCached.Count+",fileCount:"+ ConfigCount);
        if(mCCupRaceSortCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over ServerSetting rows, with the usual miss handling.
    public CServerSetting GetCServerSettingNoCopy(int idx)
    {
        CServerSetting r = null;

        if(mCServerSettingCached.TryGetValue(idx,out r))
        {
            return r;
        }

        TDebug.LogError("CServerSetting没有此idx:" + idx+",count:"+mCServerSettingCached.Count +",fileCount:"+ ConfigCount);
        if(mCServerSettingCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over Mail rows, with the usual miss handling.
    public CMail GetCMailNoCopy(int idx)
    {
        CMail r = null;

        if(mCMailCached.TryGetValue(idx,out r))
        {
            return r;
        }

        TDebug.LogError("CMail没有此idx:" + idx+",count:"+mCMailCached.Count +",fileCount:"+ ConfigCount);
        if(mCMailCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a double race by Sort.
    public CDoubleRace GetCDoubleRaceBySortNoCopy(int sort)
    {
        CDoubleRace r = null;

        if(mCDoubleRaceSortCached.TryGetValue(sort,out r))
        {
            return r;
        }

        TDebug.LogError("CDoubleRace没有此sort:" + sort+",count:"+mCDoubleRaceSortCached.Count +",fileCount:"+ ConfigCount);
        if(mCDoubleRaceSortCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a double race by Idx.
    public CDoubleRace GetCDoubleRaceByIdNoCopy(int idx)
    {
        CDoubleRace r = null;

        if(mCDoubleRaceIdCached.TryGetValue(idx,out r))
        {
            return r;
        }

        TDebug.LogError("CDoubleRace没有此idx:" + idx+",count:"+mCDoubleRaceIdCached.Count +",fileCount:"+ ConfigCount);
        if(mCDoubleRaceIdCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Scans the Sort index and returns the first row, in enumeration order, whose Type matches. It
    // returns null after logging when none match.
    public CDoubleRace GetCDoubleRaceByType(CDoubleRace.DoubleRaceEnum type)
    {
        foreach(var row in mCDoubleRaceSortCached)
        {
            if(row.Value.Type == type)
            {
                return row.Value;
            }
        }

        TDebug.LogError("CDoubleRace没有此type:" + type+",count:"+mCDoubleRaceSortCached.Count +",fileCount:"+ ConfigCount);
        if(mCDoubleRaceSortCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }
            return null;
    }

    // Idx lookup over DevelopRace rows, with the usual miss handling.
    public CDevelopRace GetCDevelopRaceNoCopy(int idx)
    {
        CDevelopRace r =null;

        if (mCDevelopRaceCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CDevelopRace没有此idx:" + idx+",count:"+mCDevelopRaceCached.Count +",fileCount:"+ ConfigCount);
        if(mCDevelopRaceCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns the rows of the given develop type in a new list, or null when none match. It resets
    // only when the whole table is empty.
    public List<CDevelopRace> GetCDevelopRaceList(CDevelopRace.DevelopEnum type)
    {
        List<CDevelopRace> r = new List<CDevelopRace>();

        foreach(var row in mCDevelopRaceCached)
        {
            if(row.Value.Type == type)
            {
                r.Add(row.Value);
            }
        }

        if(r.Count>0)
        {
            return r;
        }

        TDebug.LogError("CDevelopRace没有此DevelopEnum:" + type+",count:"+mCDevelopRaceCached.Count +",fileCount:"+ ConfigCount);
        if(mCDevelopRaceCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over SpellBook rows, with the usual miss handling.
    public CSpellBook GetCSpellBookNoCopy(int idx)
    {
        CSpellBook r = null;

        if (mCSpellBookCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CSpellBook没有此idx:" + idx+",count:"+mCSpellBookCached.Count +",fileCount:"+ ConfigCount);
        if(mCSpellBookCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Copies all spell book rows into a new list, or returns null on an empty table after logging
    // and calling the reset.
    public List<CSpellBook> GetCSpellBookAllNoCopy()
    {
        List<CSpellBook> r = new List<CSpellBook>(mCSpellBookCached.Values);

        if(r.Count > 0)
            return r;

        TDebug.LogError("CSpellBook为空,count:" + mCSpellBookCached.Count+",fileCount:"+ ConfigCount);
        if(mCSpellBookCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a book event by Sort.
    public CBookEvent GetCBookEventBySortNoCopy(int sort)
    {
        CBookEvent r = null;

        if(mCBookEventSortCached.TryGetValue(sort,out r))
        {
            return r;
        }

        TDebug.LogError("CBookEvent没有此sort:" + sort+",count:"+mCBookEventSortCached.Count +",fileCount:"+ ConfigCount);
        if(mCBookEventSortCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a book event by Idx.
    public CBookEvent GetCBookEventByIdNoCopy(int idx)
    {
        CBookEvent r = null;

        if(mCBookEventCached.TryGetValue(idx,out r))
        {
            return r;
        }

        TDebug.LogError("CBookEvent没有此idx:" + idx+",count:"+mCBookEventCached.Count +",fileCount:"+ ConfigCount);
        if(mCBookEventCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Copies the Sort index values into a new list, or returns null on an empty index.
    public List<CBookEvent> GetCBookEventAllNoCopy()
    {
        List<CBookEvent> r = new List<CBookEvent>(mCBookEventSortCached.Values);

        if(r.Count>0)
            return r;

        TDebug.LogError("CBookEvent为空,count:" + mCBookEventSortCached.Count+",fileCount:"+ ConfigCount);
        if(mCBookEventSortCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Builds the key from type and level with GetTrainKey, matching the Train branch. A miss logs
    // that combined key.
    public CTrain GetCTrainNoCopy(CTrain.TrainEnum type,int level)
    {
        CTrain r = null;

        int key = CTrain.GetTrainKey(type, level);

        if (mCTrainCached.TryGetValue(key,out r))
        {
            return r;
        }
        TDebug.LogError("CTrain没有此key:" + key+",count:"+mCTrainCached.Count +",fileCount:"+ ConfigCount);
        if(mCTrainCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Builds a new dictionary holding one row per TrainEnum, which is the first row enumerated for
    // each type whatever its Level. The reset runs when the result is empty, and that happens
    // exactly when the Train table is empty.
    public Dictionary<CTrain.TrainEnum,CTrain> GetCTrainAllNoCopy()
    {
        Dictionary<CTrain.TrainEnum, CTrain> result = new Dictionary<CTrain.TrainEnum, CTrain>();
        foreach(var row in mCTrainCached)
        {
            if(!result.ContainsKey(row.Value.Type))
            {
                result.Add(row.Value.Type, row.Value);
            }
        }

        if(result.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return result;
    }

    // Idx lookup over Prestige rows, with the usual miss handling.
    public CPrestige GetCPrestigeNoCopy(int idx)
    {
        CPrestige r = null;

        if (mCPrestigeCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CPrestige没有此idx:" + idx+",count:"+mCPrestigeCached.Count +",fileCount:"+ ConfigCount);
        if(mCPrestigeCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Looks up through the (prestigeType, level) key. Both the log and the reset test use the Idx
    // table's count.
    public CPrestige GetCPrestigeNoCopy(int prestigeType, int level)
    {
        CPrestige r = null;

        int key = CPrestige.GetKey(prestigeType, level);

        if (mCPrestigeKeyCached.TryGetValue(key, out r))
        {
            return r;
        }

        TDebug.LogError("CPrestige没有此key:" + key + ",count:" + mCPrestigeCached.Count + ",fileCount:" + ConfigCount);
        if (mCPrestigeCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Groups the level-1 prestige rows by Belong. For example, rows (Type 1, Level 1, Belong 4),
    // (Type 2, Level 1, Belong 4), (Type 3, Level 1, Belong 6) and any Level 2 row give {4: [Type
    // 1, Type 2], 6: [Type 3]}. It returns a new dictionary on each call and never resets.
    public Dictionary<int, List<CPrestige>> GetCPrestigeDictNoCopy()
    {
        Dictionary<int, List<CPrestige>> res = new Dictionary<int, List<CPrestige>>();
        foreach (var i in this.mCPrestigeKeyCached.Values) {
            if (i.Level != 1)
            {
                continue;
            }
            List<CPrestige> belongList;
            // TryGetValue leaves belongList null on a miss, which starts a new list for that Belong.
            res.TryGetValue(i.Belong, out belongList);
            if (belongList == null)
            {
                belongList = new List<CPrestige>();
                res[i.Belong] = belongList;
            }
            belongList.Add(i);
        }

        return res;
    }

    // Idx lookup over PrestigeQuest rows, with the usual miss handling.
    public CPrestigeQuest GetCPrestigeQuestNoCopy(int idx)
    {
        CPrestigeQuest r = null;

        if (mCPrestigeQuestCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CPrestigeQuest没有此idx:" + idx+",count:"+mCPrestigeQuestCached.Count +",fileCount:"+ ConfigCount);
        if(mCPrestigeQuestCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over Work rows, with the usual miss handling.
    public CWork GetCWorkNoCopy(int idx)
    {
        CWork r = null;

        if (mCWorkCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CWork没有此idx:" + idx + ",count:" + mCWorkCached.Count + ",fileCount:" + ConfigCount);
        if (mCWorkCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Copies every work row into a new list, which is empty when the table is empty. It never logs
    // or resets.
    public List<CWork> GetAllCWorkNoCopy()
    {
        List<CWork> r = new List<CWork>();
        foreach(var row in this.mCWorkCached)
        {
            r.Add(row.Value);
        }
        return r;
    }

    // Idx lookup over WorkGroup rows, with the usual miss handling.
    public CWorkGroup GetCWorkGroupNoCopy(int idx)
    {
        CWorkGroup r = null;

        if (mCWorkGroupCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CWorkGroup没有此idx:" + idx + ",count:" + mCWorkGroupCached.Count + ",fileCount:" + ConfigCount);
        if (mCWorkGroupCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns the work groups whose Sort equals workSort, in enumeration order. With none it
    // returns an empty list, without logging or resetting.
    public List<CWorkGroup> GetCWorkGroupListNoCopy(int workSort)
    {
        List<CWorkGroup> res = new List<CWorkGroup>();
        foreach (var row in this.mCWorkGroupCached)
        {
            if (row.Value.Sort == workSort)
            {
                res.Add(row.Value);
            }
        }
        return res;
    }

    // Returns the first work group, in enumeration order, that has work's Sort and whose career
    // requirements careerNumMap fully meets. work must not be null. It returns null without
    // logging when no group qualifies.
    public CWorkGroup GetWorkGroupByCareerNoCopy(CWork work, Dictionary<int, int> careerNumMap)
    {
        CWorkGroup r = null;
        foreach (var row in mCWorkGroupCached)
        {
            r = row.Value;
            if (r.Sort != work.Sort)
            {
                continue;
            }
            bool isIn = true;
            // Group and Number are parallel arrays: Group[i] is a key into careerNumMap and
            // Number[i] is the least count needed, so Number must be at least as long as Group.
            // For example, Group {3, 5} with Number {2, 1} matches the map {3: 2, 5: 4} but not
            // {3: 1, 5: 4}. A group with an empty Group array matches as soon as its Sort matches.
            for (int i = 0; i < r.Group.Length; i++)
            {
                int num = 0;

                if (!careerNumMap.TryGetValue(r.Group[i], out num))
                {
                    isIn = false;
                    break;
                }

                if (num < r.Number[i])
                {
                    isIn = false;
                    break;
                }

            }
            if (!isIn)
            {
                continue;
            }
            return r;
        }
        return null;
    }

    // Idx lookup over Expedition rows, with the usual miss handling.
    public CExpedition GetCExpeditionNoCopy(int idx)
    {
        CExpedition r = null;

        if (mCExpeditionCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CExpedition没有此idx:" + idx + ",count:" + mCExpeditionCached.Count + ",fileCount:" + ConfigCount);
        if (mCExpeditionCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over AttSpell rows, with the usual miss handling.
    public CAttSpell GetCAttSpellNoCopy(int idx)
    {
        CAttSpell r = null;

        if (mCAttSpellCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CAttSpell没有此idx:" + idx+",count:"+mCAttSpellCached.Count +",fileCount:"+ ConfigCount);
        if(mCAttSpellCached.Count==0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Idx lookup over Commodity rows, with the usual miss handling.
    public CCommodity GetCCommodityNoCopy(int idx)
    {
        CCommodity r = null;

        if (mCCommodityCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CCommodity没有此idx:" + idx + ",count:" + mCCommodityCached.Count + ",fileCount:" + ConfigCount);
        if (mCCommodityCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over Guess rows, with the usual miss handling.
    public CGuess GetCGuessNoCopy(int idx)
    {
        CGuess r = null;

        if (mCGuessCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CGuess没有此idx:" + idx + ",count:" + mCGuessCached.Count + ",fileCount:" + ConfigCount);
        if (mCGuessCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // An idx of 0 is replaced with GameConstUtils.id_default_madel before the lookup, so a zero
    // medal id resolves to that row, and a miss logs the replaced id.
    public CMedal GetCMedalNoCopy(int idx)
    {
        CMedal r = null;
        if (idx == 0)
            idx = GameConstUtils.id_default_madel;
        if (mCMedalCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CMedal没有此idx:" + idx + ",count:" + mCMedalCached.Count + ",fileCount:" + ConfigCount);
        if (mCMedalCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Copies all medal rows into a new list, or returns null on an empty table after logging and
    // calling the reset.
    public List<CMedal> GetCMedalAllNoCopy()
    {
        List<CMedal> r = new List<CMedal>(mCMedalCached.Values);

        if (r.Count > 0)
            return r;

        TDebug.LogError("CMedal为空,count:" + mCMedalCached.Count + ",fileCount:" + ConfigCount);
        if (mCMedalCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Idx lookup over achievement rows, with the usual miss handling.
    public CAchievement GetCAchievementNoCopy(int idx)
    {
        CAchievement r = null;

        if (mCAchievementCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CAchievement没有此idx:" + idx + ",count:" + mCAchievementCached.Count + ",fileCount:" + ConfigCount);
        if (mCAchievementCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Looks up through the (ConType, ConParam) key. DevelopRaceGroup rows are not in that index,
    // so asking for that type always misses. The reset test uses the key index, while the log
    // reports the Idx table's count.
    public CAchievement GetCAchievementNoCopy(CAchievement.ConEnum type, int conParm)
    {
        CAchievement r = null;
        long key = CAchievement.GetAchievementKey(type, conParm);
        if (mCAchievementKeyCached.TryGetValue(key, out r))
        {
            return r;
        }

        TDebug.LogError("ConEnum:" + type + ",conParm :" + conParm + ",count:" + mCAchievementCached.Count + ",fileCount:" + ConfigCount);
        if (mCAchievementKeyCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Copies all reward rows and sorts them by Point on every call, then walks from the highest
    // down and returns the first whose Point does not exceed point. For example, Points 10, 30 and
    // 60 give the 30 row for point 45, the 60 row for point 60, and null for point 5. It never
    // logs or resets.
    public CAchieveReward GetLastAchieveRewardNoCopy(int point)
    {
        List<CAchieveReward> list = new List<CAchieveReward>(mAchieveRewardCached.Values);
        list.Sort((CAchieveReward x, CAchieveReward y) => { return x.Point.CompareTo(y.Point); });
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (point >= list[i].Point)
                return list[i];
        }
        return null;
    }
    // Copies every reward row into a new list in enumeration order, with no sorting, logging or
    // reset.
    public List<CAchieveReward> GetAchieveRewardAllNoCopy()
    {
        List<CAchieveReward> list = new List<CAchieveReward>();
        foreach (var cPair in mAchieveRewardCached)
        {
            list.Add(cPair.Value);
        }
        return list;
    }

    // Idx lookup over RaceHistory rows, with the usual miss handling.
    public CRaceHistory GetCRaceHistoryNoCopy(int idx)
    {
        CRaceHistory r = null;

        if (mCRaceHistoryCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CRaceHistory没有此idx:" + idx + ",count:" + mCRaceHistoryCached.Count + ",fileCount:" + ConfigCount);
        if (mCRaceHistoryCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over RecruitMap rows, with the usual miss handling.
    public CRecruitMap GetCRecruitMapNoCopy(int idx)
    {
        CRecruitMap r = null;

        if (mCRecruitMapCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CRecruitMap没有此idx:" + idx + ",count:" + mCRecruitMapCached.Count + ",fileCount:" + ConfigCount);
        if (mCRecruitMapCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Copies every recruit map row into a new list, which is empty when the table is empty. It
    // never resets.
    public List<CRecruitMap> GetCRecruitMapAllNoCopy()
    {
        List<CRecruitMap> r = new List<CRecruitMap>();
        foreach(var row in this.mCRecruitMapCached)
        {
            r.Add(row.Value);
        }

        return r;
    }

    // Copies every race history row into a new list, with no empty check.
    public List<CRaceHistory> GetCRaceHistoryAllNoCopy()
    {
        List<CRaceHistory> r = new List<CRaceHistory>(mCRaceHistoryCached.Values);
        return r;
    }

    // Copies the Idx index values into a new list, so a row that lost on Sort is still included.
    public List<CDecorate> GetDecorateAllNoCopy()
    {
        List<CDecorate> r = new List<CDecorate>(mCDecorateCached.Values);
        return r;
    }

    // Looks up a decoration by Idx.
    public CDecorate GetDecorateNoCopy(int idx)
    {
        CDecorate r = null;

        if (mCDecorateCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CDecorate没有此idx:" + idx + ",count:" + mCDecorateCached.Count + ",fileCount:" + ConfigCount);
        if (mCDecorateCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up a decoration by Sort.
    public CDecorate GetDecorateNoCopyBySort(int sort)
    {
        CDecorate r = null;

        if (mCDecorateSortCached.TryGetValue(sort, out r))
        {
            return r;
        }

        TDebug.LogError("CDecorate没有此sort:" + sort + ",count:" + mCDecorateSortCached.Count + ",fileCount:" + ConfigCount);
        if (mCDecorateSortCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    // Adds up SubProm over the decorations whose SubType equals decorateEnum and for which
    // decorateBinary.IsTrueInLayer(Sort) is true. For example, two matching rows with Sort 2 and 5
    // and SubProm 10 and 15, with only layer 5 true, give 15. It returns 0 when nothing matches
    // and never resets.
    public int GetDecorateAdd(CDecorate.DecorateEnum decorateEnum, TBigInteger decorateBinary)
    {
        int val = 0;
        foreach (var cDecorate in this.mCDecorateSortCached)
        {
            if (cDecorate.Value.SubType == decorateEnum)
            {
                bool isIn = decorateBinary.IsTrueInLayer(cDecorate.Value.Sort);
                if (isIn)
                {
                    val += cDecorate.Value.SubProm;
                }
            }
        }
        return val;
    }

    // Idx lookup over FoodRecipe rows. The miss log carries only the idx and counts.
    public CFoodRecipe GetCFoodRecipeNoCopy(int idx)
    {
        CFoodRecipe r = null;

        if (mCFoodRecipeCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("idx:" + idx + ",count:" + mCFoodRecipeCached.Count + ",fileCount:" + ConfigCount);
        if (mCFoodRecipeCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }
        return null;
    }

    // colorValues must have exactly GameConstUtils.max_food_cook_color entries. Indexes 0 to 4 are
    // read as the Rea, Blue, Green, Orange and Violet values, and each is tested against an
    // inclusive range taken from elements 0 and 1 of the recipe's matching array. Any other length
    // gives null.
    public CFoodRecipe GetFoodRecipeNoCopy(int[] colorValues)
    {
        if (colorValues.Length == GameConstUtils.max_food_cook_color)
        {
            CFoodRecipe focusRecipe = null;
            CFoodRecipe tempRecipe;
            foreach (var recipe in this.mCFoodRecipeCached)
            {
                tempRecipe = recipe.Value;
                // A recipe is skipped before the range test unless its Priority is above the best
                // match so far, so the result is the highest-Priority match, and on a tie the
                // first match enumerated stays. For example, a match at priority 1 followed by one
                // at priority 5 gives the priority-5 recipe.
                if (focusRecipe != null && tempRecipe.Priority <= focusRecipe.Priority)
                    continue;
                if (colorValues[0] >= tempRecipe.ReaValue[0] && colorValues[0] <= tempRecipe.ReaValue[1]
                    && colorValues[1] >= tempRecipe.BlueValue[0] && colorValues[1] <= tempRecipe.BlueValue[1]
                    && colorValues[2] >= tempRecipe.GreenValue[0] && colorValues[2] <= tempRecipe.GreenValue[1]
                    && colorValues[3] >= tempRecipe.OrangeValue[0] && colorValues[3] <= tempRecipe.OrangeValue[1]
                    && colorValues[4] >= tempRecipe.VioletValue[0] && colorValues[4] <= tempRecipe.VioletValue[1]
                    )
                {
                    focusRecipe = tempRecipe;
                }
            }
            if (focusRecipe != null)
            {
                return focusRecipe;
            }
        }
        return null;
    }

    // Copies every expedition row into a new list, which is empty when the table is empty. In that
    // case it also calls the reset.
    public List<CExpedition> GetCExpeditionAllNoCopy()
    {
        List<CExpedition> r = new List<CExpedition>(mCExpeditionCached.Values);
        if (mCExpeditionCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }
        return r;
    }

    // Returns a new list of the quests whose Map equals travelIdx. An empty result from a
    // non-empty table is not logged.
    public List<CPrestigeQuest> GetCPrestigeQuestByTravelId(int travelIdx)
    {
        // 任务的Map即所在旅行地区
        List<CPrestigeQuest> r = new List<CPrestigeQuest>();
        foreach (var row in mCPrestigeQuestCached)
        {
            if (row.Value.Map == travelIdx)
            {
                r.Add(row.Value);
            }
        }
        if (mCPrestigeQuestCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }
        return r;
    }

    // Copies every book food row into a new list. An empty table gives an empty list and calls the
    // reset.
    public List<CBookFood> GetCBookFoodAllNoCopy()
    {
        List<CBookFood> r = new List<CBookFood>(mCBookFoodCached.Values);
        if (mCBookFoodCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }
        return r;
    }

    // Idx lookup over CareerBless rows, with the usual miss handling.
    public CCareerBless GetCCareerBlessNoCopy(int idx)
    {
        CCareerBless r = null;

        if (mCCareerBlessCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CCareerBless没有此idx:" + idx + ",count:" + mCCareerBlessCached.Count + ",fileCount:" + ConfigCount);
        if (mCCareerBlessCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Looks up by career type, the Type key the CareerPassLevel branch uses.
    public CCareerPassLevel GetCCareerPassLevelNoCopy(int careerType)
    {
        CCareerPassLevel r = null;

        if (mCCareerPassLevelCached.TryGetValue(careerType, out r))
        {
            return r;
        }

        TDebug.LogError("CCareerPassLevel没有此careerType:" + careerType + ",count:" + mCCareerPassLevelCached.Count + ",fileCount:" + ConfigCount);
        if (mCCareerPassLevelCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Scans every row, keeps those whose Catalog flag equals catalog, and returns them in a new
    // list in enumeration order.
    public List<CEncyclopedias> GetCEncyclopediasAllNoCopy(bool catalog)
    {
        // true是目录,false是正文
        List<CEncyclopedias> r = new List<CEncyclopedias>();
        foreach (var row in mCEncyclopediasCached)
        {
            if (row.Value.Catalog == catalog)
            {
                r.Add(row.Value);
            }
        }
        if (mCEncyclopediasCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }
        return r;
    }

    // Returns the lowest-Page body row chosen for funcEnum during Init. A miss logs and returns
    // null.
    public CEncyclopedias GetCEncyclopediasNoCopy(CEncyclopedias.FuncEnum funcEnum)
    {
        CEncyclopedias r = null;

        if (mCEncyclopediasFuncCached.TryGetValue(funcEnum, out r))
        {
            return r;
        }

        TDebug.LogError("CEncyclopedias没有此funcEnum:" + funcEnum + ",count:" + mCEncyclopediasFuncCached.Count + ",fileCount:" + ConfigCount);
        if (mCEncyclopediasFuncCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Returns the page dictionary itself, which holds body rows only, keyed by Page. A later
    // Encyclopedias load assigns a new dictionary, which leaves earlier callers with the old one.
    public Dictionary<int, CEncyclopedias> GetCEncyclopediasPageAllNoCopy()
    {
        return mCEncyclopediasPageCached;
    }

    // Looks up map data by map Idx, with the usual miss handling.
    public CMapData GetCMapDataNoCopy(int mapIdx)
    {
        CMapData r = null;

        if (mCMapDataCached.TryGetValue(mapIdx, out r))
        {
            return r;
        }

        TDebug.LogError("CMapData没有此mapIdx:" + mapIdx + ",count:" + mCMapDataCached.Count + ",fileCount:" + ConfigCount);
        if (mCMapDataCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over MapEvent rows, with the usual miss handling.
    public CMapEvent GetCMapEventNoCopy(int idx)
    {
        CMapEvent r = null;

        if (mCMapEventCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CMapEvent没有此idx:" + idx + ",count:" + mCMapEventCached.Count + ",fileCount:" + ConfigCount);
        if (mCMapEventCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Unlike most single-key getters here, it neither logs nor resets on a miss.
    public CModuleOpen GetCModuleOpenNoCopy(CModuleOpen.FunctionEnum function)
    {
        CModuleOpen r = null;

        // 没有配置的功能返回null,调用者据此不显示开放提示
        mCModuleOpenCached.TryGetValue(function, out r);
        return r;
    }

    // Idx lookup over SeasonPass rows, with the usual miss handling.
    public CSeasonPass GetCSeasonPassNoCopy(int id)
    {
        CSeasonPass r = null;

        if (mCSeasonPassCached.TryGetValue(id, out r))
        {
            return r;
        }

        TDebug.LogError("CSeasonPass没有此id:" + id + ",count:" + mCSeasonPassCached.Count + ",fileCount:" + ConfigCount);
        if (mCSeasonPassCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // The list is sorted by Level, and the search assumes Exp rises with Level. For example,
    // levels 1, 2 and 3 with Exp 0, 100 and 250 give level 2 for exp 180, level 3 for exp 300, and
    // level 1 for exp -5. The log and the reset are reached only when the list is empty.
    public CSeasonPassLevel GetCSeasonPassLevelByExpNoCopy(int exp)
    {
        // 取Exp不超过exp的最高等级;exp比所有等级都低时取最低等级,表不空就不返回null
        for (int i = mCSeasonPassLevelList.Count - 1; i >= 0; i--)
        {
            if (exp >= mCSeasonPassLevelList[i].Exp)
                return mCSeasonPassLevelList[i];
        }
        if (mCSeasonPassLevelList.Count > 0)
        {
            return mCSeasonPassLevelList[0];
        }

        TDebug.LogError("CSeasonPassLevel为空,fileCount:" + ConfigCount);
        AssetsLoader.ResetWhenMissGameData();
        return null;
    }

    // Looks up a tower row by tower level, the key the Tower branch uses.
    public CTower GetCTowerNoCopy(int towerLevel)
    {
        CTower r = null;

        if (mCTowerCached.TryGetValue(towerLevel, out r))
        {
            return r;
        }

        TDebug.LogError("CTower没有此towerLevel:" + towerLevel + ",count:" + mCTowerCached.Count + ",fileCount:" + ConfigCount);
        if (mCTowerCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over TrainSpMap rows, with the usual miss handling.
    public CTrainSpMap GetCTrainSpMapNoCopy(int idx)
    {
        CTrainSpMap r = null;

        if (mCTrainSpMapCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CTrainSpMap没有此idx:" + idx + ",count:" + mCTrainSpMapCached.Count + ",fileCount:" + ConfigCount);
        if (mCTrainSpMapCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over TrainSpMember rows, with the usual miss handling.
    public CTrainSpMember GetCTrainSpMemberNoCopy(int idx)
    {
        CTrainSpMember r = null;

        if (mCTrainSpMemberCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CTrainSpMember没有此idx:" + idx + ",count:" + mCTrainSpMemberCached.Count + ",fileCount:" + ConfigCount);
        if (mCTrainSpMemberCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }

    // Idx lookup over TravelSpecEvent rows, with the usual miss handling.
    public CTravelSpecEvent GetCTravelSpecEventNoCopy(int idx)
    {
        CTravelSpecEvent r = null;

        if (mCTravelSpecEventCached.TryGetValue(idx, out r))
        {
            return r;
        }

        TDebug.LogError("CTravelSpecEvent没有此idx:" + idx + ",count:" + mCTravelSpecEventCached.Count + ",fileCount:" + ConfigCount);
        if (mCTravelSpecEventCached.Count == 0)
        {
            AssetsLoader.ResetWhenMissGameData();
        }

        return null;
    }
    #endregion
}
