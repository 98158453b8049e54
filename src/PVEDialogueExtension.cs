/// <summary>
/// Extension methods that sort PVELoggerType values into groups used by the PVE battle log:
/// main-spell steps, triggered spells, float-text kind, blocked damage and sub-spells. The groups
/// overlap. For example, DoHealSubSpell is both a sub-spell and a healing float text, and
/// DmgCritBlock is both blocked damage and a damage float text.
/// </summary>
public static class PVEDialogueExtension
{
    /// <summary>
    /// 是否主法术,主法术带步骤的战斗日志
    /// </summary>
    /// <param name="ty"></param>
    /// <returns></returns>
    public static bool IsMainSpell(this PVELoggerType ty)
    {
        switch (ty)
        {
            // The dizzy, sleep and chaos triggers are counted together with DoMainSpell as main
            // spells. They are not in the IsTriggerSpell group.
            case PVELoggerType.TriggerDizzy:
            case PVELoggerType.TriggerSleep:
            case PVELoggerType.TriggerChaos:
            case PVELoggerType.DoMainSpell:
                return true;
            default:
                return false;
        }    
    }

    /// <summary>
    /// 是否触发法术
    /// </summary>
    /// <param name="ty"></param>
    /// <returns></returns>
    public static bool IsTriggerSpell(this PVELoggerType ty)
    {
        switch (ty)
        {
            // Six specific trigger types are included here. Any other value, including the three
            // control triggers above, returns false.
            case PVELoggerType.TriggerVision:
            case PVELoggerType.TriggerOmamori:
            case PVELoggerType.TriggerDemons:
            case PVELoggerType.TriggerAssist:
            case PVELoggerType.TriggerRevenge:
            case PVELoggerType.TriggerPluviose:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// PVE飘字的类型
    /// </summary>
    /// <param name="ty"></param>
    /// <returns></returns>
    public static int GetDmgDialogueTy(this PVELoggerType ty)
    {
        switch (ty)
        {
            case PVELoggerType.DoLifeRemovalSub:
            case PVELoggerType.DmgCommon:
            case PVELoggerType.DmgMiss:
            case PVELoggerType.DmgCrit:
            case PVELoggerType.DmgCritBlock:
            case PVELoggerType.DmgBlock:
            case PVELoggerType.DmgBlockDead:
                // 0 marks the damage group, including misses, blocks and DoLifeRemovalSub.
                return 0;
            case PVELoggerType.HotDoing:
            case PVELoggerType.Vampire:
            case PVELoggerType.DoHealSubSpell:
                // 1 marks the healing group, and any other type returns -1, meaning no float text
                // is chosen.
                return 1;
            default:
                return -1;
        }
    }

    public static bool IsBlockDmg(this PVELoggerType ty)
    {
        // These are the three block variants, and all three also return 0 from GetDmgDialogueTy.
        if (ty == PVELoggerType.DmgBlock || ty == PVELoggerType.DmgBlockDead || ty == PVELoggerType.DmgCritBlock)
        {
            return true;
        }
        return false;
    }

    public static bool IsDoSubSpell(this PVELoggerType ty)
    {
        switch (ty)
        {
            // Eight sub-spell types count here, among them DoLifeRemovalSub and DoHealSubSpell,
            // which also have float-text kinds.
            case PVELoggerType.DoAttackSubSpell:
            case PVELoggerType.DoHealSubSpell:
            case PVELoggerType.DoStateSubSpell:
            case PVELoggerType.DoStateSubSpellFresh:
            case PVELoggerType.DoStateSubSpell_Short:
            case PVELoggerType.DoSignstSubSpell:
            case PVELoggerType.DoLifeRemovalSub:
            case PVELoggerType.DoWeatherSubSpell:
                return true;
            default:
                return false;
        }
    }
}
