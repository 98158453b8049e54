/*
 * Checks account name and password text with regular expressions, and computes timed recovery and
 * diamond speed-up costs from millisecond timestamps.
 */
using System;
using System.Text.RegularExpressions;

public static class GameUtils
{
    /// <summary>
    /// 账号:4到16位字母、数字或下划线
    /// </summary>
    public static bool validateUserName(string userName)
    {
        return Regex.IsMatch(userName, @"^[A-Za-z0-9_]{4,16}$");
    }

    /// <summary>
    /// 密码:6到16位可见ASCII字符
    /// </summary>
    public static bool validatePassword(string password)
    {
        return Regex.IsMatch(password, @"^[\x21-\x7E]{6,16}$");
    }

    /// <summary>
    /// 从 lastTime 起每 interval 毫秒恢复一次:recoverNum 为已恢复次数,返回距下一次恢复的毫秒数
    /// </summary>
    public static long GetRecoverTime(long lastTime, int interval, out int recoverNum)
    {
        // Clamped at 0, so a lastTime in the future counts as no time passed.
        long pass = Math.Max(0, AppTimer.CurTimeStampMsSecond - lastTime);
        // Example: interval 60000 with 150000 ms passed gives recoverNum 2 and returns 60000 -
        // 30000 = 30000. An interval of 0 throws DivideByZeroException.
        recoverNum = (int)(pass / interval);
        return interval - pass % interval;
    }

    /// <summary>
    /// 剩余时间加速所需钻石:每 num_accelerate_time 毫秒1钻(不足按1),不超过 num_accelerate_max_diamond;已到时为0
    /// </summary>
    public static int GetAccelerateCost(long remainTime)
    {
        if (remainTime <= 0)
        {
            return 0;
        }
        long unit = GameConstUtils.num_accelerate_time;
        // Ceiling division: with unit 60000, a remaining 61000 gives (61000 + 59999) / 60000 = 2
        // diamonds before the cap.
        return (int)Math.Min((remainTime + unit - 1) / unit, GameConstUtils.num_accelerate_max_diamond);
    }
}
