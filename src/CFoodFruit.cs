/*
 * Describes a fruit item with its plot type, quality, sort and five spice values, read from binary
 * data. Its fetcher setter overwrites freely.
 */
using System;
using System.IO;


/*
 * 果实
 * 
 */

public class CFoodFruit : DescObject
{
    private static ICFoodFruitFetcher mFetcher;

    public static ICFoodFruitFetcher Fetcher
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

    public static string GetFrameByQuality(int quality)
    {
        return string.Format("btn_touxiangkuang_{0}", quality);
    }

    public string Desc { get; private set; }
    public string Icon { get; private set; }
    public CFoodSeed.PlantEnum Type { get; private set; }
    // 红香料
    public int RedValue { get; private set; }
    // 蓝香料
    public int BlueValue { get; private set; }
    // 绿香料
    public int GreenValue { get; private set; }
    // 橙香料
    public int OrangeValue { get; private set; }
    // 紫香料
    public int VioletValue { get; private set; }
    //品质
    public int Quality { get; private set; }
    // 排序
    public int Sort { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        // The spice values are read as signed 16-bit numbers in the order green, orange, violet,
        // blue, red, which differs from their declaration order. The stream layout sets this
        // sequence, so reordering these reads would swap spice values.
        Type = (CFoodSeed.PlantEnum)ios.ReadByte();
        Quality = ios.ReadByte();
        GreenValue = ios.ReadInt16();
        OrangeValue = ios.ReadInt16();
        VioletValue = ios.ReadInt16();
        BlueValue = ios.ReadInt16();
        RedValue = ios.ReadInt16();
        Sort = ios.ReadInt16();
        Icon = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
    }
}
