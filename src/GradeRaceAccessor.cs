/*
 * GradeRaceBase holds one race's counters: points, rank, wins, fails and refresh day.
 * GradeRaceAccessor keeps one of these for the junior race and one for the grade race, plus stage
 * steps, timestamps and rank lists. IsNeedPullGradeRace compares the current millisecond time with
 * those timestamps to decide whether to fetch again. GetPkNpcRankList merges the player into the
 * NPC ranking. The static helpers give day limits, grade names, promotion results and challenge
 * times.
 */
using System.Collections.Generic;

public class GradeRaceBase
{
    public string NextBattleEnemy;
    public int MyPointRank;
    public int MyPoint;
    /// <summary>
    /// -1: 未分配，  0: 初级， 1： 高级
    /// </summary>
    public int MyTeamIndex;
    public int ChallengeWinNum;
    public int ChallengeFailNum;
    /// <summary>
    /// IsNeedPullGradeRace compares this with max_grade_race_refresh_day.
    /// </summary>
    public int FreshDay;
    public int BattleNum;
    public bool PkNpcSuccess;
}

public class GradeRaceAccessor
{
    #region 底层数据
    public JuniorRaceStage JuniorRaceStage;
    public RaceStageStep JuniorPkPlayerStep;
    public long PkNpcStartTime;
    public long PkNpcEndTime;
    public long PkPlayerStartTime;
    public long PkPlayerEndTime;
    public long JuniorRaceEndTime;
    public RaceStageStep GradeRaceStep;
    public long GradeRaceCompeteEndTime;
    public long GradeRaceEndTime;
    public long GradeRaceNextRefreshTime;
    public long NextPullGradeRaceRank;
    /// <summary>
    /// IsSelfRiseToChampionRace passes only ranks below this value.
    /// </summary>
    public int  RankToChampion;
    public bool IsGradeRace;
    public int  GradeRaceIndex;


    public Dictionary<int, int> GradeRaceFormat = new Dictionary<int, int>();
    public GradeRaceBase GradeRaceInfo = new GradeRaceBase();
    public GradeRaceBase JuniorRaceInfo = new GradeRaceBase();
    #endregion

    /// <summary>
    /// GetPkNpcRankList assumes this list is ordered by Num from high to low.
    /// </summary>
    public List<RankPlayerItemWinFailNum> PkNpcPoinRankList = new List<RankPlayerItemWinFailNum>();
    public List<RankPlayerItemWinFailNum> PkPlayerPoinRankList = new List<RankPlayerItemWinFailNum>();
    public List<RankPlayerItemWinFailNum> GradeRacePoinRankList = new List<RankPlayerItemWinFailNum>();

    public long NextPullJuniorSelfTime;
    public long NextPullGradeRaceSelfTime;
    // 组内胜/平/负, key为玩家Idx
    public Dictionary<int, RankPlayerWinFailEqual> GradeRaceGroupWinFialEquals = new Dictionary<int, RankPlayerWinFailEqual>();
    // 周排行及下次可拉取时间
    public List<RaceRankItemWithGradeRise> RaceRankList = new List<RaceRankItemWithGradeRise>();
    public long NextPullRaceRank;

    public bool IsInit = false;
    
    /// <summary>
    /// 最大比战天数
    /// </summary>
    /// <param name="isGradeRace"></param>
    /// <returns></returns>
    public static int GetMaxBattleDayNum(bool isGradeRace)
    {
        // Six battle days for the grade race, one otherwise.
        return isGradeRace ? 6 : 1;
    }
    /// <summary>
    /// 等级 界标名称
    /// </summary>
    /// <param name="gradeIndex"></param>
    /// <returns></returns>
    public static string GetGradeRaceName(int gradeIndex)
    {
        string[] temp = CLobbyDialogue.GetDescStrArray("desc_grade_race_name");
        // An index past the configured names gives an empty string.
        return gradeIndex < temp.Length ? temp[gradeIndex] : string.Empty;
    }
    /// <summary>
    /// 是否拉取等级赛
    /// </summary>
    /// <returns></returns>
    public bool IsNeedPullGradeRace()
    {
        long curTime = AppTimer.CurTimeStampMsSecond;
        // 没请求过
        if (!IsInit)
        {
            return true;
        }
        // 当前中级赛，高级初赛没完成, 拉取大数据
        if (!IsGradeRace && JuniorRaceStage == JuniorRaceStage.PkNpc && curTime > PkNpcEndTime)
        {
            return true;
        }
        // 当前中高级赛没完成， 拉取大数据
        if (!IsGradeRace && JuniorRaceStage == JuniorRaceStage.PkPlayer && curTime > PkPlayerEndTime && JuniorPkPlayerStep != RaceStageStep.CompeteEnd)
        {
            return true;
        }
        // 当前中高级赛今天没完成， 需要查看排名，拉取大数据
        if (!IsGradeRace &&
            JuniorRaceStage == JuniorRaceStage.PkPlayer && curTime > JuniorRaceEndTime)
        {
            return true;
        }
        // 花冠赛开始拉取当前状态
        {
            // 当前今日没有完成， 需要查看晋级情况，拉取大数据
            if (IsGradeRace && AppTimer.CurTimeStampMsSecond > GradeRaceCompeteEndTime)
            {
                // 30 分钟
                if (AppTimer.CurTimeStampMsSecond > GradeRaceCompeteEndTime + 1800000)
                {
                    if (GradeRaceStep != RaceStageStep.CompeteEnd)
                    {
                        return true;
                    }
                }
            }
            // 当日状态没完成
            if (IsGradeRace && GradeRaceInfo.FreshDay < GameConstUtils.max_grade_race_refresh_day)
            {
                // 30 分钟
                if (AppTimer.CurTimeStampMsSecond >= GradeRaceNextRefreshTime + 1800000)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public List<RankPlayerItemWinFailNum> GetPkNpcRankList()
    {
        RankPlayerItemWinFailNum selfInfo = new RankPlayerItemWinFailNum
        {
            WinNum = JuniorRaceInfo.ChallengeWinNum,
            FailNum = JuniorRaceInfo.ChallengeFailNum,
            Num = JuniorRaceInfo.MyPoint,
            Name = PlayerPrefsBridge.Instance.PlayerData.Name
        };
        // A shallow copy: the rows are shared, so the Rank values set below also change the rows
        // in PkNpcPoinRankList.
        List<RankPlayerItemWinFailNum> result = new List<RankPlayerItemWinFailNum>(PkNpcPoinRankList);
        bool isAdded = false;
        for (int i = 0; i < result.Count; i++)
        {
            // Using <= places the player ahead of an NPC with equal points. Example: Nums [90, 70,
            // 50] and own 70 insert at 1, giving ranks 0 to 3.
            if (!isAdded && result[i].Num <= selfInfo.Num)
            {
                selfInfo.Rank = i;
                // After the insert, index i+1 holds the entry that was at i, and later iterations
                // renumber it. If the player ranks last, the player is added after the loop.
                result.Insert(i, selfInfo);
                isAdded = true;
            }
            else
            {
                result[i].Rank = i;
            }
        }
        if (!isAdded)
        {
            selfInfo.Rank = result.Count;
            result.Add(selfInfo);
        }
        return result;
    }

    /// <summary>
    /// 计算晋级
    /// </summary>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static bool IsPromotedToGradeRace(int rank)
    {
        // Example: with num_junior_race_pk_player_upgrade_rank 3, ranks 0, 1 and 2 pass; a
        // negative rank fails.
        return rank >= 0 && rank <= GameConstUtils.num_junior_race_pk_player_upgrade_rank - 1;
    }
    /// <summary>
    /// 计算晋级, 降级
    /// </summary>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static int GetGradeRacePromoted(int rank, int upGradeNum, int deGradeNum, int maxGroupNum, bool isMaxGrade)
    {
        // Example: upGradeNum 2, deGradeNum 2, maxGroupNum 8 give 1 for ranks 0–1, -1 for ranks
        // 6–7 and 0 otherwise. At the top grade, a high rank falls through to the demotion check
        // instead.
        if (rank <= upGradeNum - 1 && !isMaxGrade)
        {
            return 1;
        }
        else if (rank >= maxGroupNum - deGradeNum)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// 当前结束时间
    /// </summary>
    /// <returns></returns>
    public static long GetGradeRaceEndToadyTime()
    {
        // Today's timestamp at the end-challenge time, in the offset from UTC; the day offset
        // passed is 0.
        return TUtility.GetOffsetTime(AppTimer.CurTimeStampMsSecond, AppTimer.OffsetHourToUtc, 0, GameConstUtils.time_grade_race_end_challenge);
    }

    public static long GetGradeRaceStartTime(bool isToday)
    {
        // Day offset 0 for today and 1 when isToday is false.
        return TUtility.GetOffsetTime(AppTimer.CurTimeStampMsSecond, AppTimer.OffsetHourToUtc, isToday ? 0 : 1, GameConstUtils.time_grade_race_start_challenge);
    }
    public List<RaceRankItemWithGradeRise> GetRaceRankList()
    {
        // Returns the stored list itself, not a copy.
        return RaceRankList;
    }
    /// <summary>
    /// 自己是否排名，前Top晋级
    /// </summary>
    /// <returns></returns>
    public bool IsSelfRiseToChampionRace()
    {
        // Needs both the top grade and a rank strictly below RankToChampion; with 3, ranks 0, 1
        // and 2 qualify.
        return GradeRaceIndex >= GameConstUtils.max_grade_race_level && GradeRaceInfo.MyPointRank < RankToChampion;
    }
}
