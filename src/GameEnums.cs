/*
 * Shared enum definitions for audio, bundles, battles, windows, guides, easing and other game
 * systems, plus a delegate type for collision callbacks. Most enums start at 0 and number the rest
 * in declaration order. The comments below note the members whose values break that pattern.
 */
using UnityEngine;

public enum AlarmType
{
    None = 0,
    LastTime,
    Point,
}

public enum AnimatePerOptions
{
    LETTER = 0,
    WORD,
    LINE,
}

public enum AnimationTime
{
    GAME_TIME = 0,
    REAL_TIME,
}

public enum AnimationType
{
    LocalPosition = 0,
    LocalRotation,
    LocalScale,
    Color,
    WidthAndHeight,
    WorldPosition,
    ShaderAniParam,
    AnchoredPosition,
    Alpha,
}

public enum AppModeType
{
    Release = 0,
    KeepOrigin,
    FullDebug,
}

public enum AssemblyType
{
    None = 0,
    Reflect,
    Ilr,
}

public enum AssetLoaderType : byte
{
    TResources = 0,
    Bundle,
}

public enum AudioName
{
    Audio_Click = 0,
    Audio_LevelUp,
    Audio_BattleWin,
    Audio_BattleLose,
    Audio_WaKuang,
    FriendHeadClick,
    Magic2,
    vofail,
    vowin,
}

public enum BadgeChainType
{
    Produce = 0,
}

public enum BadgeStatus
{
    NoOpen = 0,
    ShowBadge,
    Normal,
}

public enum BattleDescType
{
    self = 0,
    aim,
    loser,
    winner,
    dmg,
    backDmg,
    spell,
    duration,
    num,
    prom,
    weather,
    max,
}

public enum BattleResultType : byte
{
    Win = 0,
    Fail,
    Equal,
    Escape,
    Unknown,
    Max,
}

public enum BattleType
{
    None = 0,
    Enemy_Auto_Battle,
    My_Auto_Battle,
    Enemy_Hand_Battle,
    My_Hand_Battle,
}

/// <summary>
/// None is -1, so the first real track, AudioBg_Battle, takes 0, and the other two take 1 and 2.
/// </summary>
public enum BgName
{
    None = -1,
    AudioBg_Battle,
    AudioBg_Main,
    AudioBg_Travel,
}

public enum BroadcastEnum
{
    Warn = 0,
    Error,
    Notices,
}

public enum BundleType
{
    StartBundle = 0,
    SceneBundle,
    SpriteBundle,
    WindowBundle,
    AudioBundle,
    LuaScriptBundle,
    MainBundle,
    BaseBundle,
    GameDataBundle,
    EffectBundle,
    SpritePartBundle,
    SpritePrefabBundle,
    PartBundle,
    IllegalText,
    InitRoot,
    AudioClipBundle,
    LegalText,
}

public enum CancelType
{
    Click = 0,
    Finish,
}

/// <summary>
/// None is declared after Max, so it takes 6, one above Max (5). Max is not the highest value in
/// this enum.
/// </summary>
public enum ChannelGroupType
{
    Self = 0,
    YiJie,
    YingYongBao,
    OPPO,
    Bilibili,
    Max,
    None,
}

public enum ChannelType
{
    System = 0,
    World,
    Sect,
}

public enum CloseActionType
{
    None = 0,
    OpenHide,
    NotCloseChild,
}

public enum CloseUIEvent
{
    None = 0,
    CloseAll,
    CloseCurrent,
    HideCurrent,
}

public enum CloseWinType
{
    Disable = 0,
    Destroy,
}

/// <summary>
/// Signature for handlers that receive a Unity physics Collision.
/// </summary>
public delegate void CollisionDelegate(Collision col);

public enum ConnectServerType
{
    None = 0,
    Game,
}

public enum CostType
{
    Free = 0,
    Diamond,
    Max,
}

public enum CupRaceStage
{
    None = 0,
    PointStage,
    Knockout,
}

public enum DemandTrueType : byte
{
    Number = 0,
    Delta,
    Once,
}

public enum DepthType
{
    FloorWindow = 0,
    NormalWindow,
    TopWindow,
    TopBattleWindow,
    OverlayWindow,
}

/// <summary>
/// The value is not the count itself: Two is 0, Four 1, Six 2 and Eight 3.
/// </summary>
public enum DirNumType : byte
{
    Two = 0,
    Four,
    Six,
    Eight,
}

/// <summary>
/// Values split into a local run (LocalMin 0, LNormal 1, LBackAtk 2) and a server run (ServerMin 3,
/// SNormal 4, SBackAtk 5).
/// </summary>
public enum DmgOccurType : byte
{
    LocalMin = 0,
    LNormal,
    LBackAtk,
    ServerMin,
    SNormal,
    SBackAtk,
}

/// <summary>
/// Damage kinds fill 0 to 5, ending at HpDmgMax. HpCureNormal (6) and HpVampire (7) sit above
/// HpDmgMax.
/// </summary>
public enum DmgResultType : byte
{
    HpDmgMin = 0,
    HpDmgNormal,
    HpDmgBlock,
    HpDmgMiss,
    HpDmgCrit,
    HpDmgMax,
    HpCureNormal,
    HpVampire,
}

public enum DoActType : byte
{
    OpenWin = 0,
    CloseWin,
    ActiveTask,
    AcceptTask,
    FinishTask,
    RejectTask,
    ShowChat,
    Touch,
    Drag,
    Max,
}

public enum DoubleRaceStage
{
    None = 0,
    Group,
    Knockout,
}

/// <summary>
/// After Linear (0), each of the ten families takes four values in the order Out, In, InOut, OutIn.
/// Family k, counting from 0, spans 1+4k to 4+4k; for example, Elastic is k = 7, so ElasticEaseOut
/// is 29.
/// </summary>
public enum EasingEquation
{
    Linear = 0,
    QuadEaseOut,
    QuadEaseIn,
    QuadEaseInOut,
    QuadEaseOutIn,
    ExpoEaseOut,
    ExpoEaseIn,
    ExpoEaseInOut,
    ExpoEaseOutIn,
    CubicEaseOut,
    CubicEaseIn,
    CubicEaseInOut,
    CubicEaseOutIn,
    QuartEaseOut,
    QuartEaseIn,
    QuartEaseInOut,
    QuartEaseOutIn,
    QuintEaseOut,
    QuintEaseIn,
    QuintEaseInOut,
    QuintEaseOutIn,
    CircEaseOut,
    CircEaseIn,
    CircEaseInOut,
    CircEaseOutIn,
    SineEaseOut,
    SineEaseIn,
    SineEaseInOut,
    SineEaseOutIn,
    ElasticEaseOut,
    ElasticEaseIn,
    ElasticEaseInOut,
    ElasticEaseOutIn,
    BounceEaseOut,
    BounceEaseIn,
    BounceEaseInOut,
    BounceEaseOutIn,
    BackEaseOut,
    BackEaseIn,
    BackEaseInOut,
    BackEaseOutIn,
}

public enum EffectMiscCategoryEnum
{
    Buff = 0,
    Dot,
    Action,
}

public enum EffectMiscTypeEnum
{
    None = 0,
    Poison,
    Bleed,
    HighlyPoison,
    Recover,
    Rebirth,
    Dizzy,
    ResistanceDizzy,
    Chaos,
    Sleep,
    Pluviose,
    Vision,
    Omamori,
    IceFrost,
    Firing,
    Assist,
    Revenge,
    Demons,
    Sneak,
    /// <summary>
    /// NONE is an alias sharing the value 0 with None, not a separate member.
    /// </summary>
    NONE = None,
}

public enum EffectTypeEnum
{
    None = 0,
    PhyDamage,
    MagDamage,
    StateDamage,
    Heal,
    Mutex,
    PhyLifeRemoval,
    MagLifeRemoval,
    Revive,
    Weather,
}

/// <summary>
/// Editor is -1, so Standalone is 0, Android 1 and iOS 2.
/// </summary>
public enum EnviormentType
{
    Editor = -1,
    Standalone,
    Android,
    iOS,
    None = Standalone, // AdsMgr 的叫法：不在手机上（编辑器之外的桌面），同 Standalone
}

public enum EvtListenerType
{
    ShowOfflineTime = 0,
    MapEventCanReward,
    ProductFinish,
    GuideModuleOpen,
    CanRetreat,
    TravelNewSite,
    InventoryBadgeOpen,
    TravelNewEvent,
    FreshBadge,
}

public enum FaceType
{
    no = 0,
    happy,
    serious,
    sad,
}

public enum GameConditionEnum
{
    GuideLayerAndIsFalse = 0,
    GuideLayerAndIsTrue,
    DevelopHeroCount,
    WindowIsOpen,
    WindowIsClose,
    HistoryTeamLvGTE,
    MaxHeroLevelUpGTE,
    AllDevelopHeroLevelUpGTE,
    AllDevelopHeroTrasferGTE,
    Max,
}

public enum GuideAction
{
    GuideClose = 0,
}

/// <summary>
/// Stored as a short; Max is 1.
/// </summary>
public enum GuidePointUI : short
{
    Lobby_WorldBtn = 0,
    Max,
}

/// <summary>
/// _1 to _34 equal their own numbers because None takes 0. The list then jumps to explicit 51 and
/// 52, so 35 to 50 have no name.
/// </summary>
public enum GuideStepNum
{
    None = 0,
    _1,
    _2,
    _3,
    _4,
    _5,
    _6,
    _7,
    _8,
    _9,
    _10,
    _11,
    _12,
    _13,
    _14,
    _15,
    _16,
    _17,
    _18,
    _19,
    _20,
    _21,
    _22,
    _23,
    _24,
    _25,
    _26,
    _27,
    _28,
    _29,
    _30,
    _31,
    _32,
    _33,
    _34,
    _51 = 51,
    _52 = 52,
}
