/*
 * Holds one double-race season: stage, player position, group-stage players and results, knockout
 * brackets and champions. MatchArray fixes the group schedule: each row is a round and its four
 * columns order a group's players, which GetGroupRaceVsInfo and the per-round battle counts rely
 * on. Knockout data is filled through SetKnockoutPlayerInfo, which resolves ids against
 * KnockoutPlayerList, so that list must be loaded first. Most getters return the stored collection
 * itself when the key exists and a fresh empty one otherwise, without storing the empty one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DoubleRaceItem
{
    // 双人竞技合服之前使用，策划以前需求是显示三个冠军：用来读表 
    public int RaceChampionCount = 0;

    /// <summary>
    /// 数据库，阶段信号，用来判断是否进入匹配阶段
    /// </summary>
    public DoubleRaceStage DoubleRaceStage;
    /// <summary>
    /// 别人上阵,需要这个玩家阵上没有这个英雄
    /// </summary>
    public bool IsAssemHero;
    /// <summary>
    /// 敢死队信息
    /// </summary>
    public Dictionary<int, int> EquipHeroPosDic = new Dictionary<int, int>();
    /// <summary>
    /// 候补
    /// </summary>
    public Dictionary<int, int> ReserveHeroPosDic = new Dictionary<int, int>();
    /// <summary>
    /// 玩家位置0-23, -1是不参加
    /// </summary>
    public int Pos = 0;
    /// <summary>
    /// AddRaceChampionList appends to this list and GetRaceChampionList pages through it.
    /// </summary>
    public List<RaceChampionItem> RaceChampionList = new List<RaceChampionItem>();
    /// <summary>
    /// 分组赛阶段时间
    /// </summary>
    public long GroupRaceEndTime;
    /// <summary>
    /// 淘汰赛阶段时间
    /// </summary>
    public long KnockoutEndTime;
    public int Session = 0;
    /// <summary>
    /// 每个组玩家
    /// </summary>
    public Dictionary<int, List<RankPlayerItemWinFailNum>> GroupRacePlayerDic = new Dictionary<int, List<RankPlayerItemWinFailNum>>();
    /// <summary>
    /// 主客场分组
    /// </summary>
    public static int[,] MatchArray = new int[,] {
        { 0, 1, 2, 3 },
        { 0, 2, 1, 3 },
        { 0, 3, 1, 2 },
    };
    /// <summary>
    /// 每场每队对手胜负
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> MatchWinLose = new Dictionary<int, Dictionary<int, int>>();
    public Dictionary<int, Dictionary<int, DoubleRaceResultInfo>> GroupRaceBattleDic = new Dictionary<int, Dictionary<int, DoubleRaceResultInfo>>();
    /// <summary>
    /// 淘汰赛每轮的比赛信息
    /// </summary>
    public List<PlayerItem> KnockoutPlayerList = new List<PlayerItem>();
    /// <summary>
    /// 胜者
    /// </summary>
    public Dictionary<int, List<PlayerItem>> KnockoutPlayerDicWin = new Dictionary<int, List<PlayerItem>>();
    /// <summary>
    /// 败者
    /// </summary>
    public Dictionary<int, List<PlayerItem>> KnockoutPlayerDicLose = new Dictionary<int, List<PlayerItem>>();
    /// <summary>
    /// 淘汰赛每轮的比赛每场
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> KnockoutWinLose = new Dictionary<int, Dictionary<int, int>>();
    /// <summary>
    /// 淘汰赛每轮的比赛胜利方组List
    /// </summary>
    public Dictionary<int, List<int>> KnockoutFinalWinnerDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// 跑动画
    /// </summary>
    public Dictionary<int, Dictionary<int, DoubleRaceResultInfo>> KnockoutBattleDic = new Dictionary<int, Dictionary<int, DoubleRaceResultInfo>>();

    public RaceChampionItem DoubleChampionItem = new RaceChampionItem();

    public bool IsInit = false;
    /// <summary>
    /// 分组赛当前回合,已比轮数，即将比赛的轮数
    /// </summary>
    public long GroupRaceNextBattleTime = 0;
    /// <summary>
    /// Advanced elsewhere; nothing in this class reads it.
    /// </summary>
    public int GroupRaceRound;
    /// <summary>
    /// 淘汰赛当前回合,已比轮数，即将比赛的轮数
    /// </summary>
    public long KnockoutNextBattleTime = 0;
    public int KnockoutRound;

    /// <summary>
    /// Columns divided by two, times the configured battles per pairing; with four columns that is
    /// 2 × num_race_challenge_twice_battle.
    /// </summary>
    public static int GetGroupBattleNumPerRound()
    {
        return MatchArray.GetLength(1) / 2 * GameConstUtils.num_race_challenge_twice_battle;
    }
    public static int GetGroupBattleRoundNum()
    {
        // One round per MatchArray row, so 3 with the current table.
        return MatchArray.GetLength(0);
    }

    public PlayerItem GetKnockoutPlayerItemById(int playerId)
    {
        // Linear search by Idx; null when the id is not in KnockoutPlayerList.
        for (int i = 0; i < KnockoutPlayerList.Count; i++)
        {
            if (KnockoutPlayerList[i].Idx == playerId)
            {
                return KnockoutPlayerList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 目标一经赋值列表，永远不会为空
    /// </summary>
    /// <param name="round"></param>
    /// <param name="winnerList"></param>
    /// <param name="failList"></param>
    public void SetKnockoutPlayerInfo(int round, List<int> winnerList, List<int> failList, List<int> finalWinnerList)
    {
        List<PlayerItem> winner = new List<PlayerItem>();
        for (int i = 0; i < winnerList.Count; i++)
        {
            // Ids missing from KnockoutPlayerList are dropped, so the stored list can be shorter
            // than winnerList.
            PlayerItem playerItem = GetKnockoutPlayerItemById(winnerList[i]);
            if (playerItem != null)
            {
                winner.Add(playerItem);
            }
        }
        // Replaces any earlier entry for this round rather than merging.
        KnockoutPlayerDicWin[round] = winner;

        List<PlayerItem> faill = new List<PlayerItem>();
        for (int i = 0; i < failList.Count; i++)
        {
            PlayerItem playerItem = GetKnockoutPlayerItemById(failList[i]);
            if (playerItem != null)
            {
                faill.Add(playerItem);
            }
        }
        KnockoutPlayerDicLose[round] = faill;

        // Stored by reference, so later changes to the caller's list show up here.
        KnockoutFinalWinnerDic[round] = finalWinnerList;
    }

    public bool IsJoinRace()
    {
        // Any negative Pos means not taking part; 0 and above encode round and group.
        return Pos >= 0;
    }

    public int GetGroupIndex()
    {
        // Pos packs round × 100 + group. Example: Pos 203 gives group 3 here and round 2 from
        // GetRound.
        return Pos % 100;
    }

    public int GetRound()
    {
        return Pos / 100;
    }

    public List<PlayerItem> GetKnockoutPlayer(int round, bool isWinGroup)
    {
        List<PlayerItem> result;
        if (isWinGroup)
        {
            // A missing round yields a new empty list that is not added to the dictionary.
            if (!KnockoutPlayerDicWin.TryGetValue(round, out result))
            {
                result = new List<PlayerItem>();
            }
        }
        else
        {
            if (!KnockoutPlayerDicLose.TryGetValue(round, out result))
            {
                result = new List<PlayerItem>();
            }
        }
        return result;
    }
    /// <summary>
    /// 分组数据
    /// </summary>
    /// <param name="teamIndex"></param>
    /// <returns></returns>
    public List<RankPlayerItemWinFailNum> GetGroupRacePlayers(int teamIndex)
    {
        List<RankPlayerItemWinFailNum> result;
        if (!GroupRacePlayerDic.TryGetValue(teamIndex, out result))
        {
            result = new List<RankPlayerItemWinFailNum>();
        }
        return result;
    }

    public List<List<RankPlayerItemWinFailNum>> GetGroupRaceVsInfo(int teamIndex)
    {
        List<List<RankPlayerItemWinFailNum>> result = new List<List<RankPlayerItemWinFailNum>>();
        if (!GroupRacePlayerDic.ContainsKey(teamIndex))
        {
            return result;
        }
        // Each MatchArray row becomes one list of this group's players in that row's slot order.
        List<RankPlayerItemWinFailNum> source = GroupRacePlayerDic[teamIndex];
        for (int i = 0, count = MatchArray.GetLength(0); i < count; i++)
        {
            List<RankPlayerItemWinFailNum> tempResult = new List<RankPlayerItemWinFailNum>();
            for (int j = 0, length = MatchArray.GetLength(1); j < length; j++)
            {
                int index = MatchArray[i, j];
                // Slots past the group size are skipped. Example: with 3 players, row {0, 3, 1, 2}
                // yields players 0, 1, 2.
                if (index < source.Count)
                {
                    tempResult.Add(source[index]);
                }
            }
            result.Add(tempResult);
        }
        return result;
    }
    /// <summary>
    /// 淘汰赛冠军
    /// </summary>
    /// <param name="roundIndex"></param>
    /// <returns></returns>
    public List<int> GetKnockoutFinalWinnerList(int roundIndex)
    {
        List<int> result = new List<int>();
        if (!KnockoutFinalWinnerDic.ContainsKey(roundIndex))
        {
            return result;
        }
        // Returns the stored list itself, so edits by the caller change KnockoutFinalWinnerDic.
        result = KnockoutFinalWinnerDic[roundIndex];
        return result;
    }
    /// <summary>
    /// 淘汰赛数据
    /// </summary>
    /// <param name="roundIndex"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetKnockoutWinLose(int roundIndex)
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        if (!KnockoutWinLose.ContainsKey(roundIndex))
        {
            return result;
        }
        // Returns the stored dictionary itself, not a copy.
        result = KnockoutWinLose[roundIndex];
        return result;
    }
    /// <summary>
    /// 分组赛数据
    /// </summary>
    /// <param name="teamIndex"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetGroupRaceWinLose(int teamIndex)
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        if (!MatchWinLose.ContainsKey(teamIndex))
        {
            return result;
        }
        // Returns the stored dictionary itself, not a copy.
        result = MatchWinLose[teamIndex];
        return result;
    }

    public void AddRaceChampionList(List<RaceChampionItem> championList, int championCount)
    {
        // The count is taken from the first call that passes a nonzero value; later calls do not
        // change it.
        if (RaceChampionCount == 0)
        {
            RaceChampionCount = championCount;
        }
        if (championList != null)
        {
            // Appends without checking for entries already present, so repeated calls add the same
            // champions again.
            RaceChampionList.AddRange(championList);
        }
    }

    public List<RaceChampionItem> GetRaceChampionList(int startIndex, int count)
    {
        if (startIndex < RaceChampionList.Count)
        {
            // Clamps the page to the items left. Example: 5 champions, start 3, count 4 gives
            // count 2 and items 3 and 4.
            count = Mathf.Min(RaceChampionList.Count - startIndex, count);
            return RaceChampionList.GetRange(startIndex, count);
        }
        // A start at or past the end gives an empty list.
        return new List<RaceChampionItem>();
    }

    public static int GroupRaceKey()
    {
        return 0;
    }

    public static int GetKnockoutBattleKey(int round, int matchIndex, int battleIndex)
    {
        // Example: round 0, match 2, battle 1 gives 1021. Keys stay distinct only while
        // battleIndex is below 10.
        return (round + 1) * 1000 + matchIndex * 10 + battleIndex;
    }

    public static int GetGroupBattleKey(int round, int matchIndex, int battleIndex)
    {
        // Same formula as GetKnockoutBattleKey, so equal arguments give equal keys in both spaces.
        return (round + 1) * 1000 + matchIndex * 10 + battleIndex;
    }

    public static string[] GetDoubleRaceKnockoutVsInfo(bool isWinGroup, int roundIndex)
    {
        // The winner bracket has tables only for even rounds 0, 2, 4 and 6; the loser bracket has
        // tables for rounds 0 to 7.
        if (isWinGroup)
        {
            if (roundIndex == 0)
            {
                return GameConstUtils.array_double_race_vs_group_win_0;
            }
            if (roundIndex == 2)
            {
                return GameConstUtils.array_double_race_vs_group_win_2;
            }
            if (roundIndex == 4)
            {
                return GameConstUtils.array_double_race_vs_group_win_4;
            }
            if (roundIndex == 6)
            {
                return GameConstUtils.array_double_race_vs_group_win_6;
            }
        }
        else
        {
            if (roundIndex == 0)
            {
                return GameConstUtils.array_double_race_vs_group_lose_0;
            }
            if (roundIndex == 1)
            {
                return GameConstUtils.array_double_race_vs_group_lose_1;
            }
            if (roundIndex == 2)
            {
                return GameConstUtils.array_double_race_vs_group_lose_2;
            }
            if (roundIndex == 3)
            {
                return GameConstUtils.array_double_race_vs_group_lose_3;
            }
            if (roundIndex == 4)
            {
                return GameConstUtils.array_double_race_vs_group_lose_4;
            }
            if (roundIndex == 5)
            {
                return GameConstUtils.array_double_race_vs_group_lose_5;
            }
            if (roundIndex == 6)
            {
                return GameConstUtils.array_double_race_vs_group_lose_6;
            }
            if (roundIndex == 7)
            {
                return GameConstUtils.array_double_race_vs_group_lose_7;
            }
        }
        // Any other round, or an odd round in the winner bracket, gives an empty array.
        return new string[] { };

    }
}
