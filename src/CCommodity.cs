/*
 * Describes a shop item read from binary data: its order, purchase limits and the parallel SellId,
 * Price and SellTypes arrays. Unlike several sibling records, its fetcher setter overwrites any
 * earlier value.
 */
using System;
using System.IO;

// 商城商品
public class CCommodity : DescObject
{
    private static ICCommodityFetcher mFetcher;

    public static ICCommodityFetcher Fetcher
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

    public enum SellType
    {
        None = 0,
        Wealth = 1,
        Item = 2,
    }

    public int Order { get; private set; }
    public SellType[] SellTypes { get; private set; }
    public int[] SellId { get; private set; }
    public int[] Price { get; private set; }
    public int ComID { get; private set; }
    public int DayNumber { get; private set; }
    public int HisNumber { get; private set; }
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        // HisNumber is read before DayNumber; swapping these reads would exchange the two limits.
        Order = ios.ReadInt32();
        ComID = ios.ReadInt32();
        HisNumber = ios.ReadInt32();
        DayNumber = ios.ReadInt32();
        SellId = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Price = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);

        // SellTypes has its own one-byte count, read after the two NetUtils arrays, and each entry
        // is cast from a byte.
        int sellTypeSize = ios.ReadByte();
        SellTypes = new SellType[sellTypeSize];
        for (int i = 0; i < sellTypeSize; i++)
        {
            SellTypes[i] = (SellType)ios.ReadByte();
        }
    }


    public static string GetFrameByQuality(int quality)
    {
        // Builds a frame sprite name from the quality; for example 2 gives "btn_touxiangkuang_2".
        return string.Format("btn_touxiangkuang_{0}", quality);
    }
}
