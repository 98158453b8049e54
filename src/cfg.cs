/*
 * Declares the game's shared enums and delegate types in the global namespace. They cover scenes,
 * server request and snapshot codes, spell, task, time and touch categories, and callbacks for
 * packet reading and Unity trigger events. Apart from the SpellAttributeEnum aliases, every member
 * takes an implicit value that counts up from zero by position. Three enums narrow their storage
 * to byte, and the two task enums label each member with an EnumDesc attribute. Because values
 * follow declaration order, reordering members changes what existing numbers mean.
 */
using System;

// 游戏场景枚举
public enum SceneType
{
    StartScene, // 游戏开始场景
    LobbyScene, // 游戏大厅场景
    LoadingScene, // 游戏加载场景
    BattleScene  // 游戏战斗场景
}

/// <summary>
/// A handler pulls its fields from the BinaryReader in sequence. Its read order must therefore
/// match the order in which the data was written.
/// </summary>
public delegate void ServPacketHander(System.IO.BinaryReader ios);

public enum SetPlayerDataScene
{
    LoginGame,
    CreateRole,
    LevelUp,
    EnterServer
}

/// <summary>
/// The 73 members run from 0 (SnapshotTime) to 72 (SnapshotGetLoot) by position. For example,
/// SnapshotMail is 19, and inserting a member before it would shift it and every later member up by
/// one.
/// </summary>
public enum SnapshotEnum
{
    SnapshotTime,
    SnapshotPlayer,
    SnapshotEnterBotting,
    SnapshotInventory,
    SnapshotPlayerAttribute,
    SnapshotPlayerAttributeLong,
    SnapshotBattleLog,
    SnapshotBattleResult,
    SnapshotAddItem,
    SnapshotFoodPlantChange,
    SnapshotTravel,
    SnapshotAddHero,
    SnapshotDevelop,
    SnapshotHeroItem,
    SnapshotCareerTransfer,
    SnapshotHeroName,
    SnapshotPlayerName,
    SnapshotBookCareer,
    SnapshotTest,
    SnapshotMail,
    SnapshotMailDetial,
    SnapshotJuniorRace,
    SnapshotJuniorRaceSelf,
    SnapshotGradeRaceFormat,
    SnapshotGradeRaceRank,
    SnapshotBattleSimpleProcess,
    SnapshotGradeRace,
    SnapshotGradeRaceSelf,
    SnapshotCupRace,
    SnapshotCupRacePointStage,
    SnapshotCupRaceKnockoutStage,
    SnapshotCupraceKonockoutGroup,
    SnapshotCupRaceKnockoutBattle,
    SnapshotCupRacePosMap,
    SnapshotCupRaceRank,
    SnapshotCupRaceChampion,
    SnapshotDoubleRace,
    SnapshotDoubleRaceGroup,
    SnapshotDoubleRaceGroupBattle,
    SnapshotDoubleRaceKnockoutRound,
    SnapshotDoubleRaceKnockoutBattle,
    SnapshotDoubleRaceFormat,
    SnapshotDoubleRaceChampion,
    SnapshotDevelopRace,
    SnapshotDevelopRaceFormat,
    SnapshotDevelopRaceSelf,
    SnapshotTeamLevelUp,
    SnapshotWork,
    SnapshotWorkFinish,
    SnapshotTrainLevel,
    SnapshotUnlockEventBook,
    SnapshotPrestige,
    SnapshotPrestigeQuest,
    SnapshotExpedition,
    SnapshotExpeditionFormat,
    SnapshotExpeditionStep,
    SnapshotSpellBookRecover,
    SnapshotMysteryStore,
    SnapshotUnlockBookEvent,
    SnapshotRaceGuess,
    SnapshotRaceGuessSelfChange,
    SnapshotMedalBinary,
    SnapshotRaceList,
    SnapshotMixAccessor,
    SnapshotAchieve,
    SnapshotAchieveSimple,
    SnapshotRaceHistory,
    SnapshotDecorateBinary,
    SnapshotRaceHistoryRewarded,
    SnapshotLoginWait,
    SnapshotBanner,
    SnapshotReconnect,
    SnapshotGetLoot
}

public enum SpellActionState
{
    WaitDelay,
    WaitPlayOver,
    Over
}

/// <summary>
/// Distinct values run from None = 0 to HealPercent = 20. The aliases at the end add names but no
/// new values.
/// </summary>
public enum SpellAttributeEnum
{
    None,
    Str,
    Brains,
    Agi,
    Con,
    Vit,
    Hp,
    Attack,
    Hit,
    Dodge,
    Crit,
    Resilience,
    CritRate,
    Tough,
    Block,
    Broken,
    DefPhysical,
    DefMagic,
    DmgPhysical,
    DmgMagic,
    HealPercent,
    /// <summary>
    /// Each alias shares the value of the member it names: Agility and Agi are 3, Constitution 4,
    /// Vitality 5, and Int and Brains 2. Converting 3 to a string may give either name, because
    /// .NET does not specify which one it returns for duplicated values.
    /// </summary>
    Agility = Agi,
    Constitution = Con,
    Vitality = Vit,
    Int = Brains,
}

public enum SpellObjective
{
    None,
    Rand,
    MinHp,
    All,
    Parallel,
    Lateral,
    InAllWill,
    InAll,
    Extends,
    Sources,
    Self
}

public enum SpellTypeEnum
{
    None,
    InitiativeSpell,
    PassivitySpell,
    RoundSpell,
    InnateSpell,
    DeathwhisperSpell
}

public enum SpellWeatherEnum
{
    None,
    MeleeChange,
    RemoteChange,
    YingChange,
    YangChange,
    HitChange,
    SleepChange,
    ChaosChange,
    BleedChange,
    PoisonChange,
    BrokenChange,
    DodgeChange,
    BlockChange
}

/// <summary>
/// Implicit values run from Ping = 0 to TrialBattlePVE = 128; inserting a member renumbers all later
/// requests, so append new ones at the end.
/// </summary>
public enum SymmetricEnum
{
    Ping,
    VerifyToken,
    Register,
    Login,
    EnterGame,
    CreateRole,
    EnterLobby,
    PullInfo,
    RecruitHero,
    DiscardHero,
    FeedHero,
    CareerTransferStart,
    CareerTransferSelect,
    FinishDevelop,
    StudySpell,
    ReStudySpell,
    EnterPVE,
    SetPlayerName,
    SetHeroName,
    FoodKitchenCook,
    FoodPlantStart,
    FoodPlantHarvest,
    FoodPlantDelete,
    FoodPlantUnlock,
    TravelStart,
    TravelChangeHero,
    TravelSelect,
    CreatePayOrder,
    VerifyPayOrder,
    PullCupRace,
    CupRaceStart,
    CupRaceChange,
    CupRaceChallenge,
    PullCupRaceRank,
    PullCupRaceKnockoutGroup,
    PullCupRaceKnockoutBattle,
    PullCupRaceChampion,
    PullCupRaceOtherPlayer,
    ReplayBattle,
    PullGradeRace,
    GradeRaceChangeFormat,
    PullGradeRaceRank,
    GradeRaceChallenge,
    PullGradeRaceSelf,
    JuniorRaceChallenge,
    PullJuniorRaceRank,
    PullJuniorRaceSelf,
    JuniorRaceRestart,
    ReciveMail,
    FreshNewMail,
    PullDoubleRace,
    PullDoubleRaceGroup,
    PullDoubleRaceGroupBattle,
    PullDoubleRaceKnockoutRound,
    PullDoubleRaceKnockoutBattle,
    DoubleRaceChangeFormat,
    PullDoubleRaceChampion,
    PullDoubleRaceOtherPlayer,
    PullDevelopRace,
    DevelopRaceStart,
    DevelopRaceChangeFormat,
    DevelopRaceChallenge,
    SellItem,
    UseItem,
    WorkStart,
    WorkFinish,
    PullTrainLevel,
    TrainStart,
    PullUnlockEventBook,
    PullExpedition,
    StartExpedition,
    ChangeExpeditionHero,
    ExpeditionChallenge,
    UnloadExpeditionHero,
    PrestigeQuestReceive,
    PrestigeQuestGiveUp,
    PrestigeQuestEnterPVE,
    DrawSpellBook,
    StudyPassiveSpell,
    UseSpellBook,
    RecoverSpellBook,
    SaveGuideStep,
    BuyMysteryProduct,
    FreshMysteryProduct,
    FinishBookEvent,
    PullRaceGuess,
    StartRaceGuess,
    GetRaceGuessReward,
    ChangeMedal,
    PullRaceList,
    ExchangeStamina,
    AchieveFinish,
    PullInfoByAchieve,
    PullRaceHistory,
    PullRebirthInfo,
    VerifyRebirth,
    BuyDecorate,
    EquipDecorate,
    RaceHistoryReward,
    LearnSpell,
    ResetPasswd,
    GetSmsCode,
    PassportForget,
    SmsVerifyPassport,
    AccountBind,
    PlatformLogin,
    AdsPlayVetify,
    AdsPlaySuccess,
    GetDailySignReward,
    GetFirstChargeReward,
    MapEnd,
    ChangeDungeonMapHeroPos,
    CareerTransferFinish,
    PullGradeRaceWeekRank,
    PullTowerInfo,
    PullTowerGame,
    PullTowerBattleReport,
    TowerFindPlayer,
    TowerTodayReward,
    TowerRobPVP,
    PullTowerRank,
    TowerDaDiShuStart,
    TowerDaDiShuFinish,
    TowerZhaoGongFinish,
    TrainSpEnterPVE,
    TrainSpEnd,
    TrainSpRevive,
    TravelSpecEventSelect,
    TrialBattlePVE
}

/// <summary>
/// TGTSexMale is 0, so a default-initialised value reads as male rather than TGTSexUnknown (2).
/// </summary>
public enum TGTUserSex
{
    TGTSexMale,
    TGTSexFemale,
    TGTSexUnknown
}

public enum TGTUserType
{
    TGTTypeAnonymous,
    TGTTypeRegistered
}

/// <summary>
/// Byte-backed, with values from Inactive = 0 to Rejected = 6. Each EnumDesc label is attribute
/// metadata, so it does not change the stored byte.
/// </summary>
public enum TaskStateType : byte
{
    [EnumDesc("未激活")]
    Inactive,
    [EnumDesc("不可领取")]
    Unacceptable,
    [EnumDesc("可领取")]
    Acceptable,
    [EnumDesc("待完成")]
    Completing,
    [EnumDesc("已完成、待领奖")]
    Finished,
    [EnumDesc("已奖励")]
    Rewarded,
    [EnumDesc("已废弃")]
    Rejected
}

/// <summary>
/// Byte-backed, with Newer = 0 through Branch = 3, each carrying an EnumDesc label.
/// </summary>
public enum TaskType : byte
{
    [EnumDesc("新手任务")]
    Newer,
    [EnumDesc("日常任务")]
    Daily,
    [EnumDesc("主线任务")]
    MainLine,
    [EnumDesc("支线任务")]
    Branch
}

public enum TextDisplayAxis
{
    HORIZONTAL,
    VERTICAL
}

/// <summary>
/// None is 0 and is the default; Travel is 1.
/// </summary>
public enum TimeCountType
{
    None,
    Travel
}

/// <summary>
/// Values rise from Second = 0 to Day = 3 in order of unit size. Comparing two values therefore
/// compares the size of their units, not an amount of time.
/// </summary>
public enum TimeUnit
{
    Second,
    Minute,
    Hour,
    Day
}

public enum TouchParamType
{
    SizeObj,
    RectObj,
    PosObj,
    SizeBtw,
    SizeXy,
    PosXy,
    Rect
}

/// <summary>
/// Byte-backed, with Dungeon = 0 and Sect = 1.
/// </summary>
public enum TreeMapType : byte
{
    Dungeon,
    Sect
}

/// <summary>
/// Callbacks receive a UnityEngine.Collider, the type Unity passes to its trigger messages.
/// </summary>
public delegate void TriggerDelegate(UnityEngine.Collider col);

public enum ValueProgression
{
    Constant,
    Random,
    Eased
}

/// <summary>
/// Values run from MAX_PRESTIGE_TASK_NUM = 0 to MAX_TRAIN_AVATAR_NUM = 4 by position.
/// </summary>
public enum VipAddition
{
    MAX_PRESTIGE_TASK_NUM,
    MAX_PRESTIGE_TASK_FREE_FRESH,
    MAX_TOWER_FAIL_NUM,
    TIME_SPELL_LEARN,
    MAX_TRAIN_AVATAR_NUM
}

/// <summary>
/// UnfullSreen is 0 and is therefore the default.
/// </summary>
public enum WinDisplayType
{
    UnfullSreen,
    FullScreen
}
