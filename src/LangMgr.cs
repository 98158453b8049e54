/// <summary>
/// 多语言文本：key 为简体中文原文。没有语言表随包发布，所以按原文返回。
/// </summary>
public static class LangMgr
{
    /// <summary>
    /// 当前语言：1 = 简体中文。UIEntity/SubPanel 记录的默认值 0 不是任何语言，首次打开必刷新常量文本。
    /// </summary>
    public static LanguageType LangType
    {
        // The same value on every read, since only one text table exists.
        get { return (LanguageType)1; }
    }

    public static string GetText(string key)
    {
        return key;
    }

    public static string GetTextFormat(string key, params object[] args)
    {
        // GetText returns the key as is, so the key itself is the format string: "{0}/{1}" with 3
        // and 5 gives "3/5".
        return string.Format(GetText(key), args);
    }

    public static string GetByCnText(string cnText)
    {
        return GetText(cnText);
    }

    /// <summary>
    /// Returns the fixed text unchanged, by way of GetText.
    /// </summary>
    public static string GetUnknown()
    {
        return GetText("未知");
    }
}
