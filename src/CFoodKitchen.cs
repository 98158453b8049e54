/*
 * Holds one kitchen level record: the level, its experience figures and the pot list for that
 * level.
 */
using System;
using System.IO;

/* 
 * 厨房类
 * 
 */

public class CFoodKitchen : DescObject
{
    private static ICFoodKitchenFetcher mFetcher;

    public static ICFoodKitchenFetcher Fetcher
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

    public int Level { get; private set; }
    public int LevelExp { get; private set; }
    public int MaxExp { get; private set; }
    public int[] Pot { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        // Level is a signed 16-bit value. MaxExp is read before LevelExp, and the Pot array comes
        // last.
        Level = ios.ReadInt16();
        MaxExp = ios.ReadInt32();
        LevelExp = ios.ReadInt32();
        Pot = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }
}
