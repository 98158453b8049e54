/*
 * Covers seeds and the plot types they grow on. Static helpers map a plot type to a background
 * colour, ground image, display name and fence image. The fence image is found by asking CDecorate
 * for owned decorations linked to that type. Instances hold growth timing, yield, price,
 * experience and stage images read from binary data, and the fetcher setter overwrites any earlier
 * value.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/*
 * 种子
 * 
 */

public class CFoodSeed : DescObject
{
    /// <summary>
    /// These values are also used outside this class: CFoodPlantLevel multiplies them by 100 for
    /// its keys, and CDecorate maps them to decoration effects.
    /// </summary>
    public enum PlantEnum
    {
        None = 0,
        YingTu = 1,
        ShuiChi = 2,
        ShiDi = 3,
        Max = 4,
    }

    /// <summary>
    /// 返回种植地类型对应底纹颜色
    /// </summary>
    public static Color GetPlantTypeColor(PlantEnum type)
    {
        // None, YingTu, Max and any unlisted value share one colour; only ShuiChi and ShiDi have
        // their own.
        switch (type)
        {
            case PlantEnum.None:
                return new Color(0.40392157f, 0.2901961f, 0.16470589f);
            case PlantEnum.YingTu:
                return new Color(0.40392157f, 0.2901961f, 0.16470589f);
            case PlantEnum.ShuiChi:
                return new Color(0.03137255f, 0.44313726f, 0.6666667f);
            case PlantEnum.ShiDi:
                return new Color(0.105882354f, 0.06666667f, 0.03137255f);
            case PlantEnum.Max:
                return new Color(0.40392157f, 0.2901961f, 0.16470589f);
            default:
                return new Color(0.40392157f, 0.2901961f, 0.16470589f);

        }
    }

    /// <summary>
    /// 返回土地图片
    /// </summary>
    public static string GetPlantPicName(PlantEnum type)
    {
        // None and any value outside the three plot types give an empty image name.
        switch (type)
        {
            case PlantEnum.None:
                return string.Empty;
            case PlantEnum.YingTu:
                return "bg_zhongzhi_tudi_1";
            case PlantEnum.ShuiChi:
                return "bg_zhongzhi_tudi_2";
            case PlantEnum.ShiDi:
                return "bg_zhongzhi_tudi_3";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 返回栅栏图片
    /// </summary>
    public static string GetPlantFenceName(TBigInteger decorateBinary,PlantEnum type)
    {
        string picStr = string.Empty;

        // Expiry times are not checked. If several owned decorations match, the first in fetcher
        // order supplies Pic, and an empty string is returned when none are owned.
        List<CDecorate> decorateList = CDecorate.GetOwnDecorateByType(decorateBinary,CDecorate.GetPlantDecorateEnum(type));

        if(decorateList.Count!=0)
        {
            picStr = decorateList[0].Pic;
        }

        return picStr;
    }

    /// <summary>
    /// 返回植物类型名称
    /// </summary>
    public static string GetPlantTypeName(PlantEnum type)
    {
        // The labels are fixed strings and are not passed through LangMgr.
        switch (type)
        {
            case PlantEnum.None:
                return string.Empty;
            case PlantEnum.YingTu:
                return "旱地";
            case PlantEnum.ShuiChi:
                return "水池";
            case PlantEnum.ShiDi:
                return "湿地";
            default:
                return string.Empty;

        }
    }


    private static ICFoodSeedFetcher mFetcher;

    public static ICFoodSeedFetcher Fetcher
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
    public string Icon { get; private set; }
    //土地类型
    public PlantEnum Type { get; private set; }
    //生长期图片
    public string GrowImage { get; private set; }
    //成熟期图片
    public string MatureImage { get; private set; }
    //收获期图片
    public string ReapImage { get; private set; }
    //生长时间
    public int GrowTime { get; private set; }
    //成熟时间
    public int MatureTime { get; private set; }
    //成熟数量
    public int MatureNumber { get; private set; }
    //收获经验
    public int HarvestExp { get; private set; }
    //种子价格
    public int Price { get; private set; }
    //品质
    public int Quality { get; private set; }
    //收获粒子效果
    public string ReapEffect { get; private set; }
    // 排序
    public int Sort { get; private set; }
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Three single-byte fields come first, then Sort as Int16, four 32-bit numbers and six
        // strings. Icon sits between GrowImage and ReapImage, and MatureImage follows ReapImage,
        // so the string order differs from the declaration order.
        Type = (PlantEnum)ios.ReadByte();
        Quality = ios.ReadByte();
        MatureNumber = ios.ReadByte();
        Sort = ios.ReadInt16();
        GrowTime = ios.ReadInt32();
        MatureTime = ios.ReadInt32();
        Price = ios.ReadInt32();
        HarvestExp = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);
        GrowImage = NetUtils.ReadUTF(ios);
        Icon = NetUtils.ReadUTF(ios);
        ReapImage = NetUtils.ReadUTF(ios);
        MatureImage = NetUtils.ReadUTF(ios);
        ReapEffect = NetUtils.ReadUTF(ios);
    }

    public static string GetFrameByQuality(int quality)
    {
        // Builds the same frame sprite name as CFood and CFoodFruit; for example quality 1 gives
        // "btn_touxiangkuang_1".
        return string.Format("btn_touxiangkuang_{0}", quality);
    }
}
