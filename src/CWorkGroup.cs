/// <summary>
/// Holds one work-group record read from a binary stream, with a reward, a sort value, a flag
/// integer, a reward name and the Group and Number arrays. GetName returns a translated group name
/// by index.
/// </summary>
public class CWorkGroup : DescObject
{
    public CWorkGroup()
    {
    }

    static private ICWorkGroupFetcher mFetcher;
    static public ICWorkGroupFetcher Fetcher
    {
        get { return mFetcher; }
        set
        {
            mFetcher = value;
        }
    }

    // 序号
    public int Sort { get; private set; }

    // 命令需求
    public int[] Group { get; private set; }

    // 命令数量
    public int[] Number { get; private set; }

    // 命令奖励
    public int Reward { get; private set; }

    // 命令BinaryFlag
    public int BinaryFlag { get; private set; }

    // 命令奖励
    public string RewardName { get; private set; }

    /// <summary>
    /// Number is read before Group, with byte elements against Group's Int32 elements. Each array
    /// carries its own length prefix.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Reward = ios.ReadInt32();
        Sort = ios.ReadInt32();
        BinaryFlag = ios.ReadInt32();
        RewardName = NetUtils.ReadUTF(ios);
        Number = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        Group = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    /// <summary>
    /// 通过idx取出子group名字,找不到时为空串
    /// </summary>
    public static string GetName(int workGroupIdx)
    {
        // Only a found name goes through LangMgr.GetText. A missing record gives an untranslated
        // empty string.
        CWorkGroup c = Fetcher.GetCWorkGroupNoCopy(workGroupIdx);
        return c != null ? LangMgr.GetText(c.Name) : string.Empty;
    }
}
