/*
 * Stores help text templates by key and returns them formatted. GetDescStr fetches a template,
 * fills its placeholders and turns escape sequences into real characters, and GetDescStrArray
 * splits that result at '|'.
 */
using System.IO;

/// <summary>
/// 游戏帮助表格
/// </summary>
public class CLobbyDialogue : DescObject
{
    private static ICLobbyDialogueFetcher mFetcher = null;

    public CLobbyDialogue() { }

    public CLobbyDialogue(CLobbyDialogue origin)
        : base(origin)
    {
        Describe = origin.Describe;
    }

    public static ICLobbyDialogueFetcher Fetcher
    {
        get { return mFetcher; }
        set
        {
            if (mFetcher == null)
            {
                mFetcher = value;
            }
        }
    }

    /// <summary>
    /// 描述
    /// </summary>
    public string Describe { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Describe = NetUtils.ReadUTF(ios);
    }

    /// <summary>
    /// 获取描述文本,使用|作为间隔符
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string[] GetDescStrArray(string key, params string[] st)
    {
        // GetDescStr returns empty text, formatted text or the mismatch message. That message
        // itself contains '|', so it splits into two parts, and empty text gives one empty
        // element.
        string str = GetDescStr(key, st);
        try
        {
            return str.Split('|');
        }
        catch
        {
            return new string[] { str };
        }
    }

    public static string GetDescStr(string key, params string[] st)
    {
        var str = Fetcher.GetCLobbyDialogStrNoCopy(key);
        //找到了
        if (str != string.Empty)
        {
            // A template that needs more arguments than were given makes Format throw, and that
            // case returns a message naming the key and the argument count.
            try
            {
                return RemoveN(string.Format(str, st));
            }
            catch
            {
                return string.Format("文本参数个数不匹配:{0}|{1}", key, st.Length);
            }
        }
        else//没找到
        {
            return string.Empty;
        }
    }

    public static string RemoveN(string key)
    {
        // Turns the literal sequences backslash-n, backslash-f and backslash-u3000 into a newline,
        // a form feed and the ideographic space U+3000.
        return key.Replace("\\n", "\n").Replace("\\f", "\f").Replace("\\u3000", "\u3000");
    }

}
