/*
 * Combines the race history config with the player's progress and rewarded ids into display rows.
 * GetRaceHistoryList walks the config entries and hides one of two match types, depending on
 * whether the champion race entry is present. It then fills step, champion count, status and
 * description from RaceHistoryDic.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 对战历程
/// </summary>
public class RaceHistoryAccessor {
    public long NextFreshTime = 0;
    public Dictionary<int, RaceHistoryItem> RaceHistoryDic = new Dictionary<int, RaceHistoryItem>();//参与的对战历程
    public List<int> RaceHistoryRewarded = new List<int>();//已经领取过的对战历程
    public List<RaceHistory> GetRaceHistoryList(out int unLockNum)
    {
        List<RaceHistory> raceHistoryList = new List<RaceHistory>();
        var configList = CRaceHistory.Fetcher.GetCRaceHistoryAllNoCopy();
        unLockNum = 0;
        for (int i = 0; i < configList.Count; i++) {
            CRaceHistory item = configList[i];
            // Together with the next check, only one of the two match types is listed. With
            // champion race progress the QingzhongMingjia rows are skipped; without it the
            // ZhenglinDafang rows are skipped.
            if (item.MatchType == (int)MatchTypeEnum.QingzhongMingjia && RaceHistoryDic.ContainsKey(GameConstUtils.id_race_history_champion_race)) {
                continue;
            }
            if (item.MatchType == (int)MatchTypeEnum.ZhenglinDafang && !RaceHistoryDic.ContainsKey(GameConstUtils.id_race_history_champion_race)) {
                continue;
            }

            RaceHistory raceHistory = new RaceHistory();
            raceHistory.CRaceHistory = item;
            raceHistory.Name = item.Name;
            raceHistory.Order = item.Order;
            RaceHistoryItem value;
            if (RaceHistoryDic.ContainsKey(item.Idx))
            {
                value = RaceHistoryDic[item.Idx];
                raceHistory.Step = value.Step;
                if (raceHistory.Step >  0)
                {
                    // Only steps above 0 count as unlocked, so an entry present at step 0 is not
                    // counted.
                    unLockNum += 1;
                }
                // An entry is final once the step reaches the last index of ConValue. A length of
                // 4 needs step 3 or more.
                raceHistory.IsStepFinal = raceHistory.Step >= item.ConValue.Length - 1;
                if (RaceHistoryRewarded.Contains(raceHistory.CRaceHistory.Idx))
                {
                    // Rewarded (2) takes precedence over the claimable state.
                    raceHistory.Status = 2;
                }
                else
                {
                    raceHistory.Status = raceHistory.IsStepFinal ? 1 : 0;
                }
                raceHistory.ChampionNum = value.ChampionNum;
                // Desc must have an entry at index Step.
                raceHistory.Desc = item.Desc[value.Step];
            }
            else
            {
                // -1 marks an entry with no progress. Its Desc stays null and IsStepFinal stays
                // false.
                raceHistory.Step = -1;
                raceHistory.ChampionNum = 0;
                raceHistory.Status = 0;
            }
            raceHistoryList.Add(raceHistory);
        }
        return raceHistoryList;
    }
}
/// <summary>
/// One display row produced by GetRaceHistoryList, combining a config entry with the player's
/// progress.
/// </summary>
public class RaceHistory
{
    public CRaceHistory CRaceHistory;
    public string Name;
    /// <summary>
    /// 挑战到第几个
    /// </summary>
    public int Step;
    /// <summary>
    /// 拿过冠军的次数
    /// </summary>
    public int ChampionNum;
    public string Desc;
    public int Order;
    /// <summary>
    /// 是不是最后一个挑战
    /// </summary>
    public bool IsStepFinal;
    /// <summary>
    /// 挂点的状态
    /// 0 不显示 1 显示可领取 2 显示已领取
    /// </summary>
    public int Status;

}
public class RaceHistoryItem {
    public int Step;//挑战进度
    public int ChampionNum;//拿过冠军次数
    /// <summary>
    /// The step is read as a byte and the champion count as an int32.
    /// </summary>
    public void ReadFrom(BinaryReader ios) {
        Step = ios.ReadByte();
        ChampionNum = ios.ReadInt32();
    }


}
