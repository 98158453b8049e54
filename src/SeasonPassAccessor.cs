/*
 * Tracks the player's season pass state: points, claimed reward indexes, sessions and a cached
 * rank list. IsVIP and NeedPullRank compare stored values, and CanGetReward maps the points to a
 * level and asks the season pass config whether anything can be claimed.
 */
using System.Collections.Generic;

public class SeasonPassAccessor
{
    public int SeasonPassId;
    public int SeasonPassPoint;
    public int NormalRewardIndex;
    public int VIPRewardIndex;
    public long SeasonPassEndTime;
    public int VIPSession;
    public int SeasonSession;
    public int SelfPointInRank;
    public int MySeasonLevelRank;
    public long NextPullRankTime;
    public bool IsInit;

    public List<RankPlayerItem> SeasonLevelRankList = new List<RankPlayerItem>();

    public bool IsVIP
    {
        // VIPSession 4 with SeasonSession 4 counts as VIP; 3 with 4 does not.
        get { return VIPSession >= SeasonSession; }
    }

    public bool NeedPullRank()
    {
        // A pull is due once the refresh time has passed, or when the points recorded in the rank
        // differ from the current points.
        return AppTimer.CurTimeStampMsSecond > NextPullRankTime || SelfPointInRank != SeasonPassPoint;
    }

    public bool CanGetReward()
    {
        CSeasonPass cSeasonPass = CSeasonPass.Fetcher.GetCSeasonPassNoCopy(SeasonPassId);
        if (cSeasonPass != null)
        {
            CSeasonPassLevel level = CSeasonPassLevel.Fetcher.GetCSeasonPassLevelByExpNoCopy(SeasonPassPoint);
            return cSeasonPass.GetSeasonPassCanRewarded(NormalRewardIndex, VIPRewardIndex, IsVIP, level.Level);
        }
        return false;
    }
}
