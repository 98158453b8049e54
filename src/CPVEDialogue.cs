/*
 * Holds one PVE battle-log dialogue row: its log type, a description subtype, a float-text flag,
 * the text and an animation sequence string. GetKey combines a log type and a subtype into one
 * integer, which is presumably used when rows are looked up through the Fetcher. The Fetcher can
 * only be assigned once.
 */
using System.IO;

public class CPVEDialogue : DescObject
{
    static ICPVEDialogueFetcher mFetcher;

    public static ICPVEDialogueFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            if (mFetcher == null)
            {
                mFetcher = value;
            }
        }
    }

    public CPVEDialogue() { }
    /// <summary>
    /// 复制用的构造函数
    /// </summary>
    public CPVEDialogue(CPVEDialogue origin)
        : base(origin)
    {
        // Copies every field that Serialize fills, so a copy matches its origin.
        Type = origin.Type;
        Describe = origin.Describe;
        Sequence = origin.Sequence;
        DescType = origin.DescType;
        IsShow = origin.IsShow;
    }

    /// <summary>
    /// PVElog种类
    /// </summary>
    public PVELoggerType Type
    {
        get;
        private set;
    }
    /// <summary>
    /// 静默或者不静默
    /// </summary>
    public int DescType
    {
        get;
        private set;
    }

    /// <summary>
    /// 战斗日志描述
    /// </summary>
    public string Describe
    {
        get;
        private set;
    }
    /// <summary>
    /// 动画序列id 动作id|动作时间
    /// </summary>
    public string Sequence
    {
        get;
        private set;
    }

    /// <summary>
    /// 是否显示飘字
    /// </summary>
    public bool IsShow
    {
        get;
        private set;
    }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Type = (PVELoggerType)ios.ReadByte();
        // DescType comes from a single byte, so it always lies in 0–255.
        DescType = (int)ios.ReadByte();
        IsShow = ios.ReadBoolean();
        Describe = NetUtils.ReadUTF(ios);
        Sequence = NetUtils.ReadUTF(ios);
    }

    public static int GetKey(PVELoggerType ty, int descTy)
    {
        // Example: a log type with value 3 and descTy 7 give 3007. Keys stay distinct only while
        // descTy is below 1000, which a byte-read DescType always is.
        return 1000 * (int)ty + descTy;
    }
    
}
