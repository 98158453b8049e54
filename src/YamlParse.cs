public static class YamlParse
{
    /// <summary>
    /// 字符 c 在 s 中出现的次数
    /// </summary>
    public static int GetCharCount(string s, char c)
    {
        int num = 0;
        foreach (char ch in s)
        {
            if (ch == c)
            {
                num++;
            }
        }
        return num;
    }
}
