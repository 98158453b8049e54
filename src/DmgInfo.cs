/// <summary>
/// 一次伤害/治疗的呈现数据(由战斗记录生成,交给 SpellRunner 和 Part_BattleRole.GetDamage)
/// </summary>
public class DmgInfo
{
    public int SpellId;
    public DmgResultType ResultType;
    public int Num;
    public int AtkerId;
    /// <summary>
    /// Set after construction, never by the constructor, so it stays 0 unless assigned.
    /// </summary>
    public int DefierId;
    /// <summary>
    /// 招架反弹给攻击者的伤害
    /// </summary>
    public int BlockBackDmg;
    public RecordActionStr LogActionStr;

    public DmgInfo(int spellId, DmgResultType resultType, int num, int atkerId)
    {
        SpellId = spellId;
        ResultType = resultType;
        Num = num;
        AtkerId = atkerId;
    }

    /// <summary>
    /// 伤害/治疗记录转成 DmgInfo,其它记录返回 null。aim 为受击者,dmg 为数值;
    /// isBack 为 true 时攻守互换(反弹)
    /// </summary>
    public static DmgInfo GetByRecord(int atkerUniquePos, RecordActionStr record, bool isBack)
    {
        DmgResultType resultType;
        // Dialogue type 0 leads to the damage results and 1 to the cure results; any other value
        // makes the method return null.
        switch (record.Type.GetDmgDialogueTy())
        {
            case 0:
                // Miss is tested before block and block before crit; any type of this group that
                // none of them matches is shown as normal damage.
                if (record.Type == PVELoggerType.DmgMiss)
                {
                    resultType = DmgResultType.HpDmgMiss;
                }
                else if (record.Type.IsBlockDmg())
                {
                    resultType = DmgResultType.HpDmgBlock;
                }
                else if (record.Type == PVELoggerType.DmgCrit)
                {
                    resultType = DmgResultType.HpDmgCrit;
                }
                else
                {
                    resultType = DmgResultType.HpDmgNormal;
                }
                break;
            case 1:
                resultType = record.Type == PVELoggerType.Vampire ? DmgResultType.HpVampire : DmgResultType.HpCureNormal;
                break;
            default:
                return null;
        }

        int aim = record.GetValueTryInt(BattleDescType.aim);
        // With isBack the roles swap: atkerUniquePos 3 and aim 7 give AtkerId 7 and DefierId 3.
        // BlockBackDmg and LogActionStr are left unset.
        DmgInfo dmg = new DmgInfo(record.GetValueTryInt(BattleDescType.spell), resultType, record.GetValueTryInt(BattleDescType.dmg), isBack ? aim : atkerUniquePos);
        dmg.DefierId = isBack ? atkerUniquePos : aim;
        return dmg;
    }

    /// <summary>
    /// 反弹伤害:原受击者成为攻击者
    /// </summary>
    public static DmgInfo GetBackDmg(int defierId, int atkerId, int num)
    {
        // Spell id 0 and normal damage; defierId becomes AtkerId, so the side that blocked deals
        // the returned damage.
        DmgInfo dmg = new DmgInfo(0, DmgResultType.HpDmgNormal, num, defierId);
        dmg.DefierId = atkerId;
        return dmg;
    }
}
