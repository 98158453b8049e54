/*
 * Describes one achievement reward tier. Serialize fills it from a binary stream: the base fields
 * first, then an Int32 point requirement, then a UTF description. Fetcher is a static slot that
 * callers set and read.
 */
using System.IO;

public class CAchieveReward : DescObject
{
    public enum AchLevelRewardEnum
    {
        None = 0,
        UnlockCareer = 1,
        UnlockSpecies = 2,
        Max = 3,
    }

    /// <summary>
    /// Static, so every CAchieveReward shares one fetcher, and each assignment replaces the
    /// previous one.
    /// </summary>
    private static ICAchieveRewardFetcher mFetcher;
    public CAchieveReward()
    {
    }

    public static ICAchieveRewardFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            mFetcher = value;
        }
    }
    /// <summary>
    /// 需求点数
    /// </summary>
    public int Point
    {
        get;
        private set;
    }
    /// <summary>
    /// 奖励条目描述
    /// </summary>
    public string Desc
    {
        get;
        private set;
    }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Point = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);
    }
}
