/*
 * Holds the server settings row: the server start time, the opening times for each kind of race
 * and for guessing, and lists of cup races and festivals. All are read by Serialize after the
 * DescObject base fields, and the Fetcher can be replaced at any time.
 */
using UnityEngine;
using System.IO;

//服务器设置常量表
public class CServerSetting : DescObject {

    static ICServerSettingFetcher mFetcher;

    public static ICServerSettingFetcher Fetcher
    {
        get {
            return mFetcher;
        }
        set
        {
            mFetcher = value;
        }
    }


    /// <summary>
    /// 开服时间
    /// </summary>
    public long ServerStartTime {
        get;
        private set;
    }
    
    /// <summary>
    /// 初级赛事开放日期
    /// </summary>
    public long JuniorRaceOpenTime {
        get;
        private set;
    }
    /// <summary>
    /// 中级赛事开放日期
    /// </summary>
    public long GradeRaceOpenTime {
        get;
        private set;
    }
    /// <summary>
    /// 中级赛事开放日期
    /// </summary>
    public long GradeChampionOpenTime
    {
        get;
        private set;
    }
    /// <summary>
    /// 杯赛赛事开放日期
    /// </summary>
    public long CupRaceOpenTime {
        get;
        private set;
    }
    /// <summary>
    /// 杯赛赛事列表
    /// </summary>
    public int[] CupRaceList {
        get;
        private set;
    }
    /// <summary>
    /// 节日活动列表
    /// </summary>
    public int[] FestivityList {
        get;
        private set;
    }
    /// <summary>
    /// 竞猜赛事开放日期
    /// </summary>
    public long RaceGuessOpenTime {
        get;
        private set;
    }


    public override void Serialize(BinaryReader ios) {
        base.Serialize(ios);
        // Six 64-bit values are read in the order start, junior, grade, grade champion, cup,
        // guess. This order must match the stream, and RaceGuessOpenTime is read before the two
        // arrays even though it is declared after them.
        ServerStartTime = ios.ReadInt64();
        JuniorRaceOpenTime = ios.ReadInt64();
        GradeRaceOpenTime = ios.ReadInt64();
        GradeChampionOpenTime = ios.ReadInt64();
        CupRaceOpenTime = ios.ReadInt64();
        RaceGuessOpenTime = ios.ReadInt64();
        // CupRaceList is read with Int16 width and FestivityList with Int32 width.
        CupRaceList = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int16);
        FestivityList = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }
}
