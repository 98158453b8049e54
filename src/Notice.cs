/*
 * Holds a shared static list of notice items and an end time, plus the plain notice-item type with
 * title, body, author and time strings.
 */
using System.Collections.Generic;

public class ServerNoticeInfo
{
    public static List<AppNoticeItem> NoticeList = new List<AppNoticeItem>();
    public static long EndTime;
}

public class AppNoticeItem
{
    public string Title;
    public string Context;
    public string Author;
    public string Time;
}
