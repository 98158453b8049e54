/*
 * Holds one hero's base attributes, read from a binary stream, and turns them into level-dependent
 * stats in place. Serialize fills the fields in a fixed stream order. Properties then adds
 * level-up, species and career growth, career transfer bonuses, caller-supplied bonuses and talent
 * book values, and applies percentage bonuses last so they scale every flat gain. AddProm,
 * AddPromPercent and GetProm map a PromType to the matching field for flat addition, scaling and
 * reading. Lookups go through static fetchers of this and related tables, which must be set before
 * Properties or GetHeroName runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 英雄
/// </summary>
public class CHero : DescObject
{
    /// <summary>
    /// 英雄类型
    /// </summary>
    public enum PVEHeroEnum
    {
        None = 0,
        PlayerHero = 1,
        MonsterByHeroWrap = 2,
        Monster = 3,
    }

    /// <summary>
    /// 英雄性别
    /// </summary>
    public enum Sex
    {
        None = 0,
        Male = 1,
        Female = 2,
    }

    public CHero() { }

    /// <summary>
    /// Copies every stat field from origin after the base copy, so Properties can run on the new
    /// instance while origin's properties keep their values. The two spell arrays are assigned by
    /// reference, so both instances share the same arrays.
    /// </summary>
    public CHero(CHero origin)
        : base(origin)
    {
        Career = origin.Career;
        Species = origin.Species;
        Level = origin.Level;
        CommonSpell = origin.CommonSpell;
        AtkSpell = origin.AtkSpell;
        PassiveSpell = origin.PassiveSpell;
        Str = origin.Str;
        Brains = origin.Brains;
        Agi = origin.Agi;
        Con = origin.Con;
        Vit = origin.Vit;
        Hp = origin.Hp;
        Attack = origin.Attack;
        Hit = origin.Hit;
        Dodge = origin.Dodge;
        Crit = origin.Crit;
        Resilience = origin.Resilience;
        CritRate = origin.CritRate;
        Tough = origin.Tough;
        Block = origin.Block;
        Broken = origin.Broken;
        DefPhysical = origin.DefPhysical;
        DefMagic = origin.DefMagic;
        DmgPhysical = origin.DmgPhysical;
        DmgMagic = origin.DmgMagic;
        HealPercent = origin.HealPercent;
        Desc = origin.Desc;
        Icon = origin.Icon;
        CareerSort = origin.CareerSort;
    }

    private static IHeroFetcher mHeroInter = null;
    public static IHeroFetcher Fetcher
    {
        get { return mHeroInter; }
        // Only the first non-null value is kept; while a fetcher is set, later assignments are
        // ignored.
        set
        {
            if (mHeroInter == null)
            {
                mHeroInter = value;
            }
        }
    }

    /// <summary>
    /// 职业
    /// </summary>
    public Eint Career { get; private set; }

    /// <summary>
    /// 种族
    /// </summary>
    public Eint Species { get; private set; }

    /// <summary>
    /// 等级
    /// </summary>
    public Eint Level { get; private set; }

    /// <summary>
    /// 普攻ID
    /// </summary>
    public int CommonSpell { get; private set; }

    /// <summary>
    /// 攻击技能
    /// </summary>
    public int[] AtkSpell { get; private set; }

    /// <summary>
    /// 被动技能
    /// </summary>
    public int[] PassiveSpell { get; private set; }

    /// <summary>
    /// 力量
    /// </summary>
    public Eint Str { get; private set; }

    /// <summary>
    /// 智力
    /// </summary>
    public Eint Brains { get; private set; }

    /// <summary>
    /// 敏捷
    /// </summary>
    public Eint Agi { get; private set; }

    /// <summary>
    /// 体魄
    /// </summary>
    public Eint Con { get; private set; }

    /// <summary>
    /// 耐力
    /// </summary>
    public Eint Vit { get; private set; }

    /// <summary>
    /// 生命值
    /// </summary>
    public Eint Hp { get; private set; }

    /// <summary>
    /// 攻击力
    /// </summary>
    public Eint Attack { get; private set; }

    /// <summary>
    /// 命中
    /// </summary>
    public Eint Hit { get; private set; }

    /// <summary>
    /// 闪避
    /// </summary>
    public Eint Dodge { get; private set; }

    /// <summary>
    /// 暴击
    /// </summary>
    public Eint Crit { get; private set; }

    /// <summary>
    /// 坚韧
    /// </summary>
    public Eint Resilience { get; private set; }

    /// <summary>
    /// 暴击倍率
    /// </summary>
    public Eint CritRate { get; private set; }

    /// <summary>
    /// 强韧
    /// </summary>
    public Eint Tough { get; private set; }

    /// <summary>
    /// 格挡
    /// </summary>
    public Eint Block { get; private set; }

    /// <summary>
    /// 破格
    /// </summary>
    public Eint Broken { get; private set; }

    /// <summary>
    /// 物理防御
    /// </summary>
    public Eint DefPhysical { get; private set; }

    /// <summary>
    ///  魔力防御
    /// </summary>
    public Eint DefMagic { get; private set; }

    /// <summary>
    /// 物理伤害比例
    /// </summary>
    public Eint DmgPhysical { get; private set; }

    /// <summary>
    /// 魔法伤害比例
    /// </summary>
    public Eint DmgMagic { get; private set; }

    /// <summary>
    /// 治疗比例
    /// </summary>
    public Eint HealPercent { get; private set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string Desc { get; private set; }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; private set; }

    /// <summary>
    /// 职业排序
    /// </summary>
    public short CareerSort { get; private set; }

    /// <summary>
    /// 阵容提升的称号
    /// </summary>
    public int CampTitle { get; private set; }

    /// <summary>
    /// Reads fields in stream order, which differs from declaration order: CareerSort follows
    /// Level, and each damage ratio comes before its defence. Any change must match the data
    /// exactly. Career and Species take one unsigned byte each (0 to 255), Level and CareerSort a
    /// signed 16-bit value, and each stat a 32-bit int.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        // The DescObject fields come first in the stream, so this call must stay ahead of the
        // reads below.
        base.Serialize(ios);

        Career = ios.ReadByte();
        Species = ios.ReadByte();
        Level = ios.ReadInt16();
        CareerSort = ios.ReadInt16();

        Str = ios.ReadInt32();
        Brains = ios.ReadInt32();
        Agi = ios.ReadInt32();
        Con = ios.ReadInt32();
        Vit = ios.ReadInt32();
        Hp = ios.ReadInt32();
        Attack = ios.ReadInt32();
        Hit = ios.ReadInt32();
        Dodge = ios.ReadInt32();
        Crit = ios.ReadInt32();
        Resilience = ios.ReadInt32();
        Tough = ios.ReadInt32();
        Block = ios.ReadInt32();
        Broken = ios.ReadInt32();
        DmgPhysical = ios.ReadInt32();
        DefPhysical = ios.ReadInt32();
        DmgMagic = ios.ReadInt32();
        DefMagic = ios.ReadInt32();
        HealPercent = ios.ReadInt32();
        // CritRate is stored as a float and truncated toward zero to an int, so any fraction is
        // lost; for example, 1.75 becomes 1.
        CritRate = (Eint)(int)ios.ReadSingle();
        Desc = NetUtils.ReadUTF(ios);

        // Attack spells are read before passive spells, and both arrays use the same NetUtils
        // reader with Int32 elements.
        AtkSpell = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        PassiveSpell = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    /// <summary>
    /// Returns the name of the hero found by index, or the fixed fallback text when the fetcher
    /// finds no hero.
    /// </summary>
    public static string GetHeroName(int heroIdx)
    {
        CHero hero = Fetcher.GetCHeroNoCopy(heroIdx);
        if (hero != null)
        {
            return hero.Name;
        }
        return "未知";
    }

    /// <summary>
    /// Adds growth and bonuses onto this instance's current values instead of computing them from
    /// scratch, so calling it twice on one object applies everything twice. A heroLevel of zero or
    /// less skips all level, species and career growth but still applies addProm and the talent
    /// books.
    /// </summary>
    public void Properties(int heroLevel, List<int> careerList, List<int> talentBooks, Dictionary<PromType, int> addProm)
    {
        // Holds a snapshot of the caller's bonuses, which are applied only after the level-based
        // gains below; the caller's dictionary is only read.
        Dictionary<PromType, int> localAddProDic = new Dictionary<PromType, int>();

        int[] levels = GameConstUtils.array_career_transfer_level;

        foreach (var item in addProm)
        {
            localAddProDic.Add(item.Key, item.Value);
        }

        int baseHp = (int)Hp;

        if (heroLevel > 0)
        {
            // If no level-up row is found, Hp and Attack stay at their base values.
            CHeroLevelUp heroLevelUp = CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(heroLevel);
            if (heroLevelUp != null)
            {
                baseHp = (int)Hp + heroLevelUp.Hp;
                Attack = (Eint)((int)Attack + heroLevelUp.Attack);
            }
            // Hp takes its level-up value before the bonuses below, so they add to it.
            Hp = (Eint)baseHp;

            CSpecies speciesData = CSpecies.Fetcher.GetCSpeciesByNoCopy((int)Species);

            // Species growth counts only the levels above 1. At heroLevel 10 with StrAdd 1.5,
            // strAllAdd starts at 9 × 1.5 = 13.5.
            int trainLvlAdd = heroLevel - 1;
            float strAllAdd = speciesData.StrAdd * trainLvlAdd;
            float brainsAllAdd = speciesData.BrainsAdd * trainLvlAdd;
            float agiAllAdd = speciesData.AgiAdd * trainLvlAdd;
            float conAllAdd = speciesData.ConAdd * trainLvlAdd;
            float vitAllAdd = speciesData.VitAdd * trainLvlAdd;

            // Index i ties careerList[i] to levels[i], so careerList must not run past the end of
            // levels before the loop breaks. A null career is skipped but still uses up its index,
            // so each later career keeps its own transfer level.
            for (int i = 0, count = careerList.Count; i < count; i++)
            {
                CCareer carrerData = CCareer.Fetcher.GetCCareerByNoCopy(careerList[i]);
                if (carrerData == null)
                {
                    continue;
                }

                // The first career whose transfer level is above heroLevel ends the loop, so
                // neither it nor any later career adds growth or transfer bonuses.
                if (levels[i] > heroLevel) break;

                int nextCarrerTransLevel = 0;
                if (levels.Length > i + 1)
                {
                    // Each career grows for the levels spent in it, capped at the span to the next
                    // transfer level. With levels {1, 20, 40} and heroLevel 30, career 0 gets
                    // min(29, 19) = 19, career 1 gets min(10, 20) = 10, and career 2 stops the
                    // loop because 40 > 30.
                    nextCarrerTransLevel = Mathf.Min((heroLevel - levels[i]), levels[i + 1] - levels[i]);
                }
                else
                {
                    // The last transfer level has no cap, so the final career grows for every
                    // level above its transfer level.
                    nextCarrerTransLevel = heroLevel - levels[i];
                }

                if (nextCarrerTransLevel > 0)
                {
                    strAllAdd += carrerData.StrAdd * nextCarrerTransLevel;
                    brainsAllAdd += carrerData.BrainsAdd * nextCarrerTransLevel;
                    agiAllAdd += carrerData.AgiAdd * nextCarrerTransLevel;
                    conAllAdd += carrerData.ConAdd * nextCarrerTransLevel;
                    vitAllAdd += carrerData.VitAdd * nextCarrerTransLevel;
                }

                // Transfer bonuses are added once for each reached career, even one that gave zero
                // growth levels because heroLevel equals its transfer level. TransferProm and
                // TransferValue are paired by index.
                for (int transferPropIndex = 0; transferPropIndex < carrerData.TransferProm.Length; transferPropIndex++)
                {
                    AddProm(carrerData.TransferProm[transferPropIndex], carrerData.TransferValue[transferPropIndex]);
                }
            }

            // Each growth total is summed as a float and truncated only here, once. For example,
            // 13.5 + 4.75 = 18.25 adds 18 to Str, where truncating each part first would add 17.
            Str = (Eint)((int)Str + (int)strAllAdd);
            Brains = (Eint)((int)Brains + (int)brainsAllAdd);
            Agi = (Eint)((int)Agi + (int)agiAllAdd);
            Con = (Eint)((int)Con + (int)conAllAdd);
            Vit = (Eint)((int)Vit + (int)vitAllAdd);
        }

        // Caller bonuses are added flat whatever heroLevel is, after level growth and before the
        // talent books.
        foreach (var item in localAddProDic)
        {
            AddProm(item.Key, item.Value);
        }

        Dictionary<PromType, int> percentAddProDic = new Dictionary<PromType, int>();
        // Talent book entries with ValueType 2 are collected for percentage scaling, and every
        // other ValueType is added flat at once. Books that cannot be resolved are skipped.
        for (int i = 0; i < talentBooks.Count; i++)
        {
            var talentBook = CAttSpell.GetAttSpellNoCopyBySpellBook(talentBooks[i]);
            if (talentBook == null) continue;

            for (int j = 0; j < talentBook.BaseAttType.Length; j++)
            {
                if (talentBook.ValueType[j] == 2)
                {
                    TUtility.AddPutPromDict(percentAddProDic, talentBook.BaseAttType[j], talentBook.BaseAttVal[j]);
                }
                else
                {
                    AddProm(talentBook.BaseAttType[j], talentBook.BaseAttVal[j]);
                }
            }
        }

        // Percentages run last, so they scale the total of base, growth, transfer, caller and flat
        // talent values.
        PerscentProperties(percentAddProDic);
    }

    /// <summary>
    /// Applies each percentage entry in turn through AddPromPercent; an entry for one type leaves
    /// every other type unchanged.
    /// </summary>
    public void PerscentProperties(Dictionary<PromType, int> promPercentDic)
    {
        foreach (var item in promPercentDic)
        {
            AddPromPercent(item.Key, item.Value);
        }
    }

    /// <summary>
    /// Multiplies one stat by one plus the converted percentage and truncates toward zero. None,
    /// and any type without a case, leave every field unchanged. Two entries for the same type
    /// would compound, but Properties passes a dictionary, so its keys are distinct.
    /// </summary>
    public void AddPromPercent(PromType promType, int addPercent)
    {
        switch (promType)
        {
            case PromType.None:
                break;
            case PromType.Str:
                Str = (Eint)(int)((int)Str * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Brains:
                Brains = (Eint)(int)((int)Brains * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Agi:
                Agi = (Eint)(int)((int)Agi * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Con:
                Con = (Eint)(int)((int)Con * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Vit:
                Vit = (Eint)(int)((int)Vit * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Hp:
                Hp = (Eint)(int)((int)Hp * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Attack:
                Attack = (Eint)(int)((int)Attack * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Dodge:
                Dodge = (Eint)(int)((int)Dodge * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Hit:
                Hit = (Eint)(int)((int)Hit * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Crit:
                Crit = (Eint)(int)((int)Crit * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.CritRate:
                CritRate = (Eint)(int)((int)CritRate * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Resilience:
                Resilience = (Eint)(int)((int)Resilience * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Tough:
                Tough = (Eint)(int)((int)Tough * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Block:
                Block = (Eint)(int)((int)Block * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.Broken:
                Broken = (Eint)(int)((int)Broken * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.DefPhysical:
                DefPhysical = (Eint)(int)((int)DefPhysical * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.DefMagic:
                DefMagic = (Eint)(int)((int)DefMagic * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.DmgPhysical:
                DmgPhysical = (Eint)(int)((int)DmgPhysical * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.DmgMagic:
                DmgMagic = (Eint)(int)((int)DmgMagic * (1 + addPercent.ToFloat_10000()));
                break;
            case PromType.HealPercent:
                HealPercent = (Eint)(int)((int)HealPercent * (1 + addPercent.ToFloat_10000()));
                break;
        }
    }
    /// <summary>
    /// Adds addValue, which may be negative, to the field that matches promType; None and unlisted
    /// types change nothing.
    /// </summary>
    public void AddProm(PromType promType, int addValue)
    {
        switch (promType)
        {
            case PromType.None:
                break;
            case PromType.Str:
                Str = (Eint)((int)Str + addValue);
                break;
            case PromType.Brains:
                Brains = (Eint)((int)Brains + addValue);
                break;
            case PromType.Agi:
                Agi = (Eint)((int)Agi + addValue);
                break;
            case PromType.Con:
                Con = (Eint)((int)Con + addValue);
                break;
            case PromType.Vit:
                Vit = (Eint)((int)Vit + addValue);
                break;
            case PromType.Hp:
                Hp = (Eint)((int)Hp + addValue);
                break;
            case PromType.Attack:
                Attack = (Eint)((int)Attack + addValue);
                break;
            case PromType.Dodge:
                Dodge = (Eint)((int)Dodge + addValue);
                break;
            case PromType.Hit:
                Hit = (Eint)((int)Hit + addValue);
                break;
            case PromType.Crit:
                Crit = (Eint)((int)Crit + addValue);
                break;
            case PromType.CritRate:
                CritRate = (Eint)((int)CritRate + addValue);
                break;
            case PromType.Resilience:
                Resilience = (Eint)((int)Resilience + addValue);
                break;
            case PromType.Tough:
                Tough = (Eint)((int)Tough + addValue);
                break;
            case PromType.Block:
                Block = (Eint)((int)Block + addValue);
                break;
            case PromType.Broken:
                Broken = (Eint)((int)Broken + addValue);
                break;
            case PromType.DefPhysical:
                DefPhysical = (Eint)((int)DefPhysical + addValue);
                break;
            case PromType.DefMagic:
                DefMagic = (Eint)((int)DefMagic + addValue);
                break;
            case PromType.DmgPhysical:
                DmgPhysical = (Eint)((int)DmgPhysical + addValue);
                break;
            case PromType.DmgMagic:
                DmgMagic = (Eint)((int)DmgMagic + addValue);
                break;
            case PromType.HealPercent:
                HealPercent = (Eint)((int)HealPercent + addValue);
                break;
        }
    }

    /// <summary>
    /// Reads back the field for a PromType as an int. None and any unlisted type return 0, which a
    /// caller cannot tell apart from a stat that really is 0.
    /// </summary>
    public int GetProm(PromType type)
    {
        switch (type)
        {
            case PromType.Str: return (int)Str;
            case PromType.Brains: return (int)Brains;
            case PromType.Agi: return (int)Agi;
            case PromType.Con: return (int)Con;
            case PromType.Vit: return (int)Vit;
            case PromType.Hp: return (int)Hp;
            case PromType.Attack: return (int)Attack;
            case PromType.DefPhysical: return (int)DefPhysical;
            case PromType.DefMagic: return (int)DefMagic;
            case PromType.Hit: return (int)Hit;
            case PromType.Dodge: return (int)Dodge;
            case PromType.Crit: return (int)Crit;
            case PromType.CritRate: return (int)CritRate;
            case PromType.Resilience: return (int)Resilience;
            case PromType.Tough: return (int)Tough;
            case PromType.Block: return (int)Block;
            case PromType.Broken: return (int)Broken;
            case PromType.DmgPhysical: return (int)DmgPhysical;
            case PromType.DmgMagic: return (int)DmgMagic;
            case PromType.HealPercent: return (int)HealPercent;
            default:
                return 0;
        }
    }
}
