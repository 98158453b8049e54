/*
 * Represents one owned hero: level, experience, career history, nature values, learned spells,
 * spell and talent book slots, and attribute bonuses stored scaled by PROM_PARSE_COEFFI. ReadForm
 * fills these from a binary stream. GetHeroWithPropertie builds a CHero from MyHero and applies
 * the level, careers, talent books and unscaled bonuses. Many queries derive from CareerList: its
 * last entry is the current career and its length is the transfer count. The feed, transfer and
 * train checks combine level caps, a pending transfer and the remaining training points.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class HeroItem : DescObject
{
    /// <summary>
    /// Stored bonuses are 100 times the shown value, and GainPromMapReal divides by this with
    /// integer division. So a stored 250 shows as 2.
    /// </summary>
    public static readonly int PROM_PARSE_COEFFI = 100;///<属性转换系数
    public enum HeroItemPartEnum
    {
        LevelUp,
        Spell,
        Talent,
        AfterTrain,
    }
    #region MemberValues
    public int CurLevel = 0;///<当前等级
    public int CurExp = 0;///<当前经验
    public CHero MyHero = new CHero();
    public List<int> CareerList = new List<int>();
    public Dictionary<PromType, int> PromFakeMap = new Dictionary<PromType, int>();

    public List<int> AtkSpellList = new List<int>();
    public Dictionary<int, int> TalentMap = new Dictionary<int, int>();

    public int HeroPos = 0;
    private string mHeroName;
    public int[] Nature = new int[4];///<4维性格

    public int TrainNum = 0;///<调教次数
    public List<int> SpellBooks = new List<int>();//技能书列表位置代表格子id.类型需要进行判断
    public List<int> TalentBooks = new List<int>();
    public bool IsDiable = false;///<本次玩法中已使用,不可再选
    #endregion

    #region Class

    public HeroItem()
    {

    }
    public HeroItem(CHero hero):base(hero)//生成英雄实例
    {
        MyHero = hero;
    }
    /// <summary>
    /// Assigns origin's lists, dictionaries, nature array and MyHero by reference, so changes
    /// through either instance show in both. IsDiable is not carried over and starts false.
    /// </summary>
    public HeroItem(HeroItem origin):base(origin)//复制英雄实例
    {
        CurLevel = origin.CurLevel;
        CurExp = origin.CurExp;
        CareerList = origin.CareerList;
        PromFakeMap = origin.PromFakeMap;
        AtkSpellList = origin.AtkSpellList;
        SpellBooks = origin.SpellBooks;
        TalentBooks = origin.TalentBooks;
        TalentMap = origin.TalentMap;
        mHeroName = origin.mHeroName;
        MyHero = origin.MyHero;
        Nature = origin.Nature;
        HeroPos = origin.HeroPos;
        TrainNum = origin.TrainNum;
    }
    public CHero GetHeroWithPropertie()
    {
        CHero hero = new CHero(MyHero);
        hero.Properties(CurLevel, CareerList, TalentBooks, GainPromMapReal());
        return hero;
    }
    #endregion
    #region IOMethod
    public void ReadForm(BinaryReader ios)
    {
        // Read order and widths must match the sender: byte level, byte train count, int16
        // experience, name, then nature and the four int lists, then two count-prefixed maps.
        CurLevel = ios.ReadByte();
        TrainNum = ios.ReadByte();
        CurExp = ios.ReadInt16();
        mHeroName = NetUtils.ReadByteUTF(ios);
        Nature = NetUtils.ReadArraySizeByte(ios,IntSizeEnum.Int16);
        CareerList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
        AtkSpellList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
        SpellBooks = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
        TalentBooks = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32); 

        // Each map starts with a one-byte count, so it holds at most 255 entries. Attribute
        // entries are a byte key and an int32 scaled value; talent entries are an int32 key and a
        // byte value. A repeated key makes Add throw.
        int size = ios.ReadByte();
        PromFakeMap = new Dictionary<PromType, int>();
        for (int i = 0; i < size; i++)
        {
            PromType first = (PromType)ios.ReadByte();
            int second = ios.ReadInt32();
            PromFakeMap.Add(first, second);
        }

        size = ios.ReadByte();
        TalentMap = new Dictionary<int, int>();
        for (int i = 0; i < size; i++)
        {
            int first = ios.ReadInt32();
            int second = ios.ReadByte();
            TalentMap.Add(first, second);
        }
    }
    #endregion
 
    #region Funs
    public int GetCareerTypeLevel(int careerType)
    {
        int careerLevel = 0;
        // Counts every career in the history that has the given type, so it measures tiers reached
        // in that line, not just whether the current career matches. Careers missing from the
        // table are skipped.
        for (int i = 0, length = CareerList.Count; i < length; i++)
        {
            CCareer cCareer = CCareer.Fetcher.GetCCareerByNoCopy(CareerList[i]);
            if (cCareer != null && cCareer.Type == careerType)
            {
                careerLevel++;
            }
        }
        return careerLevel;
    }
    public int GetRemainTrainNum()
    {
        // Grants one training point per level above 1, minus the points already used. For example,
        // level 10 with 3 trainings gives 10 - 3 - 1 = 6.
        return CurLevel - TrainNum - 1;
    }
    /// <summary>
    /// Training points when none are used yet, the upper bound of GetRemainTrainNum.
    /// </summary>
    public int GetMaxTrainNum()
    {
        return CurLevel - 1;
    }
    /// <summary>
    /// True when any career in the history has this type.
    /// </summary>
    public bool HaveCareerType(int careerType)
    {
        return GetCareerTypeLevel(careerType) > 0;
    }
    public int GetCurCareer()
    {
        if (CareerList != null && CareerList.Count > 0)
        {
            // The last entry is the current career. A null or empty history gives 0.
            return CareerList[CareerList.Count - 1];
        }
        return 0;
    }
    public int GetCurCareerType()
    {
        if (CareerList != null && CareerList.Count > 0)
        {
            CCareer cCareer = CCareer.Fetcher.GetCCareerByNoCopy(CareerList[CareerList.Count - 1]);
            if (cCareer != null)
            {
                return cCareer.Type;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取显示的属性加成
    /// </summary>
    /// <returns></returns>
    public Dictionary<PromType, int> GainPromMapReal()
    {
        Dictionary<PromType, int> promMapReal = new Dictionary<PromType, int>();
        foreach (KeyValuePair<PromType, int> pair in PromFakeMap)
        {
            promMapReal.Add(pair.Key, pair.Value / PROM_PARSE_COEFFI);
        }
        return promMapReal;
    }
    public int GetLastCareer()
    {
        // Returns the second-to-last entry, the career before the current one. Fewer than two
        // entries give 0.
        if (CareerList != null && CareerList.Count > 1)
        {
            return CareerList[CareerList.Count - 2];
        }
        return 0;
    }
    public int GetTransferCount()
    {
        return CareerList != null ? CareerList.Count : 0;
    }
    public bool IsNeedTransfer()
    {
        // A transfer is due when the current level's row demands more careers than the hero has
        // taken. For example, CareerChange 2 with one career returns true. A missing row or a
        // CareerChange of 0 means no transfer is due.
        CHeroLevelUp cHeroLevelUp = CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(CurLevel);
        if (cHeroLevelUp == null)
        {
            return false;
        }
        if (cHeroLevelUp.CareerChange > 0 && cHeroLevelUp.CareerChange > CareerList.Count)
        {
            return true;
        }
        return false;
    }
    public bool IsMaxLevel()
    {
        return CurLevel >= GameConstUtils.max_level;
    }
    public string GetHeroName(int heroPos)
    {
        if (string.IsNullOrEmpty(mHeroName))
        {
            // An unset name is built once from the player id, the slot and the hero id through the
            // prefix table and language lookup, then cached in mHeroName.
            mHeroName = LangMgr.GetText(CHeroPrefix.GetPrefix((int)PlayerPrefsBridge.Instance.PlayerData.PlayerIdx, heroPos, MyHero.Idx));
        }
        return mHeroName;
    }
    public void SetHeroName(string heroName)
    {
        mHeroName = heroName;
    }
    /// <summary>
    /// 获取最大进化能学习的功法数量
    /// </summary>
    /// <returns></returns>
    public int GetAtkSpellStudyNum()
    {
        int careerCount = CareerList.Count;
        int[] nums = GameConstUtils.array_attack_spell_study_num;
        // Indexes the table by transfer count, clamped to its last entry. For example, with a
        // 4-entry table, 3 or more careers all give nums[3].
        if (careerCount >= nums.Length - 1 && nums.Length > 1)
        {
            return nums[nums.Length - 1];
        }
        return nums[careerCount];
    }
    /// <summary>
    /// 获取最大进化能学习的普通功法数量
    /// </summary>
    /// <returns></returns>
    public int GetPassiveSpellStudyNum()
    {
        int careerCount = CareerList.Count;
        // Uses the same clamped lookup by transfer count as GetAtkSpellStudyNum, over the passive
        // spell table.
        int[] nums = GameConstUtils.array_passive_spell_study_num;
        if (careerCount >= nums.Length - 1 && nums.Length > 1)
        {
            return nums[nums.Length - 1];
        }
        return nums[careerCount];
    }
    /// <summary>
    /// 获取最大进化能学习的天赋功法数量
    /// </summary>
    /// <returns></returns>
    public int GetPassiveTalentStudyNum()
    {
        int careerCount = CareerList.Count;
        // Uses the same clamped lookup by transfer count as GetAtkSpellStudyNum, over the passive
        // talent table.
        int[] nums = GameConstUtils.array_passive_talent_study_num;
        if (careerCount >= nums.Length - 1 && nums.Length > 1)
        {
            return nums[nums.Length - 1];
        }
        return nums[careerCount];
    }
    public int GetPassiveId(bool isTalent, int plotPos)
    {
        // plotPos is a slot index into the talent or spell book list; a slot past the end of the
        // list gives 0.
        if (isTalent && plotPos < TalentBooks.Count)
        {
            return TalentBooks[plotPos];
        }
        else if (!isTalent && plotPos < SpellBooks.Count)//不是天赋
        {
            return SpellBooks[plotPos];
        }
        return 0;
    }
    /// <summary>
    /// 获取互斥的功法id
    /// </summary>
    /// <param name="ignoreId"></param>
    /// <param name="isTalent"></param>
    /// <returns></returns>
    public List<int> GetPassiveMutexIds(int ignoreId,bool isTalent)
    {
        List<int> mutexList = new List<int>();
        CSpellBook cSpellBook = null;
        // Collects the distinct mutex ids of the books in the chosen list, leaving out ignoreId.
        // Books missing from the table are skipped.
        List<int> spellBooks = isTalent ? TalentBooks : SpellBooks;

        for (int i = 0; i < spellBooks.Count; i++)
        {
            cSpellBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(spellBooks[i]);
            if (cSpellBook != null && 
                cSpellBook.MutexId != ignoreId && 
                !mutexList.Contains(cSpellBook.MutexId))
            {
                mutexList.Add(cSpellBook.MutexId);
            }
        }
        return mutexList;
    }
    public static int GetPassivePlotQualityByPos(int pos)
    {
        int[] qulities = GameConstUtils.array_passive_quality;
        // Quality for a slot position comes from a constant table; positions past its end give 0.
        if (pos < qulities.Length)
        {
            return qulities[pos];
        }
        return 0;
    }
    public bool IsCanFeedOrTransferOrTrain(bool isDevelopHero)
    {
        // When isDevelopHero is true, the cap is DevelopAccessor.MaxTeamLevel instead of the
        // global max level. Below the cap the method returns true at once.
        if (isDevelopHero)
        {
            if (CurLevel < PlayerPrefsBridge.Instance.DevelopAccessor.MaxTeamLevel)
            {
                return true;
            }
        }
        else
        {
            if (!IsMaxLevel())
            {
                return true;
            }
        }

        // At the cap, the hero still qualifies if a career transfer is due or training points
        // remain.
        if (IsNeedTransfer())
        {
            return true;
        }
        if (GetRemainTrainNum() > 0)
        {
            return true;
        }
        return false;
    }
    public bool IsCanFeed()
    {
        if (IsMaxLevel())
        {
            return false;
        }
        // A hero whose slot is in the develop accessor also stops at its team level cap, even
        // below the global max.
        if (PlayerPrefsBridge.Instance.DevelopAccessor.IsHeroInDevelop(HeroPos) &&
            CurLevel >= PlayerPrefsBridge.Instance.DevelopAccessor.MaxTeamLevel)
        {
            return false;
        }
        return true;
    }
    
    #endregion
}
