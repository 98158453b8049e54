/*
 * Holds a recipe: its priority, description and five spice value arrays, read from binary data.
 * Its fetcher can be replaced freely.
 */
using System;
using System.IO;

/*
 * 食谱
 * 
 */

public class CFoodRecipe : DescObject
{
    private static ICFoodRecipeFetcher mFetcher;

    public static ICFoodRecipeFetcher Fetcher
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

    public string Desc { get; private set; }
    public int Priority { get; private set; }
    // 红香料
    public int[] ReaValue { get; private set; }
    // 蓝香料
    public int[] BlueValue { get; private set; }
    // 绿香料
    public int[] GreenValue { get; private set; }
    // 橙香料
    public int[] OrangeValue { get; private set; }
    // 紫香料
    public int[] VioletValue { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        Priority = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);

        // Unlike most arrays in these records, the spice arrays use 16-bit elements. They are read
        // in the order ReaValue, blue, green, orange, violet, and reading them as Int32 would
        // misread every byte after them.
        ReaValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int16);
        BlueValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int16);
        GreenValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int16);
        OrangeValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int16);
        VioletValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int16);
    }
}
