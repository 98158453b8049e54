/*
 * Holds one work record read from a binary stream after the DescObject base fields, with six Int32
 * values: condition, reward, time, group time, sort order and pet count. A static helper looks up
 * a work name by index.
 */
using System.IO;

public class CWork : DescObject
{
    public CWork()
    {
    }

    static private ICWorkFetcher mFetcher;
    static public ICWorkFetcher Fetcher
    {
        get { return mFetcher; }
        set
        {
            mFetcher = value;
        }
    }

    //序号
    public int Sort { get; private set; }

    //人数
    public int PetNumber { get; private set; }

    //时间
    public int Time { get; private set; }
    //条件
    public int Condition { get; private set; }
    //奖励
    public int Reward { get; private set; }
    //团体时间
    public int GroupTime { get; private set; }
    /// <summary>
    /// The read order differs from the declaration order. It must match the writer, and all six
    /// values are Int32.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Condition = ios.ReadInt32();//条件
        Reward = ios.ReadInt32();//奖励
        Time = ios.ReadInt32();//时间
        GroupTime = ios.ReadInt32();//团体时间
        Sort = ios.ReadInt32();
        PetNumber = ios.ReadInt32();//人数
    }
    /// <summary>
    /// Fetcher must be set. An unknown index returns an empty string, and the name is not
    /// translated.
    /// </summary>
    static public string GetWorkName(int idx)
    {
        CWork cache = CWork.Fetcher.GetCWorkNoCopy(idx);
        return cache == null ? "" : cache.Name;
    }

}
