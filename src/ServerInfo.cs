/// <summary>
/// 登录服地址和版本信息,来自 AppSetting.cfg
/// </summary>
public static class ServerInfo
{
    /// <summary>
    /// 登录服 URL 前缀,如 http://127.0.0.1:18080
    /// </summary>
    public static string HttpsHost
    {
        get { return AppSetting.HttpsHost; }
    }

    public static string GetVersionString()
    {
        return AppSetting.Version;
    }

    /// <summary>
    /// 有服务器公告时打开公告
    /// </summary>
    public static bool NeedOpenNotice()
    {
        return ServerNoticeInfo.NoticeList.Count > 0;
    }
}
