/*
 * Holds an event book record read from a binary stream: a need type, a species-career sort number
 * and five display strings. The int constructor sets only Sort and leaves every other property at
 * its default.
 */
using System.IO;

public class CBookEvent : DescObject
{
    public enum NeedEnum
    {
        None = 0,
        Species = 1,
        Career = 2
    }

    private static ICBookEventFetcher mFetcher;

    public CBookEvent()
    {
    }

    public CBookEvent(int sort)
    {
        Sort = sort;
    }

    public static ICBookEventFetcher Fetcher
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
    /// 需求类型 
    /// </summary>
    public NeedEnum NeedType
    {
        get;
        private set;
    }

    /// <summary>
    /// 故事情节的图片索引
    /// </summary>
    public string Pic
    {
        get;
        private set;
    }
    /// <summary>
    /// 故事描述
    /// </summary>
    public string Desc
    {
        get;
        private set;
    }
    /// <summary>
    /// 惩罚错误描述
    /// </summary>
    public string PunishDesc
    {
        get;
        private set;
    }
    /// <summary>
    /// Yes按钮执行描述前缀
    /// </summary>
    public string YesDesc
    {
        get;
        private set;
    }
    /// <summary>
    /// No按钮执行描述前缀
    /// </summary>
    public string NoDesc
    {
        get;
        private set;
    }
    /// <summary>
    /// 对应种族职业Id(Species*1000 + CareerSort)
    /// </summary>
    public int Sort
    {
        get;
        private set;
    }

    /// <summary>
    /// Stream order: NeedType as a byte, Sort as Int32, then YesDesc, NoDesc, Desc, Pic and
    /// PunishDesc as UTF strings. This differs from the declaration order, so the reads must follow
    /// the stream rather than the properties.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        NeedType = (NeedEnum)ios.ReadByte();
        Sort = ios.ReadInt32();
        YesDesc = NetUtils.ReadUTF(ios);
        NoDesc = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
        Pic = NetUtils.ReadUTF(ios);
        PunishDesc = NetUtils.ReadUTF(ios);
    }
}
