/*
 * Holds one travel-area record read from a binary stream: unlock conditions, map images, special
 * event ids and parallel prestige arrays. Helpers resolve the special event records, look up how
 * many prestige tasks a given prestige needs, and fetch a translated area name. The helpers read
 * arrays that Serialize fills, so Serialize must run first.
 */
using System.Collections.Generic;

public class CTravel : DescObject
{
    public CTravel()
    {
    }

    /// <summary>
    /// This setter replaces the fetcher on every assignment.
    /// </summary>
    private static ICTravelFetcher mFetcher;
    public static ICTravelFetcher Fetcher
    {
        get { return mFetcher; }
        set { mFetcher = value; }
    }

    // 地面图片
    public string Ground { get; private set; }
    // 浮窗信息
    public string MapDesc { get; private set; }

    // 活动图
    public string BackGround { get; private set; }

    // 条件类型
    public int[] Condition { get; private set; }

    // 条件数值
    public int[] ConValue { get; private set; }

    // 排序序号
    public int Sort { get; private set; }

    // 特殊事件(CTravelSpecEvent的idx)
    public int[] SpecEventId { get; private set; }

    // 声望任务:声望类型,与PrestigeEventNum一一对应
    public int[] PrestigeEvent { get; private set; }

    // 声望任务:该声望需完成的任务数
    public int[] PrestigeEventNum { get; private set; }

    /// <summary>
    /// 与SpecEventId按下标一一对应,找不到的为null
    /// </summary>
    public List<CTravelSpecEvent> GetSpecEvents()
    {
        // CTravelSpecEvent.Fetcher must be set. Each id is looked up in turn, so the list keeps
        // the order and length of SpecEventId.
        var r = new List<CTravelSpecEvent>();
        for (int i = 0; i < SpecEventId.Length; i++)
        {
            r.Add(CTravelSpecEvent.Fetcher.GetCTravelSpecEventNoCopy(SpecEventId[i]));
        }
        return r;
    }

    /// <summary>
    /// 本地区某声望需完成的任务数,没有配置时为0
    /// </summary>
    public int GetPresitgeEventNum(int prestige)
    {
        // This is a linear scan where the first matching prestige wins. For example, with
        // PrestigeEvent [2,5] and PrestigeEventNum [3,7], asking for 5 returns 7.
        for (int i = 0; i < PrestigeEvent.Length; i++)
        {
            if (PrestigeEvent[i] == prestige)
                return PrestigeEventNum[i];
        }
        return 0;
    }

    /// <summary>
    /// An unknown index falls back to a fixed placeholder name. Either name is passed through
    /// LangMgr.GetText before it is returned.
    /// </summary>
    static public string GetTravelName(int idx)
    {
        CTravel cache = CTravel.Fetcher.GetCTravelNoCopy(idx);
        return LangMgr.GetText(cache == null ? "未知地点" : cache.Name);
    }
    /// <summary>
    /// Condition uses byte elements and ConValue uses Int32 elements. PrestigeEvent and
    /// PrestigeEventNum are read as separate arrays, each with its own length.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Sort = ios.ReadInt16();//序号
        Condition = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);//解锁条件
        ConValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Ground = NetUtils.ReadUTF(ios);
        BackGround = NetUtils.ReadUTF(ios);
        MapDesc = NetUtils.ReadUTF(ios);
        SpecEventId = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        PrestigeEvent = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        PrestigeEventNum = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }
}
