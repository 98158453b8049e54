/*
 * Describes a food item read from binary data and supports copying an existing item, including its
 * mutable CurNum count. Its fetcher can be set only once.
 */
using System;
using System.IO;

/*
 * 食物
 */

public class CFood : DescObject
{
    private static ICFoodFetcher mFetcher;

    public CFood()
    {
    }

    /// <summary>
    /// AttValue is copied by reference, so the copy and the origin share one array, and a change to
    /// an element shows in both.
    /// </summary>
    public CFood(CFood origin) : base(origin)
    {
        Desc = origin.Desc;
        Quality = origin.Quality;
        Icon = origin.Icon;
        Sell = origin.Sell;
        CurNum = origin.CurNum;
        Sort = origin.Sort;
        AttValue = origin.AttValue;
    }

    public static ICFoodFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            if (CFood.mFetcher == null)
            {
                CFood.mFetcher = value;
            }
        }
    }

    public string Desc { get; private set; }

    public int Quality { get; private set; }

    public int Sort { get; private set; }

    public string Icon { get; private set; }

    public int Sell
    {
        get;
        private set;
    }

    public int[] AttValue;

    public int CurNum;

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        // Quality is one byte, Sort a signed 16-bit value and Sell 32-bit; the two strings and the
        // attribute array follow.
        Quality = ios.ReadByte();
        Sort = ios.ReadInt16();
        Sell = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);
        Icon = NetUtils.ReadUTF(ios);

        AttValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    public static string GetFrameByQuality(int quality)
    {
        // Same frame naming as the other item records; for example quality 4 gives
        // "btn_touxiangkuang_4".
        return string.Format("btn_touxiangkuang_{0}", quality);
    }
}
