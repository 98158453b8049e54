using System.Collections;

/// <summary>
/// TUtility 的基类(脚本层经 TUtilityBase_Binding 调用)
/// </summary>
public class TUtilityBase
{
    /// <summary>
    /// 取表中 key 的字符串值,没有时返回 defaultValue;isLog 时缺键输出警告
    /// </summary>
    public static string TryGetValueStr(Hashtable table, string key, string defaultValue, bool isLog)
    {
        if (table.ContainsKey(key) && table[key] != null)
        {
            return table[key].ToString();
        }
        if (isLog)
        {
            TDebug.LogWarningFormat("TryGetValueStr: 没有 {0}", key);
        }
        return defaultValue;
    }
}
