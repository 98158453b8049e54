/// <summary>
/// Holds one title record read from a binary stream after the DescObject base fields: its type,
/// priority, a 64-bit duration and four display strings.
/// </summary>
public class CTitle : DescObject
{
    public enum TitleType
    {
        None = 0,
        Race = 1,
    }

    public CTitle()
    {
    }

    private static ICTitleFetcher mFetcher;
    /// <summary>
    /// Only the first non-null fetcher assigned is kept.
    /// </summary>
    public static ICTitleFetcher Fetcher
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

    public CTitle.TitleType Type { get; private set; }

    public string Desc { get; private set; }

    public int Priority { get; private set; }

    public long Duration { get; private set; }

    public string Icon { get; private set; }

    public string ShortName { get; private set; }

    public string Color { get; private set; }

    /// <summary>
    /// Duration is read as an Int64. The four strings follow in the order Desc, Icon, ShortName,
    /// Color.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Type = (CTitle.TitleType)ios.ReadByte();
        Priority = ios.ReadInt32();
        Duration = ios.ReadInt64();
        Desc = NetUtils.ReadUTF(ios);
        Icon = NetUtils.ReadUTF(ios);
        ShortName = NetUtils.ReadUTF(ios);
        Color = NetUtils.ReadUTF(ios);
    }
}
