/*
 * An item row from binary config data: type, effect, quality, stack limit, icon, description and
 * effect parameters. It also has helpers that build the quality frame sprite name and a name
 * coloured by quality.
 */
using System.IO;
using UnityEngine;

//道具常量表
public class CItem : DescObject
{
    public enum ItemType
    {
        None = 0,
        Stuff = 1,      //材料
        Drug = 2,       //药品
        Sundry = 3,     //杂物
    }

    public enum ItemEffectType
    {
        None = 0,
        Loot = 1,       //打开获得掉落包,EffectMisc[0]为掉落id
        Recruit = 2,    //招募,EffectMisc[0]为英雄种族type
    }

    static ICItemFetcher mFetcher;

    public static ICItemFetcher Fetcher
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

    public ItemType Type { get; private set; }
    public ItemEffectType EffectType { get; private set; }
    public int Quality { get; private set; }
    /// <summary>
    /// 一格最多堆叠数量
    /// </summary>
    public int MaxStack { get; private set; }
    public string Icon { get; private set; }
    public string Desc { get; private set; }
    public int[] EffectMisc { get; private set; }

    /// <summary>
    /// Reads in table order: base fields, one byte each for type, effect and quality, an int32
    /// stack limit, two UTF strings, then a byte-counted int32 array.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Type = (ItemType)ios.ReadByte();
        EffectType = (ItemEffectType)ios.ReadByte();
        Quality = ios.ReadByte();
        MaxStack = ios.ReadInt32();
        Icon = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
        EffectMisc = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    public int GetMaxStack()
    {
        return MaxStack;
    }

    public static string GetFrameByQuality(int quality)
    {
        // For example, quality 3 gives btn_touxiangkuang_3.
        return string.Format("btn_touxiangkuang_{0}", quality);
    }

    /// <summary>
    /// 按品质颜色显示的道具名,找不到道具时为空串
    /// </summary>
    public static string GetColorName(int itemIdx)
    {
        CItem item = Fetcher.GetCItemByNoCopy(itemIdx);
        // An unknown index gives an empty string rather than an empty colour tag.
        if (item == null)
            return string.Empty;
        Color c = TUtility.GetColorByQuality(item.Quality);
        // Each channel is scaled from 0..1 to 0..255 and printed as two hex digits; e.g. r=1,
        // g=0.5, b=0 gives <color=#FF7F00>. The name text is looked up through LangMgr.
        return string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255), LangMgr.GetText(item.Name));
    }
}
