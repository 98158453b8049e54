/*
 * A game-constant row read from binary config data, holding an int, a string and an int array.
 * Static helpers look a row up by key through the shared fetcher and return a default when the key
 * is absent.
 */
using System.IO;

//游戏常量表,按Name查找
public class CGameConst : DescObject
{
    static IGameConstFetcher mFetcher;

    public static IGameConstFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            mFetcher = value;
        }
    }

    public int Value { get; private set; }
    public string Str { get; private set; }
    public int[] Array { get; private set; }

    /// <summary>
    /// The read order must match the table bytes: base fields, then an int32 value, a UTF string,
    /// and a byte-counted int32 array.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Value = ios.ReadInt32();
        Str = NetUtils.ReadUTF(ios);
        Array = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    /// <summary>
    /// 没有此key时为0
    /// </summary>
    public static int GetGameConst(string key)
    {
        return GetGameConst(key, 0);
    }

    public static int GetGameConst(string key, int defaultValue)
    {
        // Fetcher must be assigned before any lookup, because it is null until set.
        CGameConst c = Fetcher.GetGameConstNoCopy(key);
        return c != null ? c.Value : defaultValue;
    }

    /// <summary>
    /// 没有此key时为空数组
    /// </summary>
    public static int[] GetGameConstArray(string key)
    {
        CGameConst c = Fetcher.GetGameConstNoCopy(key);
        // Each miss returns a new empty array, so callers may modify the result.
        return c != null ? c.Array : new int[0];
    }

    public static string GetGameConstString(string key)
    {
        CGameConst c = Fetcher.GetGameConstNoCopy(key);
        return c != null ? c.Str : string.Empty;
    }
}
