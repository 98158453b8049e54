/*
 * Describes a cooking pot tier: group size, maximum number, gold cost, total dish length and the
 * pot image. All are read from binary data, and the fetcher can be replaced freely.
 */
using System.IO;

/* 
 * 做饭的锅
 * 
 */

public class CFoodPot : DescObject
{
    private static ICFoodPotFetcher mFetcher;

    public static ICFoodPotFetcher Fetcher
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
    /// 食物数量
    /// </summary>
    public int GroupNumber { get; private set; }

    public int MaxNumber { get; private set; }

    /// <summary>
    /// 使用金钱数量
    /// </summary>
    public int UseGold { get; private set; }

    /// <summary>
    /// 锅的款式
    /// </summary>
    public string Pic { get; private set; }

    /// <summary>
    /// 菜的总大小
    /// </summary>
    public int MaxLen { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // GroupNumber comes from a single byte (0 to 255), while the next three numbers are 32-bit
        // and are read before Pic.
        GroupNumber = ios.ReadByte();
        MaxNumber = ios.ReadInt32();
        UseGold = ios.ReadInt32();
        MaxLen = ios.ReadInt32();
        Pic = NetUtils.ReadUTF(ios);
    }
}
