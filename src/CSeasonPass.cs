/*
 * Holds one season pass row of level thresholds, with normal and premium reward ids at matching
 * indices, and derives claim state from the player's claimed-reward indices. Both methods skip an
 * index that lacks either reward and count only the indices they keep, so their reward positions
 * agree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class CSeasonPass : DescObject
{
    #region Serializable
    public int[] Level { get; private set; }
    
    /// <summary> 普通通行证奖励ID </summary>
    public int[] NormalReward { get; private set; }
    /// <summary> 至尊通行证奖励ID </summary>
    public int[] VipReward { get; private set; }

    
    

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // VipReward, NormalReward and Level are read in that order, the reverse of their
        // declaration.
        VipReward = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        NormalReward = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Level = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    /// <summary>
    /// temp.Count is this reward's position. A reward is claimable when the claimed index has not
    /// passed it and its id is positive, so normalRewardIndex 2 marks positions 2 onward. Level is
    /// not compared with anything here.
    /// </summary>
    public List<SeasonPassReward> GetSeasonPassRewards(int normalRewardIndex, int vipRewardIndex)
    {
        List<SeasonPassReward> temp = new List<SeasonPassReward>();

        for(int i = 0; i < Level.Length; i++)
        {
            if(i >= NormalReward.Length || i >= VipReward.Length)
            {
                continue;
            }
            var reward = new SeasonPassReward(Level[i], NormalReward[i], VipReward[i])
            {
                CanVIPRewarded = (vipRewardIndex <= temp.Count && VipReward[i] > 0),
                CanNormalRewarderd = (normalRewardIndex <= temp.Count && NormalReward[i] > 0),
            };
            temp.Add(reward);
        }
        return temp;
    }

    /// <summary>
    /// Returns true at the first reached level (Level at or below seasonLevel) that has an
    /// unclaimed positive normal reward, or an unclaimed positive premium reward when isVip is set.
    /// Levels above seasonLevel still advance rewardIndex. With Level {5, 10, 15}, seasonLevel 10
    /// and normalRewardIndex 1, the result is true at index 1.
    /// </summary>
    public bool GetSeasonPassCanRewarded(int normalRewardIndex, int vipRewardIndex, bool isVip, int seasonLevel)
    {
        int rewardIndex = 0;
        for (int i = 0; i < Level.Length; i++)
        {
            if (i >= NormalReward.Length || i >= VipReward.Length)
            {
                continue;
            }
            if(Level[i] <= seasonLevel)
            {
                if((normalRewardIndex <= rewardIndex && NormalReward[i] > 0) || (isVip && vipRewardIndex <= rewardIndex && VipReward[i] > 0))
                {
                    return true;
                }
            }
            rewardIndex++;
        }

        return false;
    }
    #endregion

    #region Public
    static ICSeasonPassFetcher mFetcher = null;

    public static ICSeasonPassFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }
    #endregion
}
