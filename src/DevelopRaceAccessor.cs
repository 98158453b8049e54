/*
 * Holds one race's state read from a binary stream: the player's packed point key, the NPC point
 * keys, and a table that maps each challenge slot to an NPC position. ReadFrom fills these fields
 * and then recomputes the player's rank among the NPCs. GetPointRankList builds and caches a table
 * of the player and every NPC, ordered by point key. Each row's point, win and fail counts come
 * from splitting its key with the three decoding methods at the end.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class DevelopRaceAccessor
{
    public List<int> NpcList = new List<int>();
    public List<int> RandomIndexList = new List<int>();
    public int RaceIdx = 0;
    /// <summary>
    /// Filled by ReadFrom from byte keys and 32-bit values; a repeated key keeps the last value
    /// read.
    /// </summary>
    public Dictionary<int,int> RaceFormat = new Dictionary<int, int>();
    public int ChallengeNum;

    public int PointKey;
    public int MyPointRank;

    /// <summary>
    /// Built lazily by GetPointRankList and cleared only by ResetPointRank.
    /// </summary>
    private List<RankPlayerItemWinFailNum> mPoinRankList = new List<RankPlayerItemWinFailNum>();

    public bool IsInit = false;

    /// <summary>
    /// Stream order: byte challenge count, 32-bit point key, 32-bit race index, the NPC key list
    /// with 32-bit entries, the slot list with byte entries, then a byte count of (byte key, 32-bit
    /// value) format pairs.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        ChallengeNum = ios.ReadByte();
        PointKey = ios.ReadInt32();
        RaceIdx = ios.ReadInt32();
        NpcList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
        RandomIndexList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Byte);
        RaceFormat = new Dictionary<int, int>();
        byte formatCount = ios.ReadByte();
        for (int i = 0; i < formatCount; i++)
        {
            int key = ios.ReadByte();
            int value = ios.ReadInt32();
            // The indexer is used instead of Add, so a duplicate key overwrites rather than
            // throws.
            RaceFormat[key] = value;
        }
        // Only the rank is refreshed here; a cached table in mPoinRankList keeps its old rows
        // until ResetPointRank is called.
        ResetMyPointRank();
    }

    public void ResetMyPointRank()
    {
        MyPointRank = GetMyPointRank(PointKey, NpcList);
    }

    public void ResetPointRank()
    {
        mPoinRankList = new List<RankPlayerItemWinFailNum>();
    }

    public string GetEnemyName(int[] npcArray, int challengeIndex)
    {
        if (challengeIndex >= RandomIndexList.Count)
        {
            return string.Empty;
        }
        // The challenge slot goes through RandomIndexList to pick an NPC position, so slot 0 need
        // not mean NPC 0; either index out of range gives an empty name.
        int index = RandomIndexList[challengeIndex];
        if (index >= npcArray.Length)
        {
            return string.Empty;
        }
        return CBattleSetting.GetName(npcArray[index]);
    }

    private int GetMyPointRank(int myPointKey, List<int> npcList)
    {
        List<int> npcList2 = new List<int>(npcList);
        // Sorts a copy in descending order so NpcList keeps its order. Example: NPC keys [300,
        // 500, 100] and own key 400 give [500, 300, 100] and rank 1.
        npcList2.Sort((x, y) => { return y.CompareTo(x); });

        for (int i = 0; i < npcList2.Count; i++)
        {
            // Using >= places the player ahead of an NPC with an equal key.
            if (myPointKey >= npcList2[i])
            {
                return i;
            }
        }
        // The player is below every NPC, so the rank is the NPC count (0 for an empty list).
        return npcList2.Count;
    }

    public List<RankPlayerItemWinFailNum> GetPointRankList()
    {
        // The result always holds at least the player's row, so after the first build the cache is
        // reused until ResetPointRank empties it.
        if (mPoinRankList == null || mPoinRankList.Count <= 0)
        {
            mPoinRankList = GetPoinRankList(RaceIdx, PointKey, NpcList);
        }
        return mPoinRankList;
    }

    private List<RankPlayerItemWinFailNum> GetPoinRankList(int raceIdx, int myPointKey, List<int> npcList)
    {
        CDevelopRace race = CDevelopRace.Fetcher.GetCDevelopRaceNoCopy(raceIdx);
        List<RankPlayerItemWinFailNum> result = new List<RankPlayerItemWinFailNum>();
        RankPlayerItemWinFailNum item;
        
        // The player's row is added first so the stable sort keeps it ahead of an NPC with the
        // same key.
        item = new RankPlayerItemWinFailNum
        {
            Idx = myPointKey,
            Num = GetPoint(myPointKey),
            WinNum = GetWinNum(myPointKey),
            FailNum = GetFaliNum(myPointKey),
            Name = PlayerPrefsBridge.Instance.PlayerData.Name,
            IsVip = false,
            TitleIconIdx = PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx
        };
        result.Add(item);

        for (int i = 0; i < npcList.Count; i++)
        {
            int key = npcList[i];
            // NPC i takes its name through slot i of RandomIndexList into the race table's Npc
            // array.
            item = new RankPlayerItemWinFailNum
            {
                Idx = key,
                Num = GetPoint(key),
                WinNum = GetWinNum(key),
                FailNum = GetFaliNum(key),
                Name = GetEnemyName(race.Npc, i),
                IsVip = false,
                TitleIconIdx = GameConstUtils.id_default_madel
            };
            result.Add(item);
        }

        // Sorts by the whole packed key, highest first, so the points part dominates.
        result.SortStable((x, y) =>
        {
            return y.Idx.CompareTo(x.Idx);
        });

        for (int i = 0, count = result.Count; i < count; i++)
        {
            // Ranks are zero-based positions in the sorted table.
            result[i].Rank = i;
        }

        return result;
    }

    public int GetPoint(int pointKey)
    {
        // Example: key 5012003 gives 5 here, 12 from GetWinNum and 3 from GetFaliNum.
        return pointKey / 1000000;
    }

    public int GetWinNum(int pointKey)
    {
        return pointKey % 1000000 / 1000;
    }

    public int GetFaliNum(int pointKey)
    {
        return pointKey % 100;
    }
}
