/*
 * A guide-step row holding a step number and condition text, plus a lazily cached hash of the
 * condition.
 */
using System.IO;

//新手引导步骤表,按Step查找
public class CGuideStep : DescObject
{
    static ICGuideStepFetcher mFetcher;

    public static ICGuideStepFetcher Fetcher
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

    /// <summary>
    /// 引导步数,即GuideStepNum的值
    /// </summary>
    public int Step { get; private set; }
    /// <summary>
    /// 触发条件
    /// </summary>
    public string Condition { get; private set; }

    int mConditionHash;
    /// <summary>
    /// A separate flag is needed because 0 is a valid cached hash.
    /// </summary>
    bool mHashed = false;

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // The step is stored as int16 in the table bytes.
        Step = ios.ReadInt16();
        Condition = NetUtils.ReadUTF(ios);
    }

    /// <summary>
    /// 条件串的哈希,第一次调用时算出并缓存
    /// </summary>
    public int GetConditionHash()
    {
        if (!mHashed)
        {
            // string.GetHashCode is not guaranteed to be stable across processes, so the cached
            // value suits only comparisons within one run.
            mConditionHash = Condition.GetHashCode();
            mHashed = true;
        }
        return mConditionHash;
    }
}
