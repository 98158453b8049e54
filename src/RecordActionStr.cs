/*
 * Holds one battle record action read from the stream and turns it into a log line. ReadFrom fills
 * the type, the dialogue kind and a map of string values keyed by BattleDescType. ToStr picks a
 * CPVEDialogue by type and kind and fills its placeholders from that map. It turns role positions
 * into names through Window_Battle or, if no role is found, through the current battle record.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 战斗记录的一条动作:类型 + 按 BattleDescType 存的字符串值(字节布局见 BattleRecordStr)
/// </summary>
public class RecordActionStr
{
    public PVELoggerType Type;
    /// <summary>
    /// CPVEDialogue.DescType:0 为静默
    /// </summary>
    public int DescType;
    /// <summary>
    /// Values are kept as strings; GetValueTryInt parses them when a number is needed.
    /// </summary>
    private Dictionary<BattleDescType, string> mValueDict = new Dictionary<BattleDescType, string>();

    public bool IsVisible
    {
        get { return DescType != 0; }
    }

    public void ReadFrom(BinaryReader ios)
    {
        Type = (PVELoggerType)ios.ReadByte();
        DescType = ios.ReadByte();
        // Layout: a byte for the type, a byte for the desc type, a byte for the count, then that
        // many pairs of a byte key and a UTF string. A repeated key keeps its last value.
        int num = ios.ReadByte();
        for (int i = 0; i < num; i++)
        {
            BattleDescType key = (BattleDescType)ios.ReadByte();
            mValueDict[key] = NetUtils.ReadUTF(ios);
        }
    }

    /// <summary>
    /// 没有这个值或不是整数时为 0
    /// </summary>
    public int GetValueTryInt(BattleDescType ty)
    {
        string str;
        int val = 0;
        if (mValueDict.TryGetValue(ty, out str))
        {
            int.TryParse(str, out val);
        }
        return val;
    }

    /// <summary>
    /// 战斗日志文本:CPVEDialogue.Describe 里 {n} 为 BattleDescType 值为 n 的项;
    /// self/aim/loser/winner 换成角色名,spell 换成技能名,weather 换成天气名,其余照原值
    /// </summary>
    public string ToStr()
    {
        CPVEDialogue dialogue = CPVEDialogue.Fetcher.GetCPVEDialogueByTypeNoCopyRandom(Type, DescType);
        if (dialogue == null)
        {
            return string.Empty;
        }

        // The array has BattleDescType.max slots, and every missing value becomes an empty string,
        // so any {n} below max in Describe formats without error.
        object[] args = new object[(int)BattleDescType.max];
        for (int i = 0; i < args.Length; i++)
        {
            BattleDescType ty = (BattleDescType)i;
            string str;
            if (!mValueDict.TryGetValue(ty, out str))
            {
                args[i] = string.Empty;
                continue;
            }
            switch (ty)
            {
                case BattleDescType.self:
                case BattleDescType.aim:
                case BattleDescType.loser:
                case BattleDescType.winner:
                    // A role still on the field gives its display name; otherwise the hero in the
                    // battle record supplies the name.
                    Part_BattleRole role = Window_Battle.Instance.GetRoleByUniquePos(GetValueTryInt(ty));
                    args[i] = role != null ? Window_Battle.Instance.GetRoleName(role) : GetRecordHeroName(GetValueTryInt(ty), str);
                    break;
                case BattleDescType.spell:
                    args[i] = CSpell.GetSpellName(GetValueTryInt(ty));
                    break;
                case BattleDescType.weather:
                    args[i] = CWeather.GetWeatherName(GetValueTryInt(ty));
                    break;
                default:
                    args[i] = str;
                    break;
            }
        }
        return LangMgr.GetTextFormat(dialogue.Describe, args);
    }

    /// <summary>
    /// 还没有角色的英雄(如 HeroUp 时正在上场的)按战斗记录里的英雄取名,挑战方同 Window_Battle.GetRoleName 为"你";
    /// 记录里也没有时照原值
    /// </summary>
    private static string GetRecordHeroName(int uniquePos, string str)
    {
        BattleRecordStr record = BattleMgr.Instance.CurRecord;
        // Dividing the position by DefierStartUniquePos picks the team, and the remainder is the
        // hero key. If that constant were 10, position 13 would give team 1 and key 3.
        BattleRecordTeam team = uniquePos / BattleMgr.DefierStartUniquePos == BattleMgr.ChallengerTeam ? record.ChallengerTeam : record.DefierTeam;
        BattleRecordHero hero;
        if (team == null || !team.HeroMap.TryGetValue(uniquePos % BattleMgr.DefierStartUniquePos, out hero))
        {
            return str;
        }
        return hero.IsChallenger() ? "你" : hero.Name;
    }
}
