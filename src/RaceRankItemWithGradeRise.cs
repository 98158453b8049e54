using UnityEngine;

/// <summary>
/// 降级检测 排行中
/// </summary>
public class RaceRankItemWithGradeRise: RankPlayerItemWinFailNum
{
    public int State; // state == 0 进行中 1 晋级 2 降级 3 冠军状态 （只有冠军赛）
    public bool RiseToChampionRace; // 晋升冠军赛
    public int HistoryGroupRank; // 历史组排名
    /// <summary>
    /// Copies the ranking fields from item; State starts at 0 and RiseToChampionRace at false.
    /// </summary>
    public RaceRankItemWithGradeRise(RankPlayerItemWinFailNum item) : base(item)
    {

    }
}
