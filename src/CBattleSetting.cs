/*
 * Holds a battle configuration record read from a binary stream, plus helpers that turn a battle's
 * NPCs into career book entries. GetName and GetNpcBookCareers go through this class's Fetcher and
 * the hero-wrap, career and book-career lookups, so those fetchers must be assigned before either
 * is called.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class CBattleSetting : DescObject
{
    public enum BattleSettingEnemyEnum
    {
        None = 0,
        List = 1,
        Random = 2
    }

    private static ICBattleSettingFetcher mBattleSettingFetcher;

    public CBattleSetting()
    {

    }

    /// <summary>
    /// Array properties are assigned by reference, so the copy and the origin share the same
    /// Weather, MaxMember and EnemyValue arrays.
    /// </summary>
    public CBattleSetting(CBattleSetting origin)
        : base(origin)
    {
        MaxMember = origin.MaxMember;
        EnemyValue = origin.EnemyValue;
        MaxRound = origin.MaxRound;
        EnemyType = origin.EnemyType;
        Pic = origin.Pic;
        Weather = origin.Weather;
        Quality = origin.Quality;
    }
    
    public static ICBattleSettingFetcher Fetcher
    {
        get
        {
            return mBattleSettingFetcher;
        }
        set
        {
            // Only the first non-null assignment takes effect; later assignments are ignored while
            // a fetcher is held.
            if (mBattleSettingFetcher == null)
            {
                mBattleSettingFetcher = value;
            }
        }
    }

#region 属性

    public int[] Weather
    {
        get;
        private set;
    }
    public int[] MaxMember
    {
        get;
        private set;
    }
    public int[] EnemyValue
    {
        get;
        private set;
    }
    public int MaxRound
    {
        get;
        private set;
    }
    public BattleSettingEnemyEnum EnemyType
    {
        get;
        private set;
    }
    public string Pic
    {
        get;
        private set;
    }
    public int Quality
    {
        get;
        private set;
    }
    /// <summary>
    /// 存储背景音乐的路径
    /// </summary>
    public string Music
    {
        get;
        private set;
    }
#endregion

    /// <summary>
    /// Stream order: base fields, then Quality, MaxRound and EnemyType as single bytes, then Pic,
    /// then three byte-counted arrays.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Quality = ios.ReadByte();
		MaxRound = ios.ReadByte();
		EnemyType = (BattleSettingEnemyEnum)ios.ReadByte();
		Pic = NetUtils.ReadUTF(ios);
        // The MaxMember elements are stored as bytes, while EnemyValue and Weather elements are
        // Int32.
        MaxMember = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        EnemyValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Weather = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);

    }

    public static string GetName(int battleSettingIdx)
    {
        CBattleSetting config = Fetcher.GetCBattleSettingNoCopy(battleSettingIdx);
        // Returns an empty string when the fetcher has no record for the index.
        if (config != null)
        {
            return config.Name;
        }
        return string.Empty;
    }

    /// <summary>
    /// 根据英雄等级返回NPC列表对应的职业图鉴
    /// </summary>
    /// <param name="heroLevel"></param>
    /// <param name="npcList"></param>
    /// <returns></returns>
    public static List<CBookCareer> GetNpcBookCareers(int heroLevel, int[] npcList)
    {
        List<CBookCareer> list = new List<CBookCareer>();
        CHeroWrap heroWrap = null;
        CBookCareer bookCareer = null;
        // Each npcList value is used as a hero-wrap id. The result has one entry per id, in the
        // same order. An empty array gives an empty list, and a null array throws at Length.
        for (int i = 0; i < npcList.Length; i++)
        {
            heroWrap = CHeroWrap.Fetcher.GetCHeroWrapNoCopy(npcList[i]);

            // The hero level decides which transfer form of the NPC is used, through
            // CCareer.GetTransferNumByLevel.
            int transferNum = CCareer.GetTransferNumByLevel(heroLevel);
            CHero hero = heroWrap.GainHeroByTransfer(transferNum);
            // The book career is looked up by that form's species and career sort.
            bookCareer = CBookCareer.Fetcher.GetCBookCareerNoCopy((int)hero.Species, hero.CareerSort);

            list.Add(bookCareer);
        }
        return list;
    }

    /// <summary>
    /// 本战斗的NPC(EnemyValue)按英雄等级对应的职业图鉴
    /// </summary>
    public List<CBookCareer> GetNpcBookCareers(int heroLevel)
    {
        // This battle's EnemyValue entries serve as the NPC hero-wrap ids.
        return GetNpcBookCareers(heroLevel, EnemyValue);
    }
}
