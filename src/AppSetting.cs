/*
 * Holds string settings read once from a JSON config object. Every value is stored as its ToString
 * text, and a lookup of an absent key returns an empty string. Load must run before the channel
 * group or any getter is read.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 应用设置：启动时从 StreamingAssets/AppSetting.cfg 读取，一个 JSON 对象（键为设置名）
/// </summary>
public static class AppSetting
{
    private static Dictionary<string, string> mSettingDic = new Dictionary<string, string>();
    private static ChannelGroupType mChannelGroup = ChannelGroupType.None;

    /// <summary>
    /// 渠道组，None 为不接渠道SDK
    /// </summary>
    public static ChannelGroupType ChannelGroup
    {
        get { return mChannelGroup; }
    }

    /// <summary>
    /// 渠道号，注册时上报
    /// </summary>
    public static string Channel
    {
        get { return GetValue("Channel"); }
    }

    /// <summary>
    /// 登录服 URL 前缀
    /// </summary>
    public static string HttpsHost
    {
        get { return GetValue("HttpsHost"); }
    }

    /// <summary>
    /// 版本号，登录界面显示
    /// </summary>
    public static string Version
    {
        get { return GetValue("Version"); }
    }

    public static string GetLoginChannel()
    {
        return Channel;
    }

    public static void Load()
    {
        // Clearing first means a second Load drops keys that are no longer in the file.
        mSettingDic.Clear();
        string text = File.ReadAllText(FileBaseUtils.StreamingAssetsPathReadPath("/", "AppSetting.cfg"));
        Dictionary<string, object> dic = LitJson.JsonMapper.ToObject<Dictionary<string, object>>(text);
        foreach (KeyValuePair<string, object> pair in dic)
        {
            // Non-string JSON values such as numbers or booleans are kept as their text, so every
            // getter returns a string.
            mSettingDic[pair.Key] = pair.Value.ToString();
        }
        // ChannelGroup must name a ChannelGroupType member. If the key is missing, the empty
        // string is passed to Enum.Parse, which throws an ArgumentException.
        mChannelGroup = (ChannelGroupType)Enum.Parse(typeof(ChannelGroupType), GetValue("ChannelGroup"));
    }

    private static string GetValue(string key)
    {
        string value;
        // An absent key gives string.Empty rather than null.
        return mSettingDic.TryGetValue(key, out value) ? value : string.Empty;
    }
}
