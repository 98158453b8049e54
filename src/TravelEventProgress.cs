/*
 * Holds travel progress counters and a record of one chosen travel event plus an optional small
 * event. TravelSelectRecord can be built from ids alone or from config objects. Its properties
 * look the objects up by id on first access and cache them, and ToStr writes both ids.
 */
using System.Collections.Generic;

/// <summary>
/// user和某个类型的数据 关键的东西 事件完成进度
/// </summary>
public class TravelEventProgress
{
    /// <summary>
    /// 当前的旅行
    /// </summary>
    public CTravel CTravel;

    /// <summary>
    /// 特殊事件个数
    /// </summary>
    public int SpecEventFinishNum;

    /// <summary>
    /// 每个旅行事件需要完成的关卡数量!!
    /// </summary>
    public Dictionary<int, int> TravelQuestFinishNum = new Dictionary<int, int>();
}

/// <summary>
/// 记录的东西
/// </summary>
public class TravelSelectRecord
{
    private int mTravelEventId;
    private CTravelEvent mTravelEvent;
    /// <summary>
    /// 奔袭事件的小id
    /// </summary>
    private int mTravelSmallEventId;
    /// <summary>
    /// 小事件
    /// </summary>
    private CTravelSmallEvent mTravelSmallEvent;

    public TravelSelectRecord(int travelEventId, int travelSmallEventId)
    {
        mTravelEventId = travelEventId;
        mTravelSmallEventId = travelSmallEventId;
    }

    /// <summary>
    /// A null small event is stored as id 0, which keeps the lazy getter from looking it up later.
    /// </summary>
    public TravelSelectRecord(CTravelEvent travelEvent, CTravelSmallEvent travelSmallEvent)
    {
        mTravelEvent = travelEvent;
        mTravelEventId = travelEvent.Idx;
        mTravelSmallEvent = travelSmallEvent;
        mTravelSmallEventId = travelSmallEvent != null ? travelSmallEvent.Idx : 0;
    }

    public CTravelEvent CTravelEvent
    {
        get
        {
            // Only positive ids are looked up, and a found object is cached; a null result leaves
            // the field null, so the lookup repeats on the next access.
            if (mTravelEvent == null && mTravelEventId > 0)
            {
                mTravelEvent = global::CTravelEvent.Fetcher.GetCTravelEventNoCopy(mTravelEventId);
            }
            return mTravelEvent;
        }
    }

    public CTravelSmallEvent CTravelSmallEvent
    {
        get
        {
            if (mTravelSmallEvent == null && mTravelSmallEventId > 0)
            {
                mTravelSmallEvent = global::CTravelSmallEvent.Fetcher.GetCTravelSmallEventNoCopy(mTravelSmallEventId);
            }
            return mTravelSmallEvent;
        }
    }

    // 事件，小事件
    public string ToStr()
    {
        // Uses the stored ids rather than the objects, so a record with no small event prints for
        // example "12:0".
        return string.Format("{0}:{1}", mTravelEventId, mTravelSmallEventId);
    }
}
