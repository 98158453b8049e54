/*
 * Holds the tower feature's client state read from binary streams: the accessor header, hero
 * position maps and MyTowerInfo, plus battle reports, rank caches and three mini-game objects
 * (DaDiShu, ZhaoGong, FaMu) that share TowerGameBase's used-hero list. Each class reads itself
 * with ReadFrom, and several ReadFrom overloads take a flag saying whether the stream carries an
 * optional block, so the caller and the stream must agree on it. Score helpers turn hero
 * properties or config constants into points. SpTrainAccessor keeps special-training progress,
 * with its unlock and challenge state held as big-integer bit sets.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 通天塔
/// </summary>
public class TowerAccessor
{
    public int BuildNum;
    public long NextFreshTime;
    public int RobNum;
    /// <summary>
    /// Decides the count returned by GetTodayGameCount; set from one byte in ReadFrom.
    /// </summary>
    public TowerGameEnum GameEunm;

    public int RewardSession;
    public int Session;
    public TowerInfo MyTowerInfo = new TowerInfo();
    public TowerInfo OtherTowerInfo = new TowerInfo();

    /// <summary>
    /// Both maps go from a formation position to a hero index and are filled by ReadFrom.
    /// </summary>
    public Dictionary<int, int> EquipHeroPosDic = new Dictionary<int, int>();
    public Dictionary<int, int> ReserveHeroPosDic = new Dictionary<int, int>(); 

    public List<TowerBattleReport> MyTowerBattleReports = new List<TowerBattleReport>();
    public List<TowerBattleReport> OtherTowerBattleReports = new List<TowerBattleReport>();

    /// <summary>
    /// Rank caches keyed by TowerRankEnum; the getters below return 0 or null for a missing key
    /// instead of throwing.
    /// </summary>
    public Dictionary<TowerRankEnum, List<RankPlayerItem>> RankItemsDic = new Dictionary<TowerRankEnum, List<RankPlayerItem>>();
    public Dictionary<TowerRankEnum, RankPlayerItem> SelfRankItemsDic = new Dictionary<TowerRankEnum, RankPlayerItem>();
    public Dictionary<TowerRankEnum, long> PullRankTimeDic = new Dictionary<TowerRankEnum, long>();

    public TowerDaDiShu DaDiShu = new TowerDaDiShu();
    public TowerZhaoGong ZhaoGong = new TowerZhaoGong();
    public TowerFaMu FaMu = new TowerFaMu();

    public long GetPullRankTime(TowerRankEnum rankEnum)
    {
        if (PullRankTimeDic.ContainsKey(rankEnum))
        {
            return PullRankTimeDic[rankEnum];
        }
        return 0;
    }

    public List<RankPlayerItem> GetRankItemList(TowerRankEnum rankEnum)
    {
        if (RankItemsDic.ContainsKey(rankEnum))
        {
            return RankItemsDic[rankEnum];
        }
        return null;
    }

    public RankPlayerItem GetSelfRankItem(TowerRankEnum rankEnum)
    {
        if (SelfRankItemsDic.ContainsKey(rankEnum))
        {
            return SelfRankItemsDic[rankEnum];
        }
        return null;
    }

    /// <summary>
    /// Keys are list positions 0..n-1 mapped to hero indexes, e.g. FaMu.CurHeroList [7, 3] gives
    /// {0: 7, 1: 3}. ZhaoGong and any unlisted value leave heroList as the new empty list and give
    /// an empty dictionary.
    /// </summary>
    public Dictionary<int,int> GetEquipHeroDic(TowerGameEnum gameEnum)
    {
        Dictionary<int, int> heroDic = new Dictionary<int, int>();
        List<int> heroList = new List<int>();
        switch (gameEnum)
        {
            case TowerGameEnum.FaMu:
                heroList = FaMu.CurHeroList;
                break;
            case TowerGameEnum.DaDiShu:
                heroList = DaDiShu.CurHeroList;
                break;
            case TowerGameEnum.ZhaoGong:
            break;
        }

        for (int i = 0; i < heroList.Count; i++)
        {
            // Add can't collide here because the keys are the loop index.
            heroDic.Add(i,heroList[i]);
        }
        return heroDic;
    }

    /// <summary>
    /// Daily counts come from GameConstUtils per game type; an unlisted GameEunm value gives 0.
    /// </summary>
    public int GetTodayGameCount()
    {
        switch (GameEunm)
        {
            case TowerGameEnum.FaMu:
                return GameConstUtils.num_tower_fa_mu_daily;
            case TowerGameEnum.DaDiShu:
                return GameConstUtils.num_tower_da_di_shu_daily;
            case TowerGameEnum.ZhaoGong:
                return GameConstUtils.num_tower_zhao_gong_daily;
        }
        return 0;
    }

    /// <summary>
    /// Wire order: game type, build count and rob count as bytes; Session and RewardSession as
    /// Int32; two position maps, each prefixed by a byte count with a byte position and an Int32
    /// hero index per entry; MyTowerInfo without name; then NextFreshTime as Int64. OtherTowerInfo,
    /// the reports, the rank caches and the mini-game objects are not touched here and keep their
    /// previous values.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        GameEunm = (TowerGameEnum)ios.ReadByte();
        BuildNum = ios.ReadByte();
        RobNum = ios.ReadByte();
        Session = ios.ReadInt32();
        RewardSession = ios.ReadInt32();

        int heroPosNum = ios.ReadByte();
        EquipHeroPosDic = new Dictionary<int, int>();
        for (int i = 0; i < heroPosNum; i++)
        {
            int pos = ios.ReadByte();
            int heroIdx = ios.ReadInt32();
            // Writing through the indexer means a repeated position in the stream overwrites the
            // earlier hero instead of throwing.
            EquipHeroPosDic[pos] = heroIdx;
        }

        heroPosNum = ios.ReadByte();
        ReserveHeroPosDic = new Dictionary<int, int>();
        for (int i = 0; i < heroPosNum; i++)
        {
            int pos = ios.ReadByte();
            int heroIdx = ios.ReadInt32();
            ReserveHeroPosDic[pos] = heroIdx;
        }

        MyTowerInfo = new TowerInfo();
        // Passed false because this block carries no PlayerIdx or Name, so those fields of the
        // fresh TowerInfo stay at 0 and null.
        MyTowerInfo.ReadFrom(ios, false);

        NextFreshTime = ios.ReadInt64();
    }
}

/// <summary>
/// A battle report whose medal and name getters prefer the local player's live data. When AtkIdx or
/// DefIdx equals the current player index, they return the current medal and name instead of the
/// values stored at read time.
/// </summary>
public class TowerBattleReport
{
    public bool Result;
    public int BattleIdx;
    public int AtkIdx;
    public int DefIdx;
    private int mAtkMedal;
    private int mDefMedal;
    private string mAtkName;
    private string mDefName;

    public int AtkMedal
    {
        get
        {
            GamePlayer gamePlayer = PlayerPrefsBridge.Instance.PlayerData;
            if (AtkIdx == gamePlayer.PlayerIdx)
            {
                return gamePlayer.CurMedalIdx;
            }
            return mAtkMedal;
        }
    }

    public int DefMedal
    {
        get
        {
            GamePlayer gamePlayer = PlayerPrefsBridge.Instance.PlayerData;
            if (DefIdx == gamePlayer.PlayerIdx)
            {
                return gamePlayer.CurMedalIdx;
            }
            return mDefMedal;
        }
    }

    public string AtkName
    {
        get
        {
            GamePlayer gamePlayer = PlayerPrefsBridge.Instance.PlayerData;
            if (AtkIdx == gamePlayer.PlayerIdx)
            {
                return gamePlayer.Name;
            }
            return mAtkName;
        }
    }

    public string DefName
    {
        get
        {
            GamePlayer gamePlayer = PlayerPrefsBridge.Instance.PlayerData;
            if (DefIdx == gamePlayer.PlayerIdx)
            {
                return gamePlayer.Name;
            }
            return mDefName;
        }
    }

    /// <summary>
    /// The stored medals and names come after the three indexes; the getters fall back to them for
    /// players other than the local one.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        Result = ios.ReadBoolean();
        BattleIdx = ios.ReadInt32();
        AtkIdx = ios.ReadInt32();
        DefIdx = ios.ReadInt32();
        mAtkMedal = ios.ReadInt32();
        mDefMedal = ios.ReadInt32();
        mAtkName = NetUtils.ReadUTF(ios);
        mDefName = NetUtils.ReadUTF(ios);
    }
}

public class TowerInfo
{
    public string Name;
    public int PlayerIdx;
    public int Rank;
    public int TowerLevel;
    public int TowerExp;
    public int RobbedGold;
    public int RobbedNum;

    /// <summary>
    /// When containName is true the block starts with PlayerIdx (Int32) and Name; otherwise those
    /// fields keep their previous values. The rest follows in a fixed order: level Int16, exp
    /// Int32, rank Int32, robbed count as a byte, robbed gold Int32.
    /// </summary>
    public void ReadFrom(BinaryReader ios,bool containName)
    {
        if (containName)
        {
            PlayerIdx = ios.ReadInt32();
            Name = NetUtils.ReadUTF(ios);
        }
        TowerLevel = ios.ReadInt16();
        TowerExp = ios.ReadInt32();
        Rank = ios.ReadInt32();
        RobbedNum = ios.ReadByte();
        RobbedGold = ios.ReadInt32();
    }
}
#region 大地术
public class TowerDaDiShu : TowerGameBase
{
    public List<int> CurHeroList = new List<int>();
    public List<TowerDaDiShuPosItem> DiShuList = new List<TowerDaDiShuPosItem>();

    public Dictionary<PromType, int> PromDic = new Dictionary<PromType, int>();

    /// <summary>
    /// The base reads UsedHeroList first, then the current hero list and the byte-counted position
    /// items. PromDic is rebuilt last because it depends on the CurHeroList just read.
    /// </summary>
    public override void ReadFrom(BinaryReader ios)
    {
        base.ReadFrom(ios);
        
        CurHeroList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);

        DiShuList = new List<TowerDaDiShuPosItem>();
        int num = ios.ReadByte();
        for (int i = 0; i < num; i++)
        {
             TowerDaDiShuPosItem posItem = new TowerDaDiShuPosItem();
            posItem.ReadFrom(ios);
            DiShuList.Add(posItem);
        }

        PromDic = GetEquipedHeroProm();
    }

    /// <summary>
    /// For each hero index in CurHeroList, looks up the inventory hero, takes its property-applied
    /// CHero and passes its Str, Agi, Brains, Vit and Con values to TUtility.AddPutPromDict under
    /// the matching PromType keys. An empty CurHeroList gives an empty dictionary.
    /// </summary>
    private Dictionary<PromType, int> GetEquipedHeroProm()
    {
        Dictionary<PromType, int> promDic = new Dictionary<PromType, int>();

        for (int i = 0; i < CurHeroList.Count; i++)
        {
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(CurHeroList[i]);

            CHero cHero = heroItem.GetHeroWithPropertie();

            TUtility.AddPutPromDict(promDic, PromType.Str, cHero.GetProm(PromType.Str));
            TUtility.AddPutPromDict(promDic, PromType.Agi, cHero.GetProm(PromType.Agi));
            TUtility.AddPutPromDict(promDic, PromType.Brains, cHero.GetProm(PromType.Brains));
            TUtility.AddPutPromDict(promDic, PromType.Vit, cHero.GetProm(PromType.Vit));
            TUtility.AddPutPromDict(promDic, PromType.Con, cHero.GetProm(PromType.Con));
        }

        return promDic;
    }

    /// <summary>
    /// Maps the three known types to localized text through LangMgr.GetText; any other value gives
    /// string.Empty.
    /// </summary>
    public static string GetTowerDiShuDesc(TowerDiShuEnum diShuEnum)
    {
        switch (diShuEnum)
        {
            case TowerDiShuEnum.YouNianShu:
                return LangMgr.GetText("误伤数");
            case TowerDiShuEnum.Lan:
                return LangMgr.GetText("蓝矿石");
            case TowerDiShuEnum.Zi:
                return LangMgr.GetText("紫矿石");
        }
        return string.Empty;
    }
}

public class TowerDaDiShuPosItem
{
    public int Seq;
    public int Pos;
    public int Type;
    public int Rand;

    /// <summary>
    /// Seq, Pos and Type are single bytes (0..255), while Rand is a signed Int16 ranging from
    /// -32768 to 32767.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        Seq = ios.ReadByte();
        Pos = ios.ReadByte();
        Type = ios.ReadByte();
        Rand = ios.ReadInt16();
    }

    /// <summary>
    /// The base score is a constant for YouNianShu, Brains plus half of Int for Lan, or Vit plus
    /// half of Con for Zi. Missing keys count as 0 and halves are truncated, so Vit 10 with Con 5
    /// gives 12. Any other type gives a base of 0 and so a result of 0.
    /// </summary>
    public int GetScore(Dictionary<PromType,int> promDic)
    {
        TowerDiShuEnum type = (TowerDiShuEnum)Type;
        int baseScore = 0;
        switch (type)
        {
            case TowerDiShuEnum.YouNianShu:
                baseScore = GameConstUtils.score_tower_da_di_shu_you_nian_shu;
                break;
            case TowerDiShuEnum.Lan:
                int brains = 0;
                int @int = 0;
                if (promDic.ContainsKey(PromType.Brains))
                {
                    brains = promDic[PromType.Brains];
                }
                if (promDic.ContainsKey(PromType.Int))
                {
                    @int = promDic[PromType.Int];
                }
                baseScore = brains + @int/2;
                break;
            case TowerDiShuEnum.Zi:
                int vit = 0;
                int con = 0;
                if (promDic.ContainsKey(PromType.Vit))
                {
                    vit = promDic[PromType.Vit];
                }
                if (promDic.ContainsKey(PromType.Con))
                {
                    con = promDic[PromType.Con];
                }
                baseScore = vit + con / 2;
                break;
        }

        // Rand scales the base as a fraction of 10000, and the sum is halved. Base 100 with Rand
        // 5000 gives (100 + 50) / 2 = 75, and with Rand 0 gives 50; the float product is truncated
        // toward zero before the addition.
        int result = (baseScore + (int)(baseScore * (Rand / 10000.0f)))/2;
        return result;
    }
}

#endregion

#region 法木发芽
public class TowerFaMu : TowerGameBase
{
    public int Progress;
    public int Score;

    public List<int> CurHeroList = new List<int>();
    public List<TowerFaMuTreeItem> TowerFaMuTreeItems = new List<TowerFaMuTreeItem>(); 

    /// <summary>
    /// Progress (byte) and Score (Int32) are always read. Only when isWhole is set do the tree
    /// items, CurHeroList and finally the base UsedHeroList follow, so here the base data comes
    /// last, unlike TowerDaDiShu and TowerZhaoGong, which read it first. This is an overload, not
    /// an override, so calling ReadFrom(ios) on a TowerFaMu runs only the base read.
    /// </summary>
    public void ReadFrom(BinaryReader ios,bool isWhole)
    {
        Progress = ios.ReadByte();
        Score = ios.ReadInt32();
        if (isWhole)
        {
            int num = ios.ReadByte();
            TowerFaMuTreeItems = new List<TowerFaMuTreeItem>();
            for (int i = 0; i < num; i++)
            {
                TowerFaMuTreeItem item = new TowerFaMuTreeItem();
                item.ReadFrom(ios);
                TowerFaMuTreeItems.Add(item);
            }

            CurHeroList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);

            base.ReadFrom(ios);
        }
    }

    /// <summary>
    /// Returns each tree's raw Start value, the same value GainTreePctByTime divides by 10000.
    /// </summary>
    public int[] GetTreeStartProgress()
    {
        int[] progresses = new int[TowerFaMuTreeItems.Count];

        for (int i = 0; i < TowerFaMuTreeItems.Count; i++)
        {
            progresses[i] = TowerFaMuTreeItems[i].Start;
        }

        return progresses;
    }
    
    /// <summary>
    /// Each tree sweeps back and forth between 0 and 10000, with one sweep per Cycle time units.
    /// Progress is time / Cycle plus Start / 10000; the fractional part is kept and reversed on odd
    /// sweeps. For example, Cycle 1000, Start 2500 and time 1500 give 1.5 + 0.25 = 1.75; the
    /// integer part 1 is odd, so 0.75 becomes 0.25 and 2500 is returned. Time 500 gives 0.75 and
    /// returns 7500.
    /// </summary>
    public int[] GainTreePctByTime(int time)
    {
        int[] curTreePcts = new int[TowerFaMuTreeItems.Count];
        for (int i = 0; i < curTreePcts.Length; i++)
        {
            TowerFaMuTreeItem fmItem = TowerFaMuTreeItems[i];
            float curProgress = ((float) time/fmItem.Cycle);
            float startProgress = fmItem.Start/ 10000f;
            float totalProgress = curProgress + startProgress;
            int integer = (int)Mathf.Floor(totalProgress);
            float decimalPart = totalProgress - integer;

            if (integer % 2 == 1)
            {
                decimalPart = 1 - decimalPart;
            }
            curTreePcts[i] = (int) (decimalPart*10000);
        }
        return curTreePcts;
    }
}

public class TowerFaMuTreeItem
{
    public int Start;
    public int Cycle;

    public void ReadFrom(BinaryReader ios)
    {
        // Start is an Int16 read back as a fraction of 10000 in GainTreePctByTime; Cycle is an
        // Int32 in the same units as the time passed there.
        Start = ios.ReadInt16();
        Cycle = ios.ReadInt32();
    }
}

#endregion

/// <summary>
/// Shared base of the three mini-games, holding the used-hero list read from the stream and an
/// IsInit flag that nothing in this class sets.
/// </summary>
public class TowerGameBase
{
    public bool IsInit;
    public List<int> UsedHeroList = new List<int>(); 
 
    public virtual void ReadFrom(BinaryReader ios)
    {
        UsedHeroList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
    }

    /// <summary>
    /// Sets IsDiable on each hero in the list from GetDevelopedHeroAllCopy: true when its HeroPos
    /// appears in UsedHeroList, false otherwise, so every flag reflects the last list read.
    /// </summary>
    public List<HeroItem> GetInventoryHeroItems()
    {
        List<HeroItem> heroItems = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
        for (int i = heroItems.Count - 1; i >= 0; i--)
        {
            heroItems[i].IsDiable = UsedHeroList.Contains(heroItems[i].HeroPos);
        }
        return heroItems;
    }
}

/// <summary>
/// All-int arguments bind to the int constructor, whose values are widened to float when assigned,
/// so both constructors store the three numbers as float.
/// </summary>
public class TowerGameStatis
{
    public float Num0;
    public float Num1;
    public float Num2;
    public int Score;

    public TowerGameStatis(float num0,float num1,float num2,int score)
    {
        Num0 = num0;
        Num1 = num1;
        Num2 = num2;
        Score = score;
    }

    public TowerGameStatis(int num0, int num1, int num2, int score)
    {
        Num0 = num0;
        Num1 = num1;
        Num2 = num2;
        Score = score;
    }
}

#region 招贡
public class TowerZhaoGong : TowerGameBase
{
    //一类Npc对应 所有英雄职业类型
    private Dictionary<int,List<int>> ZhaoGongNpcDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Filled alongside the private id map, holding the book-career objects for each NPC index in
    /// the same order as the ids read from the stream.
    /// </summary>
    public Dictionary<int, List<CBookCareer>> ZhaoGongNpcBookCareers = new Dictionary<int, List<CBookCareer>>();

    /// <summary>
    /// Returns 0 for a null career. Otherwise career points are granted when the hero has the Type
    /// of the first CCareer for the career's CareerSort (type 0 when none is found), species points
    /// when the species match, and the sum is multiplied by continueNum clamped to
    /// 1..max_tower_zhao_gong_ratio. If the two constants were 10 and 5 and the cap at least 3, a
    /// hero matching both would score 15 with continueNum 0 and 45 with continueNum 3.
    /// </summary>
    public static int GetZhaoGongScore(HeroItem heroItem, CBookCareer bookCareer,int continueNum)
    {
        int score = 0;

        if(bookCareer == null)
        {
            return 0;
        }

        CCareer cCareer = CCareer.Fetcher.GetFirstCCareerBySortNoCopy(bookCareer.CareerSort);

        int careerType = cCareer != null ? cCareer.Type : 0;

        if(heroItem.HaveCareerType(careerType))
        {
            score = GameConstUtils.score_tower_zhao_gong_career;
        }

        int speScore = 0;

        if(heroItem.MyHero.Species == bookCareer.Species)
        {
            speScore = GameConstUtils.score_tower_zhao_gong_species;
        }

        int result = (score + speScore) * Mathf.Clamp(continueNum, 1, GameConstUtils.max_tower_zhao_gong_ratio);
        return result;
    }

    /// <summary>
    /// The base UsedHeroList is read first. The NPC block follows only when isHaveNpcDic is set;
    /// otherwise both NPC dictionaries keep their previous contents.
    /// </summary>
    public void ReadFrom(BinaryReader ios,bool isHaveNpcDic)
    {
        base.ReadFrom(ios);
        if (isHaveNpcDic)
        {
            int num = ios.ReadByte();
            ZhaoGongNpcDic = new Dictionary<int, List<int>>();
            ZhaoGongNpcBookCareers = new Dictionary<int, List<CBookCareer>>();
            for (int i = 0; i < num; i++)
            {
                int npcIdx = ios.ReadByte();
                List<int> bookCareerIdxs = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
                // The id map is written through the indexer, but the career map below uses Add, so
                // an NPC index repeated in the stream throws ArgumentException there.
                ZhaoGongNpcDic[npcIdx] = bookCareerIdxs;

                List<CBookCareer> bookCareers = new List<CBookCareer>();

                for(int j = 0; j < bookCareerIdxs.Count; j++)
                {
                    CBookCareer cBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy(bookCareerIdxs[j]);
                    bookCareers.Add(cBookCareer);
                }

                ZhaoGongNpcBookCareers.Add(npcIdx,bookCareers);
            }
        }
    }
}
#endregion

#region 特殊训练
 
public class SpTrainAccessor
{
    public enum TrainSpStatusEnum
    {
        CanChallege,
        Fail
    }
    public int CurHeroPos;
    public int SpTrainNum;
    public TrainSpStatusEnum TrainSpStatus;
    public int TrainSpWinNum;
    public int TrainSpReviveNum;
    public int SpTrainMap;
    public int TrainSpMapMember;

    //总共解锁敌人  二进制转10进制串
    public Dictionary<int, TBigInteger> UnLockEnemyBinary = new Dictionary<int, TBigInteger>();

    public TBigInteger ChallengedEnemyBinary = new TBigInteger();
    public long NextFreshTime;

    /// <summary>
    /// The fixed part is four bytes (train count, status, wins, revives), three Int32 values (hero
    /// position, map, member), NextFreshTime as Int64, and the challenged set as a base-10 string
    /// parsed into a TBigInteger. With haveBinary set, a byte count of map entries follows, each an
    /// Int32 map index plus a base-10 string, and the unlock dictionary is replaced; without it the
    /// old dictionary stays.
    /// </summary>
    public void ReadFrom(BinaryReader ios,bool haveBinary)
    {
        SpTrainNum = ios.ReadByte();
        TrainSpStatus = (TrainSpStatusEnum)ios.ReadByte();
        TrainSpWinNum = ios.ReadByte();
        TrainSpReviveNum = ios.ReadByte();
        CurHeroPos = ios.ReadInt32();
        SpTrainMap = ios.ReadInt32();
        TrainSpMapMember = ios.ReadInt32();
        NextFreshTime = ios.ReadInt64();
        ChallengedEnemyBinary = new TBigInteger(NetUtils.ReadUTF(ios),10);

        if (haveBinary)
        {
            UnLockEnemyBinary = new Dictionary<int, TBigInteger>();
            int num = ios.ReadByte();
            for (int j = 0; j < num; j++)
            {
                int mapIdx = ios.ReadInt32();
                // The indexer lets a repeated map index overwrite the earlier set.
                UnLockEnemyBinary[mapIdx] = new TBigInteger(NetUtils.ReadUTF(ios),10);
            }
        }
    }

    /// <summary>
    /// A member of 0 or less means no member has been reached on the current map, which makes
    /// GetCurSpMember and IsMemberCanChallenge use the map's start members instead.
    /// </summary>
    public bool IsTheFirstMember()
    {
        return TrainSpMapMember <= 0;
    }

    public int GetCurSpMember()
    {
        if (IsTheFirstMember())
        {
            CTrainSpMap cTrainSpMap = CTrainSpMap.Fetcher.GetCTrainSpMapNoCopy(SpTrainMap);
            return cTrainSpMap.StartMember[0];
        }
        return TrainSpMapMember;
    }

    public bool NeedPullInfo()
    {
        return AppTimer.CurTimeStampMsSecond > NextFreshTime;
    }

    public bool IsTrainFinish()
    {
        return TrainSpWinNum >= GameConstUtils.train_sp_max_win_num;
    }

    /// <summary>
    /// The revive count indexes the diamond cost table and is capped at its last entry: with costs
    /// [10, 20, 50] and 5 revives, the cost is 50.
    /// </summary>
    public int GetReviveCostDiamond()
    {
        int[] consumes = GameConstUtils.train_sp_revive_consume_diamond;
        return consumes[Mathf.Min(consumes.Length - 1, TrainSpReviveNum)];
    }

    /// <summary>
    /// Plain subtraction from the daily maximum, with no clamp.
    /// </summary>
    public int GetRemainTrainNum()
    {
        return GameConstUtils.train_sp_daily_max - SpTrainNum;
    }

    /// <summary>
    /// Ratio of set unlock bits to the map's member count, e.g. 3 set bits for 12 members gives
    /// 0.25; a map with no entry gives 0.
    /// </summary>
    public float GetSpMapUnlockPercentage(CTrainSpMap trainSpMap)
    {
        TBigInteger bigInteger;
        if (!UnLockEnemyBinary.TryGetValue(trainSpMap.Idx, out bigInteger))
        {
            return 0;
        }

        return (float)bigInteger.GetBinaryOwnNum() / trainSpMap.Member.Length;
    }

    /// <summary>
    /// Member i of the map uses bit layer i + 1 of both sets, so layers are 1-based, and a map with
    /// no unlock entry counts as all locked. The challenged set is a single value on the accessor,
    /// not one per map.
    /// </summary>
    public List<SpTrainMember> GetSpTrainMembers(CTrainSpMap trainSpMap)
    {
        List<SpTrainMember> trainMembers = new List<SpTrainMember>();
        TBigInteger bigInteger;

        if (!UnLockEnemyBinary.TryGetValue(trainSpMap.Idx, out bigInteger))
        {
            bigInteger = new TBigInteger();
        }

        CTrainSpMember curTrainSpMember = CTrainSpMember.Fetcher.GetCTrainSpMemberNoCopy(GetCurSpMember());

        for (int i = 0; i < trainSpMap.Member.Length; i++)
        {
            CTrainSpMember member = CTrainSpMember.Fetcher.GetCTrainSpMemberNoCopy(trainSpMap.Member[i]);
            bool isUnLock = bigInteger.IsTrueInLayer(i + 1);
            bool isChallenged = ChallengedEnemyBinary.IsTrueInLayer(i + 1);
            bool canChallenge = IsMemberCanChallenge(trainSpMap, curTrainSpMember, member);
            SpTrainMember sp = new SpTrainMember(member, isUnLock, isChallenged,canChallenge);
            trainMembers.Add(sp);
        }
        return trainMembers;
    }

    /// <summary>
    /// Before any member is reached, only the map's start members can be challenged. After that,
    /// only members listed in the current member's NextMember can be, and none when the current
    /// member is null.
    /// </summary>
    private bool IsMemberCanChallenge(CTrainSpMap trainSpMap, CTrainSpMember curMember, CTrainSpMember member)
    {
        if (IsTheFirstMember())
        {
            return trainSpMap.StartMember.Contains(member.Idx);
        }

        if (curMember == null)
        {
            return false;
        }

        List<int> nextMemberList = new List<int>(curMember.NextMember);

        return nextMemberList.Contains(member.Idx);
    }
}

/// <summary>
/// Fixed snapshot of one member's flags, built by GetSpTrainMembers.
/// </summary>
public class SpTrainMember
{
    public SpTrainMember(CTrainSpMember member,bool isUnLock,bool isChallenged,bool canChallenge)
    {
        CTrainSpMember = member;
        IsUnlcok = isUnLock;
        IsChallenged = isChallenged;
        CanChallenge = canChallenge;
    }

    public CTrainSpMember CTrainSpMember
    {
        get; private set;
    }
    public bool IsUnlcok
    {
        get; private set; 
    }

    public bool IsChallenged
    {
        get; private set; 
    }

    public bool CanChallenge
    {
        get; private set;
    }
}

#endregion
