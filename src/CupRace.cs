/*
 * Holds cup race state for each race sort and decodes its parts from a binary stream: point-stage
 * info, knockout info, battle groups, battle results and champion entries. CupRaceAccessor maps a
 * race sort to its CupRaceItem and offers static helpers that build knockout group keys, count
 * teams per grade and filter the player's developed heroes by the current loop ids of a race.
 * CupRaceItem also pages a champion list that grows through AddRaceChampionList.
 * CupRacePointStageInfo derives the remaining challenge count from a config table.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class CupRaceAccessor
{
    /// <summary>
    /// Race state keyed by race sort; GetCupRaceItem reads from it.
    /// </summary>
    public Dictionary<int, CupRaceItem> CupRaceItemDic = new Dictionary<int, CupRaceItem>();
    /// <summary>
    /// Packs a grade and a group into one int key after clamping: a negative group becomes 0 and a
    /// grade above the configured maximum is capped. Example: grade 0, group 3 gives 103; grade 2,
    /// group 0 gives 300. Keys stay distinct only while the group index is below 100.
    /// </summary>
    public static int GetGroupKey(int gradeIndex, int groupIndex)
    {
        groupIndex = Mathf.Max(0, groupIndex);
        gradeIndex = Mathf.Min(GameConstUtils.max_cup_race_knockout_group_grade, gradeIndex);
        return (gradeIndex + 1) * 100 + groupIndex;
    }
    public static int GetTeamNum(int gradeIndex)
    {
        // Divides the configured knockout total by the group size raised to grade + 1. For
        // example, a total of 64 with groups of 4 gives 16 teams at grade 0 and 4 at grade 1.
        // Mathf.Pow returns a float, which is cast to int before the division.
        return GameConstUtils.max_cup_race_knockout_num / (int)Mathf.Pow(GameConstUtils.max_cup_race_group_member, gradeIndex + 1);
    }
    /// <summary>
    /// Returns null when no item is stored for this sort.
    /// </summary>
    public CupRaceItem GetCupRaceItem(int sort)
    {
        CupRaceItem cupRaceItem;
        if (CupRaceItemDic.TryGetValue(sort, out cupRaceItem))
        {
            return cupRaceItem;
        }
        return null;
    }
    /// <summary>
    /// Starts from a copy of every developed hero and removes the ones that the race's current loop
    /// ids do not allow.
    /// </summary>
    public static List<HeroItem> GetCupRaceHeros(int cupRaceSort)
    {
        var heroItems = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
        CCupRace cCupRace = CCupRace.Fetcher.GetCCupRaceBySortNoCopy(cupRaceSort);
        var cupRaceItem = PlayerPrefsBridge.Instance.CupRaceAccessor.GetCupRaceItem(cupRaceSort);
        // Walks backwards so that removing an entry does not shift the ones still to be checked.
        for (int i = heroItems.Count - 1; i >= 0; i--)
        {
            var heroItem = heroItems[i];
            if (!CanJoinCupRace(cCupRace.Type, cupRaceItem.CurLoopId, heroItem))
            {
                heroItems.Remove(heroItem);
            }
        }
        return heroItems;
    }
    /// <summary>
    /// 只有交集可以报名
    /// </summary>
    /// <param name="type"></param>
    /// <param name="loopIdList"></param>
    /// <param name="heroItem"></param>
    /// <returns></returns>
    public static bool CanJoinCupRace(CCupRace.CupRaceEnum type, List<int> loopIdList, HeroItem heroItem)
    {
        if(type == CCupRace.CupRaceEnum.SpeciesCup)
        {
            if (!loopIdList.Contains((int)heroItem.MyHero.Species)) return false;
            return true;
        }
        else if(type == CCupRace.CupRaceEnum.CareerCup)
        {
            bool isLoopCareer = false;
            for (int i = 0, length = heroItem.CareerList.Count; i < length; i++)
            {
                CCareer cCareer = CCareer.Fetcher.GetCCareerByNoCopy(heroItem.CareerList[i]);
                // Career ids with no config entry are skipped instead of failing the check.
                if (cCareer == null) continue;
                if (loopIdList.Contains(cCareer.Type))
                {
                    isLoopCareer = true;
                    break;
                }
            }
            if (isLoopCareer) return true;
            return false;
        }
        else if(type == CCupRace.CupRaceEnum.RandomCup)
        {
            // A random cup needs at least two loop ids, species then career; with fewer, every
            // hero is rejected.
            if (loopIdList.Count < 2) return false;
            int species = loopIdList[0];
            int career = loopIdList[1];
            if (heroItem.MyHero.Species != species) return false;
            bool isLoopCareer = false;
            for (int i = 0, length = heroItem.CareerList.Count; i < length; i++)
            {
                CCareer cCareer = CCareer.Fetcher.GetCCareerByNoCopy(heroItem.CareerList[i]);
                if (cCareer == null) continue;
                if (career == cCareer.Type)
                {
                    isLoopCareer = true;
                    break;
                }
            }
            if (isLoopCareer) return true;
            return false;
        }
        return true;
    }
}

public class CupRacePlayer
{
    public int Point;
    public int PlayerUid;
    public string Name;
    /// <summary>
    /// Point is one byte (0 to 255), followed by an Int32 player id and a UTF name.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        Point = ios.ReadByte();
        PlayerUid = ios.ReadInt32();
        Name = NetUtils.ReadUTF(ios);
    }
}
/// <summary>
/// 预赛报名分组
/// </summary>
public class CupRaceBattleGroup
{
    public int Round;
    public List<CupRacePlayer> PlayerList;
    /// <summary>
    /// Replaces PlayerList on every read; the player count is one byte, so a group holds at most
    /// 255 players.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        Round = ios.ReadInt32();
        int size = ios.ReadByte();
        PlayerList = new List<CupRacePlayer>();
        for (int i = 0; i < size; i++)
        {
            CupRacePlayer cupRacePlayer = new CupRacePlayer();
            cupRacePlayer.ReadFrom(ios);
            PlayerList.Add(cupRacePlayer);
        }
    }
}
/// <summary>
/// 战斗单元
/// </summary>
public class CupRaceBattleItem
{
    public int AtkPos;
    public int DefPos;
    public int WinerPos;
    public int BattleIdx;
    /// <summary>
    /// The three positions are single bytes; only the battle index is a full Int32.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        AtkPos = ios.ReadByte();
        DefPos = ios.ReadByte();
        WinerPos = ios.ReadByte();
        BattleIdx = ios.ReadInt32();
    }
}
public class RaceChampionItem
{
    public int Idx;
    public string Name;
    public bool IsVIp;//是否官方
    public int TitleIconIdx;
    public List<int> HeroIdxs = new List<int>();
    /// <summary>
    /// HeroIdxs is replaced on every read, and its length is one byte.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        Idx = ios.ReadInt32();
        Name = NetUtils.ReadUTF(ios);
        IsVIp = ios.ReadBoolean();
        TitleIconIdx = ios.ReadInt32();
        int size = ios.ReadByte();
        HeroIdxs = new List<int>();
        for (int i = 0; i < size; i++)
        {
            HeroIdxs.Add(ios.ReadInt32());
        }
    }
}
public class CupRaceItem
{
    /// <summary>
    /// 区分不同赛事
    /// </summary>
    public int CupRaceSort;
    public CupRaceStage CurStage;
    /// <summary>
    /// 预赛信息
    /// </summary>
    public CupRacePointStageInfo PointStageInfo;
    /// <summary>
    /// 淘汰赛信息
    /// </summary>
    public CupRaceKnockoutInfo KnockoutInfo;
    /// <summary>
    /// Total champion count; AddRaceChampionList sets it only while it is still 0.
    /// </summary>
    public int RaceChampionCount;
    /// <summary>
    /// 预赛可以报名的区间
    /// </summary>
    public List<int> CurLoopId = new List<int>();
    public List<int> NextLoopId = new List<int>();//下届循环编号

    public long PointStageCompeteEndTime;//预赛报名结束时间
    public long PointStageEndTime;//预赛结束时间
    public long KnockoutCompeteEndTime;//淘汰赛报名时间
    public long KnockoutEndTime;//淘汰赛结束时间
    /// <summary>
    /// Hero position maps sent when entering a race; nothing in this file reads them.
    /// </summary>
    public Dictionary<int, int> EquipHeroPosDic = new Dictionary<int, int>();
    public Dictionary<int, int> ReserveHeroPosDic = new Dictionary<int, int>();
    public long NextFreshTime;//下次刷新预赛界面数据的时间
    public long NextPullPointRankTime;//下次拉取排名数据的时间
    public long NextPullRankListTime;//下次拉取排名数据的时间
    public List<RaceChampionItem> RaceChampionList = new List<RaceChampionItem>();
    /// <summary>
    /// Schedules the next point-rank pull 30000 units after the current AppTimer timestamp.
    /// </summary>
    public void ResetNextPullRankTime()
    {
        NextPullPointRankTime = AppTimer.CurTimeStampMsSecond + 30000L;
    }
    /// <summary>
    /// Appends a page of champions. The total count is kept from the first call that passes a
    /// nonzero value, and a null list adds nothing.
    /// </summary>
    public void AddRaceChampionList(List<RaceChampionItem> championList, int championCount)
    {
        if(RaceChampionCount == 0)
        {
            RaceChampionCount = championCount;
        }
        if (championList != null)
        {
            RaceChampionList.AddRange(championList);
        }
    }
    /// <summary>
    /// Pages RaceChampionList: the count is clamped to what is left after startIndex. Example: 25
    /// stored, start 20, count 10 returns 5 entries. A start at or past the end returns an empty
    /// list.
    /// </summary>
    public List<RaceChampionItem> GetRaceChampionList(int startIndex, int count)
    {
        if(startIndex < RaceChampionList.Count)
        {
            count = Mathf.Min(RaceChampionList.Count - startIndex, count);
            return RaceChampionList.GetRange(startIndex, count);
        }
        return new List<RaceChampionItem>();
    }
}
/// <summary>
/// 淘汰赛信息
/// </summary>
public class CupRaceKnockoutInfo
{
    public int CurCupGrade;//当前战斗的级别
    public int MyTeamIndex;//我在淘汰赛队伍里面的位置下标
    public int MyCupGrade;
    public int CupRaceBattleNum;//总共打了多少场比赛
    public long KnockoutNexBattleTime;
    /// <summary>
    /// 刚进淘汰赛阶段，要先获取分组和最新战报用来更新battleReportDic
    /// </summary>
    public Dictionary<int, CupRaceBattleGroup> BattlePlayerDic = new Dictionary<int, CupRaceBattleGroup>();
    /// < grade.teamsindex, List >
    public Dictionary<int, List<CupRaceBattleItem>> BattleReportDic = new Dictionary<int, List<CupRaceBattleItem>>();
    /// <summary>
    /// Reads only the grade, battle count, next battle time and my position fields; BattlePlayerDic
    /// and BattleReportDic are left as they are.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        CurCupGrade = ios.ReadByte();
        CupRaceBattleNum = ios.ReadByte();
        KnockoutNexBattleTime = ios.ReadInt64();
        // My grade and team index are signed bytes, so they can be negative while the current
        // grade is read unsigned.
        MyCupGrade = ios.ReadSByte();
        MyTeamIndex = ios.ReadSByte();
    }
    /// <summary>
    /// 我是否进入淘汰赛
    /// </summary>
    /// <returns></returns>
    public bool IsKnockOut()
    {
        // True whenever my grade differs from the current grade, including when my grade is
        // negative.
        return CurCupGrade != MyCupGrade;
    }
}

/// <summary>
/// 预赛信息
/// </summary>
public class CupRacePointStageInfo
{
    public string EnemyName;
    public int EnemyRank;
    public int ChallengeNum;
    public int MyPoint;//我的匹配分
    public int MyRank;
    public int ChallengeWinNum;
    public int ChallengeFailNum;
    public long ChallengeRefreshTime;
    public int ChallengeRefreshIndex;//刷新次数下标
    public long NextPullPointRankTime;
    public bool IsStart;//是否可以报名
    public List<RankPlayerItemWinFailNum> PoinRankList = new List<RankPlayerItemWinFailNum>();
    public void ReadFrom(BinaryReader ios)
    {
        ChallengeRefreshIndex = ios.ReadByte();
        IsStart = ios.ReadBoolean();
        ChallengeNum = ios.ReadByte();
        ChallengeRefreshTime = ios.ReadInt64();
        // MyPoint is a signed Int16, so it ranges from -32768 to 32767.
        MyPoint = ios.ReadInt16();
        ChallengeWinNum = ios.ReadByte();
        ChallengeFailNum = ios.ReadByte();
        EnemyRank = ios.ReadInt32();
        EnemyName = NetUtils.ReadUTF(ios);
        MyRank = ios.ReadInt32();
    }
    /// <summary>
    /// 剩余挑战次数
    /// </summary>
    /// <returns></returns>
    public int GetReaminChallengeNum()
    {
        // Looks up the allowance for the current refresh index and subtracts the challenges used.
        // Example: table {5, 8}, index 1, 3 used gives 5. An index past the end of the table gives
        // 0.
        int[] challengeNums = GameConstUtils.array_cup_challenge_num;
        if (ChallengeRefreshIndex < challengeNums.Length)
        {
            return challengeNums[ChallengeRefreshIndex] - ChallengeNum;
        }
        else
        {
            return 0;
        }
    }
}
