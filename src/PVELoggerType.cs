/// <summary>
/// Kind of a battle log record, read as one byte from the CPVEDialogue table.
/// </summary>
public enum PVELoggerType : byte
{
    DmgBlock = 0,
    DmgBlockDead,
    DmgCommon,
    DmgCrit,
    DmgCritBlock,
    DmgMiss,
    DoAttackSubSpell,
    DoHealSubSpell,
    DoLifeRemovalSub,
    DoMainSpell,
    DoSignstSubSpell,
    DoStateSubSpell,
    DoStateSubSpellFresh,
    DoStateSubSpell_Short,
    DoWeatherSubSpell,
    HotDoing,
    TriggerAssist,
    TriggerChaos,
    TriggerDemons,
    TriggerDizzy,
    TriggerOmamori,
    TriggerPluviose,
    TriggerRevenge,
    TriggerSleep,
    TriggerVision,
    Vampire,
    // 以下为回放流程用 (BattleAction):num 为回合数 / weather 为天气 / self 下场, aim 上场(无人上场为 -1)
    RoundStart,
    WeatherChange,
    HeroDown,
    HeroUp,
    // 持续伤害回合结算 (Part_BattleRole.OnStateBy),HotDoing 为持续治疗
    StateDoing,
    // buff 直接结算 (Part_BattleRole.CaculateBuff)
    BuffDoing,
}
