/*
 * Describes one food entry of a data book as a DescObject whose fields are filled only by
 * Serialize from a binary stream, with a static Fetcher slot through which callers look entries
 * up. Every property has a private setter, so once Serialize has run the entry can't be changed by
 * other code. Serialize runs the base class read first and then consumes the food fields in a
 * fixed wire order, which differs from the order the properties are declared in.
 */
using System.IO;

/// <summary>
/// 图鉴x食物
/// </summary>
public class CBookFood : DescObject
{
    /// <summary>
    /// Static, so one fetcher is shared by all CBookFood instances; it stays null until some code
    /// assigns Fetcher.
    /// </summary>
    private static ICBookFoodFetcher mFetcher;

    public static ICBookFoodFetcher Fetcher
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
    /// 食物类型
    /// </summary>
    public int FoodSort 
    {
        get; private set;
    }

    /// <summary>
    /// 分类 1贤者 2急救 3狂战 4干城 5生存 6侠盗
    /// </summary>
    public int Type
    {
        get; private set; 
    }

    /// <summary>
    /// 品质
    /// </summary>
    public int Quality
    {
        get; private set; 
    }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon
    {
        get; private set; 
    }

    /// <summary>
    /// 刷新池idx
    /// </summary>
    public int[] Screen
    {
        get; private set;
    }
    /// <summary>
    /// job长度为6，分别对应贤者、急救、狂战、干城、生存、侠盗，代表属性倍率
    /// </summary>
    public int[] AttValue
    {
        get; private set;
    }

    /// <summary>
    /// 配方
    /// </summary>
    public string[] Recipe
    {
        get; private set;
    }

    /// <summary>
    /// 配方对应品质
    /// </summary>
    public string[] ReQualiyt
    {
        get; private set;
    }

    /// <summary>
    /// 配方对应开箱加成百分比
    /// </summary>
    public string[] ReaValue
    {
        get; private set;
    }
    public string[] BlueValue
    {
        get; private set;
    }
    public string[] GreenValue
    {
        get; private set;
    }
    public string[] OrangeValue
    {
        get; private set;
    }
    public int Order
    {
        get; private set;
    }
    /// <summary>
    /// The read order is Quality as one byte, FoodSort as Int16, Order and Type as Int32, Icon,
    /// Screen and AttValue as int arrays, then six string arrays in the order Green, Orange,
    /// Recipe, ReQualiyt, ReaValue, Blue. The stream carries no field tags, so swapping any two
    /// reads would shift every later field.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Quality = ios.ReadByte();
        FoodSort = ios.ReadInt16();
        Order = ios.ReadInt32();
        Type = ios.ReadInt32();
        Icon = NetUtils.ReadUTF(ios);
        Screen = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        AttValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        GreenValue = NetUtils.ReadStrArray(ios);
        OrangeValue = NetUtils.ReadStrArray(ios);
        Recipe = NetUtils.ReadStrArray(ios);
        ReQualiyt = NetUtils.ReadStrArray(ios);
        ReaValue = NetUtils.ReadStrArray(ios);
        BlueValue = NetUtils.ReadStrArray(ios);
    }
}
