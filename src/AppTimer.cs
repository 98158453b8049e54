/*
 * Gives server time as the local UTC clock plus an offset, which is captured whenever the server
 * sends its current time.
 */
using System;

/// <summary>
/// 与服务器同步的时间:本地时钟加上服务器时间快照给出的偏差
/// </summary>
public static class AppTimer
{
    public const long SecondMsSecond = 1000;

    /// <summary>
    /// Zero until SetCurStamp runs, so before calibration server time equals local time.
    /// </summary>
    private static long mOffsetMs = 0;
    private static int mOffsetHourToUtc = 0;

    /// <summary>
    /// 开服时间(ms)
    /// </summary>
    public static long OriginTime { get; set; }

    /// <summary>
    /// 当前服务器时间,Unix 毫秒
    /// </summary>
    public static long CurTimeStampMsSecond
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + mOffsetMs; }
    }

    /// <summary>
    /// 服务器时区相对UTC的小时数
    /// </summary>
    public static int OffsetHourToUtc
    {
        get { return mOffsetHourToUtc; }
    }

    /// <summary>
    /// 用服务器的当前时间(ms)校准
    /// </summary>
    public static void SetCurStamp(long serverMs)
    {
        // The offset is server time minus local time. For example, server 1,000,500 and local
        // 1,000,000 give +500, so every later read adds 500 ms to the local clock.
        mOffsetMs = serverMs - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public static void SetOffsetHourToUtc(int offsetHour)
    {
        mOffsetHourToUtc = offsetHour;
    }
}
